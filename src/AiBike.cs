/*
 * Steers and throttles an AI-controlled bike through its AiBikeControl component. Each physics
 * step casts a front ray and two angled corner rays from _rayTransform, turns any hits into a
 * clamped steering value and applies full forward throttle. Update watches for a bike that stays
 * slow for a second and sets _reversing, which FixedUpdate then runs as one second of reverse
 * throttle. Update also sets the bike upright after it has been upside down for a second.
 */
using UnityEngine;


public class AiBike : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake, so with several bikes it points to the last one to wake.
    /// </summary>
    public static AiBike Instance;

    //ARMOR | DEFENCE 
    [Range(0.1f, 1f)]
    public float armor;
    //ARMOR | DEFENCE 

    //PATH FINDING VARIABLES


    [SerializeField]
    private Transform _rayTransform;
    [SerializeField]
    private float _cornerRayOrigin;
    [SerializeField]
    private float _sensorLength;
    [SerializeField]
    private float _angle;
    [SerializeField]
    private float _avoidSenstivity;
    [SerializeField]
    private LayerMask _layer;

    [SerializeField]
    private BikeAiAnimation _crashAScript;

    private bool _left;
    private bool _right;
    private bool _front;
    private float _leftDistance;
    private float _rightDistance;
    private float _frontDistance;
    private float _avoidSteer;
    private AiBikeControl _bikeControl;
    private float _stuckTimer;



    public bool _reversing;
    private float _reverseTimer;
    private float _rotationStuckTimer;





    /// <summary>
    /// Reads and writes the rigidbody held by AiBikeControl, so it works only after Awake has
    /// fetched that component.
    /// </summary>
    public Rigidbody AiRigidBody {
        get { return _bikeControl.myRigidbody; }
        private set { _bikeControl.myRigidbody = value; }
    }

    public AiBikeControl carControl {
        get { return _bikeControl; }
    }

    void Awake() {
        Instance = this;
        _bikeControl = GetComponent<AiBikeControl>();

    }


    void Update() {

        // The stuck timer is cleared only when a reverse finishes, so separate slow spells add up
        // toward the one-second trigger.
        if (!_reversing && _bikeControl.speed < 2f) {

            _stuckTimer += Time.deltaTime;

            if (_stuckTimer >= 1f) {
                _reversing = true;
            }

        }

        // A negative up.y means the bike is upside down. After one second its up vector is forced
        // upward and its velocity zeroed.
        if (transform.up.y < 0f) {

            _rotationStuckTimer += Time.deltaTime;

            if (_rotationStuckTimer >= 1f) {

                _rotationStuckTimer = 0f;
                transform.up = new Vector3(transform.up.x, 1f, transform.up.z);
                AiRigidBody.velocity = Vector3.zero;
            }

        }


    }


    void FixedUpdate() {

        GetPath();

        // Time.deltaTime inside FixedUpdate gives the fixed step, so this reverse lasts about one
        // second of physics time. After that, all three timers restart stuck detection from zero.
        if (_reversing) {

            _reverseTimer += Time.deltaTime;

            _bikeControl.BikeAccelForward(0f);
            _bikeControl.BikeAccelBack(-1f);

            if (_reverseTimer >= 1f) {
                _reversing = false;
                _reverseTimer = 0f;
                _stuckTimer = 0f;
            }

        } else {

            _bikeControl.BikeAccelForward(1f);

        }
    }

    public void SetSpeed(float value) {
        _bikeControl.bikeSetting.bikePower = value;
    }

    /// <summary>
    /// The 100 distances act as "no hit" values and are overwritten only by rays that hit.
    /// </summary>
    void GetPath() {
        RaycastHit hit;
        _left = false;
        _right = false;
        _front = false;
        _leftDistance = 100f;
        _rightDistance = 100f;
        _frontDistance = 100f;
        _avoidSteer = 0f;

        Vector3 origin = _rayTransform.position;

        if (Physics.Raycast(origin, transform.forward, out hit, _sensorLength, _layer)) {

            GameTools.DrawLine(origin, hit.point, Color.red);

            _frontDistance = hit.distance;
            // The raycast is already limited to _sensorLength, so any front hit sets _front.
            if (_frontDistance <= _sensorLength) {
                _front = true;
            }

            // Above speed 15, an obstacle closer than 5 units stops the bike dead. A farther one
            // removes 1% of the speed along forward on each step; at speed 20 that is 0.2 per
            // step.
            if (_bikeControl.speed > 15f) {
                if (_frontDistance < 5f) {
                    AiRigidBody.velocity = Vector3.zero;
                } else {
                    AiRigidBody.AddForce(transform.forward * -_bikeControl.speed * 0.01f, ForceMode.VelocityChange);
                }
            }

        }

        // Moves the origin to the right corner and angles the ray _angle degrees around the bike's
        // up axis.
        origin += _cornerRayOrigin * transform.right;
        if (Physics.Raycast(origin, Quaternion.AngleAxis(_angle, transform.up) * transform.forward, out hit, _sensorLength, _layer)) {
            _right = true;
            _rightDistance = hit.distance;
        }

        // Subtracting twice the offset moves the origin from the right corner to the left corner.
        origin -= _cornerRayOrigin * transform.right * 2f;
        if (Physics.Raycast(origin, Quaternion.AngleAxis(-_angle, transform.up) * transform.forward, out hit, _sensorLength, _layer)) {
            _left = true;
            _leftDistance = hit.distance;
        }

        if (_front || _left || _right) {

            // Steering strength is sensorLength / distance * sensitivity, negative for right hits
            // and positive for left. With sensor 10, a right hit at 4 and sensitivity 0.2, that
            // gives -(10/4)*0.2 = -0.5, and the nearer side wins.
            if (_left && _right) {

                if (_rightDistance < _leftDistance) {
                    _avoidSteer = -(_sensorLength / _rightDistance) * _avoidSenstivity;
                } else if (_leftDistance < _rightDistance) {
                    _avoidSteer = (_sensorLength / _leftDistance) * _avoidSenstivity;
                } else {

                    // When both corner distances are equal, perpendicular side rays break the tie.
                    // A right-side hit, or no side hit at all, falls back to the right-hit
                    // formula.
                    if (Physics.Raycast(_rayTransform.position, transform.right, _sensorLength, _layer)) {
                        _avoidSteer = -(_sensorLength / _rightDistance) * _avoidSenstivity;
                    } else if (Physics.Raycast(_rayTransform.position, -transform.right, _sensorLength, _layer)) {
                        _avoidSteer = (_sensorLength / _leftDistance) * _avoidSenstivity;
                    } else {
                        _avoidSteer = -(_sensorLength / _rightDistance) * _avoidSenstivity;
                    }

                }

            } else if (_left) {

                _avoidSteer = (_sensorLength / _leftDistance) * _avoidSenstivity;

            } else if (_right) {

                _avoidSteer = -(_sensorLength / _rightDistance) * _avoidSenstivity;

            } else if (_front) {

                // With only a front hit, a fixed quarter-sensitivity turn is used if a side ray
                // hits; otherwise steering stays 0.
                if (Physics.Raycast(_rayTransform.position, transform.right, _sensorLength, _layer)) {
                    _avoidSteer = -_avoidSenstivity * 0.25f;
                } else if (Physics.Raycast(_rayTransform.position, -transform.right, _sensorLength, _layer)) {
                    _avoidSteer = _avoidSenstivity * 0.25f;
                }
            }
        }

        // Close hits give large ratios. For example, 10 / 0.5 * 0.2 = 4, which clamps to full lock
        // at 1.
        _avoidSteer = Mathf.Clamp(_avoidSteer, -1f, 1f);

        _bikeControl.BikeSteer(_avoidSteer);
    }


    /// <summary>
    /// Hands the crash off to the BikeAiAnimation component set in the inspector.
    /// </summary>
    public void Crash() {
        _crashAScript.Crash();
    }


}
