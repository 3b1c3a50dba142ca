using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Names the current control scheme on its Text.
/// </summary>
public class ControlButton : MonoBehaviour
{
	public void ChangeText(bool tilt)
	{
		GetComponent<Text>().text = tilt ? "Tilt" : "Touch";
	}
}
