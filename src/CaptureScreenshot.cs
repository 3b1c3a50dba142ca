using UnityEngine;

public class CaptureScreenshot : MonoBehaviour {

	private string path;

	// Use this for initialization
	void Start () {
		path = Application.dataPath;
		Debug.Log(path);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.RightCommand)) {
			// Each capture writes the same file name, so a new screenshot replaces the previous
			// one.
			Application.CaptureScreenshot(path + "/Screenshot.png");
		}
	}
}
