using UnityEngine;

public class AnimetionEvent : MonoBehaviour {
	
	public bool Flag1;
	public bool Flag2;	
	public bool Flag3;	
	public bool Flag4;	
	public bool Flag5;	
	
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Every flag is cleared each time the object is enabled, so values set earlier never survive a
	/// disable and re-enable.
	/// </summary>
	void OnEnable() {
		Flag1 = false;
		Flag2 = false;
		Flag3 = false;
		Flag4 = false;
		Flag5 = false;
	}
}
