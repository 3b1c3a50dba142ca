using UnityEngine;

/// <summary>
/// Plays the click of the menu and HUD buttons.
/// </summary>
public class ButtonClickSound : Singleton<ButtonClickSound> {


	[SerializeField]
	private AudioClip _click;

	public void Play() {
		// Needs an AudioSource on the same GameObject; PlayOneShot lets quick clicks overlap
		// instead of cutting each other off.
		this.GetComponent<AudioSource>().PlayOneShot(_click);
	}
}
