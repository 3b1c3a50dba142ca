using UnityEngine;

/// <summary>
/// The thief's crash: its AI and drive stop and the bike comes to rest.
/// </summary>
public class BikeAiAnimation : MonoBehaviour
{
	public void Crash()
	{
		GetComponent<AiBike>().enabled = false;
		var bikeControl = GetComponent<AiBikeControl>();
		bikeControl.enabled = false;
		bikeControl.myRigidbody.velocity = Vector3.zero;
	}
}
