/*
 * Animates a rope pivot as a scripted pendulum instead of a physics one. Angles are kept in a
 * frame where 180 means hanging straight down, and FixedUpdate eases the rotation from a start
 * angle to a target angle, then reverses at each end. Energy, from 0 to 1, sets the amplitude to
 * as much as 30 degrees each side and decays at every reversal until the rope sleeps. EntityGrab
 * and SwingLeft/SwingRight add energy. They share a 0.2 s request throttle and use per-half-swing
 * flags, which SetNewDestination clears. In the editor, a debug mode drives the rope from the
 * keyboard and draws its angles.
 */
using Synobex;
using UnityEngine;

public class RopeSwing : MonoBehaviour {

    const float energyMax = 1.0f;
    const float maxAngle = 85f;
    /// <summary>
    /// Degrees of amplitude per unit of energy, so at full energy the target is 180 ± 30.
    /// </summary>
    const float anglePushForce = 30;
    const float anglePushDecay = 60;

    public float ropeLenght = 1;
    public float ropeMaxLenght = 10;
    public float ropeMinLenght = 1;
    public bool debug = false;
    /// <summary>
    /// Seconds a full 360-degree arc would take at energy 1; UpdateSpeed scales this by the arc
    /// size and divides by energy.
    /// </summary>
    public float baseSpeed = 4.35f;



    /// <summary>
    /// Clamped length used to place the debug rope end and to draw the debug lines.
    /// </summary>
    private float _ropeLenght = 0;
    private Vector3 resetAngle = Vector3.zero;
    /// <summary>
    /// Swing-frame angles, where 180 is straight down; transform z is the value minus 180.
    /// </summary>
    private float start = 0;
    private float end = 0;
    private float blendedEnd = 0;
    private float timeStartedEndBlend = 0;
    private bool goRight = false;
    private float timeStarted = 0;
    /// <summary>
    /// Despite the name, this holds the duration in seconds of the current half-swing, because
    /// FixedUpdate divides elapsed time by it.
    /// </summary>
    private float speed = 0;
    private float energy;
    /// <summary>
    /// Reciprocal of energy, recomputed by ApplyEnergyDecay and ApplyEnergyInput.
    /// </summary>
    private float energyInverse;
    /// <summary>
    /// While true, FixedUpdate leaves the rotation alone; it is set when energy drops below 0.014.
    /// </summary>
    private bool sleep = true;
    private bool debugStartMaxSwing = false;
    private bool hasSwinged = false;
    /// <summary>
    /// Time of the last EntityGrab or Swing request that passed its per-half-swing check; both
    /// reject requests less than 0.2 s apart.
    /// </summary>
    private float lastRequest = 0f;
    private GameObject debugStart;
    private GameObject debugEnd;
    private GameObject debugBlended;
    private GameObject ropeEnd;
    private float anglePushMax;
    private float newAngleZ;
    private bool hasGrabbed = false;

    void Awake() {
        // Captured before MyReset so that every reset restores the authored rotation.
        resetAngle = transform.eulerAngles;
        // Outside the editor the debug features are forced off, so builds never create the helper
        // objects or read the keyboard here.
        if (!Application.isEditor) {
            debugStartMaxSwing = false;
            debug = false;
        }
        if (debug) {
            debugStart = new GameObject("debug Rope Start");
            debugEnd = new GameObject("debug Rope End");
            debugBlended = new GameObject("debug Rope Blended");
            ropeEnd = new GameObject("debug Rope end");
            ropeEnd.transform.SetParent(transform);
            UpdateRopeLenght(ropeLenght);
        }
        MyReset();
    }


    public float Energy {
        get {
            return energy;
        }
    }

    public bool IsGoingRight {
        get {
            return goRight;
        }
    }

    internal void MyReset ()
	{
        end = 180f;
        blendedEnd = 180f;
        hasSwinged = false;
        newAngleZ = 180f;
        if (debugStartMaxSwing) {
            sleep = false;
            energy = energyMax;
            energyInverse = 1.0f;
            SetNewDestination(false);
        } else {
            sleep = true;
            energy = 0;
            energyInverse = 0;
        }
        transform.eulerAngles = resetAngle;
    }

