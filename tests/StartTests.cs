using System;
using System.IO;
using UnityEngine;
using Xunit;

// The start (player/Scenes.cs) loads "StartUp", whose StartUpScene waits for a login value and then hands
// over to the title.
public class StartTests
{
	[Fact]
	public void StartUp_WaitsForALoginValueThenMovesToTheTitle()
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")))
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "h13start" + Guid.NewGuid().ToString("N"), "p/a/b/c"));
		SystemManager systemBefore = SystemManager.Instance;
		ComUpdate updateBefore = ComUpdate.Instance;
		Player.Scenes.RegisterAll();
		Application.LoadLevel("StartUp");
		try
		{
			// The test runner's command line has no _L, _T or _H: a standalone player stays in StartUp.
			Application.RunFrames(30);
			Assert.Equal("StartUp", Application.loadedLevelName);

			// A login key as the web page hands it over.
			GameObject.Find("ObjSceneStartUp").SendMessage("GetLoginKeyFromWeb1", "key");
			for (int i = 0; i < 120 && Application.loadedLevelName != "Title"; i++) Application.RunFrames(1);
			Assert.Equal("Title", Application.loadedLevelName);
			Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(TitleScene)));
		}
		finally
		{
			// The title would start its version check on its first frame; what this test made stops before that.
			foreach (string name in new[] { "ObjSceneTitle", "ObjSceneStartUp", "Main Camera" })
			{
				GameObject go = GameObject.Find(name);
				if (go != null) UnityEngine.Object.DestroyImmediate(go);
			}
			if (systemBefore != null && SystemManager.Instance != systemBefore) UnityEngine.Object.Destroy(SystemManager.Instance.gameObject);
			if (updateBefore != null && ComUpdate.Instance != updateBefore) UnityEngine.Object.Destroy(ComUpdate.Instance.gameObject);
			Application.RunFrames(1);
		}
	}
}
