using System;
using UnityEngine;

/// <summary>
/// Drives a bike's rigidbody along its heading from the throttle, steer, brake and shift inputs.
/// </summary>
public class BikeControl : MonoBehaviour
{
	[Serializable]
	public class BikeSetting
	{
		/// <summary>
		/// Acceleration at full throttle, in m/s².
		/// </summary>
		public float bikePower = 10f;
		/// <summary>
		/// Power factor while shift is held.
		/// </summary>
		public float shiftPower = 1.5f;
		/// <summary>
		/// Degrees per second at full steer.
		/// </summary>
		public float turnSpeed = 60f;
		public float brakePower = 30f;
		/// <summary>
		/// Share of the speed lost per second, which sets the top speed at bikePower / drag.
		/// </summary>
		public float drag = 0.5f;
	}

	public BikeSetting bikeSetting = new BikeSetting();
	[HideInInspector]
	public Rigidbody myRigidbody;
	/// <summary>
	/// km/h, updated each physics step.
	/// </summary>
	[HideInInspector]
	public float speed;

	private float _throttle;
	private float _steer;
	private bool _brake;
	private bool _shift;

	#region MonoBehaviour

	private void Awake()
	{
		myRigidbody = GetComponent<Rigidbody>();
	}

	private void FixedUpdate()
	{
		transform.Rotate(Vector3.up * _steer * bikeSetting.turnSpeed * Time.deltaTime);

		var forwardSpeed = Vector3.Dot(myRigidbody.velocity, transform.forward);
		forwardSpeed += _throttle * bikeSetting.bikePower * (_shift ? bikeSetting.shiftPower : 1f) * Time.deltaTime;
		forwardSpeed -= forwardSpeed * bikeSetting.drag * Time.deltaTime;
		if (_brake)
		{
			forwardSpeed = Mathf.MoveTowards(forwardSpeed, 0f, bikeSetting.brakePower * Time.deltaTime);
		}

		myRigidbody.velocity = transform.forward * forwardSpeed;
		speed = myRigidbody.velocity.magnitude * 3.6f;
	}

	#endregion

	#region Methods

	public void BikeAccelForward(float value)
	{
		_throttle = value;
	}

	/// <summary>
	/// A negative value reverses.
	/// </summary>
	public void BikeAccelBack(float value)
	{
		_throttle = value;
	}

	/// <summary>
	/// -1 is full left, 1 full right.
	/// </summary>
	public void BikeSteer(float value)
	{
		_steer = value;
	}

	public void BikeBrake(bool brake)
	{
		_brake = brake;
	}

	public void BikeShift(bool shift)
	{
		_shift = shift;
	}

	#endregion
}