    /// <summary>
    /// Maps transform z (0 to 360) into the swing frame: z 350 gives 170 and z 10 gives 190. The
    /// split at 275 keeps both sides of rest continuous around 180.
    /// </summary>
    float GetTransposedEuleur()
    {
        float zSwing = transform.eulerAngles.z;
        if (zSwing > 275) {
            return (zSwing) - 180;
        } else {
            return (zSwing) + 180;
        }
    }

    /// <summary>
    /// Starts the next half-swing from the current angle, or puts the rope to sleep below 0.014
    /// energy. Starting at 1 with only the plain 0.9 decay, energy is 0.9^41 ≈ 0.013 after 41
    /// reversals, so the 42nd reversal puts it to sleep.
    /// </summary>
    void SetNewDestination(bool reverseDirection)
    {
        if (energy < 0.014f) {
            sleep = true;
            return;
        }
        sleep = false;
        bool isDestityDebug;
        // A climb within the last 0.05 s makes the reversal cost more energy.
        if ((Time.time - lastClimb) < 0.05f) {
            isDestityDebug = true;
        } else {
            isDestityDebug = false;
        }
        // The climbing decay runs before the target is set, so this half-swing already uses energy
        // × 0.63. The normal decay below runs after UpdateSpeed, so this half-swing keeps the old
        // energy and the next one gets the decayed value.
        if (isDestityDebug && reverseDirection) {
            ApplyEnergyDecay(0.7f);
        }
        if (reverseDirection) {
            goRight = !goRight;
        }
        SetStartAngle();
        SetTargetAngle();

        UpdateSpeed();
        if (!isDestityDebug && reverseDirection) {
            ApplyEnergyDecay(1.0f);
        }
        // Clearing both flags allows one more grab and one more swing push in the new half-swing.
        hasSwinged = false;
        hasGrabbed = false;
        // Callers that want a different easing set easeType after this call.
        easeType = EaseType.EaseInOut;

    }

    EaseType easeType;
    void SetStartAngle()
    {        
        start = GetTransposedEuleur();
        timeStarted = Time.time;
    }

    void SetTargetAngle()
    {
        // At energy 0.5 going right, end = 180 + 15 = 195.
        float multip = (anglePushForce * energy);
        if (goRight) {
            end = 180 + (multip);
        } else
            end = 180 - (multip);
        // Restarts the 0.5 s blend in SmoothEndAngle so that retargeting mid-swing does not jump.
        timeStartedEndBlend = Time.time;
    }

    void ApplyEnergyDecay(float modifier = 1.0f)
    {
        energy = energy * 0.9f * modifier;
        energyInverse = 1.0f / energy;
        anglePushMax -= anglePushDecay;
        if (anglePushMax < 0) {
            anglePushMax = 0;
        }
    }

    void ApplyEnergyInput(float energyAmount = 0.15f)
    {
        energy += (energyAmount * 1.0f);
        if (energy >= energyMax) {
            energy = energyMax;
        }
        energyInverse = 1.0f / energy;
    }

    void UpdateSpeed()
    {
        // From 150 to 210 at energy 1: 60/360 × 4.35 = 0.725 s. From 180 to 195 at energy 0.5:
        // 15/360 × 4.35 / 0.5 ≈ 0.36 s.
        float delta = Mathf.Abs(start - end);
        float p = delta / 360f;
        speed = (p * (baseSpeed));
        speed *= energyInverse;        
    }

    void SmoothEndAngle()
    {
        // Each step lerps the already blended value toward end with a growing t, so it closes in
        // faster than linearly and lands exactly on end after 0.5 s.
        float lerpTime = (Time.time - timeStartedEndBlend) / 0.5f;
        if (lerpTime >= 1) {
            blendedEnd = end;
        } else {            
            blendedEnd = Mathf.LerpAngle(blendedEnd, end, lerpTime);
        }
    }

