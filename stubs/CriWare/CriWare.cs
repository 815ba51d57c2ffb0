// Stand-in for the CRIWARE library setup: there is no sound library to start, so creating it does nothing.
using System.IO;
using UnityEngine;

public static class CriWare
{
	public static string streamingAssetsPath
	{
		get { return Path.Combine(Application.dataPath, "StreamingAssets"); }
	}
}

public static class CriWareInitializer
{
	public static void Create(GameObject obj)
	{
	}
}

public static class CriWareErrorHandler
{
	public static void Create(GameObject obj)
	{
	}
}
