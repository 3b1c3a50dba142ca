using UnityEngine;

/// <summary>
/// Shows or hides its canvas at once: the pause stops scaled time, so nothing is animated.
/// </summary>
public class CanvasFader : MonoBehaviour
{
	public void Fade(bool show)
	{
		gameObject.SetActive(show);
	}
}
