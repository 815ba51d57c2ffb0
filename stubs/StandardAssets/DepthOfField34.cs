// Stand-in for the DepthOfField34 camera image effect of Unity's standard assets: it keeps its settings and draws nothing.
using UnityEngine;

public class DepthOfField34 : MonoBehaviour
{
	public float focalPoint;
	public float smoothness;
}
