/*
 * Enables the CivilianCar only while this object is visible to some camera.
 */
using UnityEngine;

public class HideIfNotVisible : MonoBehaviour
{
	[SerializeField] private CivilianCar _civilian;

	private void OnBecameVisible()
	{
		_civilian.enabled = true;
	}

	private void OnBecameInvisible()
	{
		_civilian.enabled = false;
	}
}