    void FixedUpdate()
    {
        if (debug) {
            TestRope();
        }
        if (sleep) {
            return;
        }
        SmoothEndAngle();
        // Zero elapsed time over a zero duration gives NaN; treating that as 1 ends the half-swing
        // instead of writing NaN into the rotation.
        float p = (Time.time - timeStarted) / speed;
        if (float.IsNaN(p)) {
            p = 1;
        }        
        // At the end the angle lands exactly on the blended target before the direction reverses.
        if (p >= 1) {
            newAngleZ = blendedEnd;
            SetNewDestination(true);
        } else {
            newAngleZ = Mathfx.Lerp(start, blendedEnd, p,easeType);
        }
        Vector3 eulerAngle = transform.eulerAngles;
        // Converts back from the swing frame, so 180 becomes z 0.
        eulerAngle.z = (newAngleZ - 180);
        transform.eulerAngles = (eulerAngle);
    }

	/// <summary>
	/// Lets a landing body add momentum once per half-swing. Push strength is |vx|, plus |vy| when
	/// falling: (0.6, -0.5) gives 1.1 and is accepted, while (0.6, 0.5) gives 0.6 and is rejected.
	/// lastRequest is stamped before the strength check, so a weak grab still blocks requests for
	/// 0.2 s.
	/// </summary>
	internal bool EntityGrab(Vector2 entityVelocity)
	{		
		if (hasGrabbed) {
			return false;
        }

		if ((Time.time - lastRequest) < 0.2f) {
			return false;
        }
		lastRequest = Time.time;

		float totalPush = Mathf.Abs (entityVelocity.x);
		if (entityVelocity.y < 0) {
			totalPush += Mathf.Abs (entityVelocity.y);
        }
		if (totalPush <= 1f) {
			return false;
        }

		// A vx of exactly 0 counts as leftward.
		var goingRight = entityVelocity.x > 0;
        // From rest, the grab picks the direction and starts a 0.15-energy swing with no easing.
        // Setting hasSwinged then blocks a Swing push in the same half-swing.
        if (sleep) {            
            goRight = goingRight;
            ApplyEnergyInput();
            SetNewDestination(false);
            easeType = EaseType.None;
            hasSwinged = true;
        } else {            
            // True exactly when the grab matches the current direction. An opposite grab changes
            // nothing, but it still returns true and uses up this half-swing's grab.
            if (goRight == goingRight || (!goRight == !goingRight)) {
                if (energy < 0.4f) {
                    ApplyEnergyInput();
                }
                SetTargetAngle();
                hasSwinged = true;
            }
        }
		DrawSwing (Color.green);
		hasGrabbed = true;
		return true;
    }

    internal void SwingLeft()
    {
		Swing (true);
    }

    internal void SwingRight()
    {
		Swing (false);
    }

    float timeLastFreePush=0;

    void DoFreePush()
    {
    }
    

	/// <summary>
	/// Returns whether the push took effect. If asleep, it starts a swing toward the requested
	/// side. Below 0.2 energy, a redirecting push of 0.1 energy is allowed at most every 0.5 s.
	/// Otherwise it adds 0.15 energy only in the current direction, and not once the angle is
	/// within 0.4 degrees of the target.
	/// </summary>
	bool Swing(bool swingLeft)
	{
        if (hasSwinged) {
            return false;
        }

		if ((Time.time - lastRequest) < 0.2f) {
			return false;
        }
		lastRequest = Time.time;

        if (sleep) {
            // Starting from rest also stamps timeLastFreePush, so a low-energy push cannot follow
            // within 0.5 s.
            timeLastFreePush = Time.time;
            goRight = !swingLeft;
            ApplyEnergyInput();
            SetNewDestination(false);
            DrawSwing(Color.magenta);
            return true;
        } else {
            if (energy < 0.2f)
            {
                var elapsed = Time.time - timeLastFreePush;
                if (elapsed <= 0.5f) {
                    return false;
                }
                timeLastFreePush = Time.time;
                goRight = !swingLeft;
                ApplyEnergyInput(0.1f);
                // Restarts from the current angle, so the direction can flip mid-swing.
                SetNewDestination(false);
                DrawSwing(Color.magenta);
                easeType = EaseType.EaseIn;
                return true;
            }

            if (swingLeft) {
                if (goRight) {
                    return false;
                }
            } else if (!goRight) {
                return false;
            }

			// Degrees still left to the target; a value under 0.4 means the half-swing is
			// practically over.
			float delta = Mathf.Abs (end - newAngleZ);
			if (swingLeft) {
	            if (!goRight && delta < 0.4f) {
                    return false;
                }
            } else if (goRight && delta < 0.4f) {
                return false;
            }

            ApplyEnergyInput();
            // start and timeStarted are kept, so the new duration is measured from the original
            // start of this half-swing, and the larger target is reached through the end blend.
            SetTargetAngle();
            UpdateSpeed();
            hasSwinged = true;
            DrawSwing(Color.yellow);
            return true;
        }

    }

