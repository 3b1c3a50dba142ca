/*
 * The player's bike. It steers from device tilt when Control is 0 and shows its distance to AiBike
 * on a fill bar. The race ends when that distance nears maxDistance, on the third hard hit on an
 * "Ai" object, or on touching a "Civilian". Reset stops the bike, sets it upright and nudges it
 * away from nearby walls using raycasts.
 */
using UnityEngine;

public class PlayerBike : MonoBehaviour
{
	public static PlayerBike Instance;
	public float maxDistance;

	private int _collisionCount;
	private float _distance;

	[SerializeField, Range(0.1f, 1)] private float _armor;

	[HideInInspector]
	public BikeControl bikeControl;

	public bool test;
	#region MonoBehaviour

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		bikeControl = GetComponent<BikeControl>();
	}

	private void Update()
	{
		if (GameData.Control == 0)
		{
			// Tilt x is clamped to the [-1, 1] steering range.
			var horizontalForce = Input.acceleration.x;
			horizontalForce = Mathf.Clamp(horizontalForce, -1f, 1f);
			bikeControl.BikeSteer(horizontalForce);
		}
	}

	private void LateUpdate()
	{
		// With test set, the distance check and its race end are skipped.
		if (test) return;
		// The ratio of the gap to maxDistance, so 1 means the full allowed gap; at 0.99 or more
		// the race ends as a loss.
		var tempDistance = Vector3.Distance(AiBike.Instance.transform.position, transform.position) / maxDistance;
		GameplayUIManager.Instance.ui_Elements.distanceFill.fillAmount = tempDistance;

		if(tempDistance>= 0.99f)
		{
			RaceManager.Instance.EndRace(false, false,false);
		}
	}

	#endregion

	#region Methods

	public void Reset()
	{
		bikeControl.myRigidbody.velocity = Vector3.zero;
		bikeControl.BikeAccelBack(0);
		bikeControl.BikeAccelForward(0);

		// Keeps the heading (yaw) and clears pitch and roll.
		transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);

		RaycastHit hit;

		// A value of 0 means the 15-unit ray cast from 0.25 above the bike hit nothing.
		var rightObstacle = 0f;
		var leftObstacle = 0f;
		var forwardObstacle = 0f;
		var backObstacle = 0f;

		//Check right
		if (Physics.Raycast(transform.position + Vector3.up * 0.25f, transform.right, out hit, 15))
		{
			rightObstacle = hit.distance;
		}

		if (Physics.Raycast(transform.position + Vector3.up * 0.25f, -transform.right, out hit, 15))
		{
			leftObstacle = hit.distance;
		}
		// Example: right hit at 4, left at 10 gives (4 - 10) * 0.5 = -3, moving the bike 3 units
		// left, which centers it. If only the left ray hits, the value is 1.5, moving right, away
		// from that side.
		var rightCoeff = 0f;
		if (rightObstacle == 0 && leftObstacle == 0) rightCoeff = 0;
		else if (rightObstacle == 0 || leftObstacle == 0)
		{
			if (rightObstacle == 0) rightCoeff = 1.5f;
			else if (leftObstacle == 0) rightCoeff = -1.5f;
		}
		else
		{
			rightCoeff = (rightObstacle - leftObstacle) * 0.5f;
		}

		//Check forward
		if (Physics.Raycast(transform.position + Vector3.up * 0.25f, transform.forward, out hit, 15))
		{
			forwardObstacle = hit.distance;
		}

		if (Physics.Raycast(transform.position + Vector3.up * 0.25f, -transform.forward, out hit, 15))
		{
			backObstacle = hit.distance;
		}

		// Same rule along the forward axis: with hits both ways, the bike moves to the midpoint;
		// with one side clear, it shifts 1.5 toward the clear side.
		var forwardCoeff = 0f;
		if (forwardObstacle == 0 && backObstacle == 0) forwardCoeff = 0;
		else if (forwardObstacle == 0 || backObstacle == 0)
		{
			if (forwardObstacle == 0) forwardCoeff = 1.5f;
			else if (backObstacle == 0) forwardCoeff = -1.5f;
		}
		else
		{
			forwardCoeff = (forwardObstacle - backObstacle) * 0.5f;
		}

		transform.position += transform.right * rightCoeff + transform.forward * forwardCoeff;
	}

	#endregion

	#region Other

	private void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.CompareTag("Ai"))
		{
			// Only hits with a relative speed above 2 count.
			if (collision.relativeVelocity.magnitude > 2f)
			{
				_collisionCount++;
				// Fill drops by a third per hit: 0.667, 0.333, then 0 on the third hit, which ends
				// the race with the first flag set.
				var tempFill = 1 - _collisionCount/3f;

				GameplayUIManager.Instance.ui_Elements.thiefLifeFill.fillAmount = tempFill;
				if (tempFill <= 0)
				{
					RaceManager.Instance.EndRace(true, false, false);
					enabled = false;
				}
			}
		}else
		{
			if (collision.gameObject.CompareTag("Civilian"))
			{
				RaceManager.Instance.EndRace(false, true, false);
			}

		}
	}

	#endregion
}
