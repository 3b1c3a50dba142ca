/*
 * Shuttles the object between where it started and the to target at speed units per second,
 * turning it 180 degrees around the up axis at each end.
 */
using UnityEngine;

public class CivilianCar : MonoBehaviour {

	[SerializeField]
	private Transform to;
	[SerializeField]
	private float speed;

	private bool _rotated;
	private Vector3 _startPosition;

	void Awake() {
		_startPosition = transform.position;
	}

	void Update () {
		if (!_rotated) {
			transform.position = Vector3.MoveTowards(transform.position, to.position, Time.deltaTime * speed);
			// Getting within one unit is enough to count as arrived, which triggers the turn and
			// the return leg.
			if (Vector3.Distance(transform.position, to.position) < 1) {
				_rotated = true;
				transform.Rotate(Vector3.up * 180);
			}
		} else {
			transform.position = Vector3.MoveTowards(transform.position, _startPosition, Time.deltaTime * speed);
			if (Vector3.Distance(transform.position, _startPosition) < 1) {
				_rotated = false;
				transform.Rotate(Vector3.up * 180);
			}
		}
	}
}