    void DrawSwing(Color color) {
        if (goRight) {
            Debug.DrawLine(transform.position, transform.position + transform.right, color, 0.2f);
        } else
            Debug.DrawLine(transform.position, transform.position - transform.right, color, 0.2f);
    }

	float lastClimb;
    void MoveRopeEnd(bool goUp)
    {
        // The end moves 4 units per second.
        float minusEnergy = 4;

        float lenght = 0;
        lenght = minusEnergy* Time.deltaTime;

        if (goUp) {
            UpdateRopeLenght(_ropeLenght - lenght);
        } else {
            UpdateRopeLenght(_ropeLenght + lenght);
        }
		// Stamped so that SetNewDestination can apply the harsher 0.7 decay while climbing.
		lastClimb = Time.time;

    }

    void UpdateRopeLenght(float newLenght)
    {
        // Clamped to [ropeMinLenght, ropeMaxLenght], then the end is placed that far along the
        // pivot's local down.
        if (newLenght < ropeMinLenght) {
            newLenght = ropeMinLenght;
        }
        if (newLenght > ropeMaxLenght) {
            newLenght = ropeMaxLenght;
        }
        _ropeLenght = newLenght;
        ropeEnd.transform.position = transform.position + (-transform.up * _ropeLenght);
    }


    /// <summary>
    /// Keyboard driving for the editor: the arrows climb and swing, and A and D fake grabs with
    /// velocity (∓15, -3), a push of 18. Held keys fire every FixedUpdate, and the 0.2 s throttle
    /// spaces the requests out.
    /// </summary>
    void TestRope()
    {
        if (Input.GetKey(KeyCode.UpArrow)) {
            MoveRopeEnd(true);
        }
        if (Input.GetKey(KeyCode.DownArrow)) {
            MoveRopeEnd(false);
        }

        if (Input.GetKey(KeyCode.LeftArrow)) {
            SwingLeft();
        }
        if (Input.GetKey(KeyCode.RightArrow)) {
            SwingRight();
        }
        if (Input.GetKey(KeyCode.A)) {
            EntityGrab(new Vector3(-15, -3,0));
        }
        if (Input.GetKey(KeyCode.D)) {
            EntityGrab(new Vector3(15, -3, 0));
        }
        DrawDebug();
    }

    /// <summary>
    /// Draws the start (blue), target (yellow) and blended target (red) as lines of the current
    /// rope length, each converted back from the swing frame by subtracting 180.
    /// </summary>
    void DrawDebug()
    {
        if (!debug) {
           return;
        }
        debugStart.transform.position = transform.position;
        debugEnd.transform.position = transform.position;
        debugBlended.transform.position = transform.position;
        debugStart.transform.eulerAngles = (new Vector3(0, 0, start - 180));
        debugEnd.transform.eulerAngles = (new Vector3(0, 0, end - 180));
        debugBlended.transform.eulerAngles = (new Vector3(0, 0, blendedEnd - 180));
        Debug.DrawLine(debugStart.transform.position, debugStart.transform.position + (-debugStart.transform.up * _ropeLenght), Color.blue);
        Debug.DrawLine(debugEnd.transform.position, debugEnd.transform.position + (-debugEnd.transform.up * _ropeLenght), Color.yellow);
        Debug.DrawLine(debugBlended.transform.position, debugBlended.transform.position + (-debugBlended.transform.up * _ropeLenght), Color.red);
    }
}
