/*
 * Drives a CharacterController as a tank-style mover. Vertical input ramps a signed speed along
 * the body's facing, horizontal input steers the body relative to the head's yaw, and a
 * hand-rolled vertical value handles gravity and jumping. Update reads jump input and rotates,
 * while FixedUpdate moves, so the Speed and VelY set in Update are used on the following physics
 * steps.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerController : MonoBehaviour
{
    CharacterController comCharacterController;

    // Movement Stats
    bool Jump;
    float TurnSpeed;
    /// <summary>
    /// Downward distance per move. It is subtracted from the move vector, so positive values push
    /// the controller down and negative values lift it.
    /// </summary>
    float VelY;
    /// <summary>
    /// Signed forward speed. Negative values move the body backwards, and it is clamped to plus or
    /// minus SpeedMax.
    /// </summary>
    float Speed;
    [Header("Movement Stats")]
    [Tooltip("Determines how fast the player will gain speed")]
    public float Acceleration = 3;
    [Tooltip("Determines how fast the player will slow down")]
    public float Deceleration = 1.5f;
    [Tooltip("Determines how fast the player will move be default")]
    public float SpeedMaxWalk = 3;
    [Tooltip("Determines how fast the player will go without sprinting")]
    public float SpeedMax = 6;
    [Tooltip("Determines how fast the player will go while sprinting")]
    public float SpeedMaxSprint = 10;
    public float TurnSpeedMax = 200;
    public float Gravity = 0.5f;
    public float JumpPower = 10;

    // Player Body
    public GameObject PlayerHead;
    public GameObject PlayerBody;
    

    // Use this for initialization
    void Start()
    {
        comCharacterController = GetComponent<CharacterController>();

        // Hide Cursor
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        JumpCheck();
        RotateTowardsMouse();
    }

    void FixedUpdate()
    {
        ApplyMovement();
    }



    #region Move Character
    void ApplyMovement()
    {

        Vector3 MovementDir = new Vector3();

        SetSpeed();

        MovementDir.x = PlayerBody.transform.forward.x * Speed;
        MovementDir.z = PlayerBody.transform.forward.z * Speed;

        // Horizontal speed is scaled by deltaTime here, but VelY is applied as a raw distance per
        // step.
        comCharacterController.Move(MovementDir*Time.deltaTime - Vector3.up*VelY);

    }
    #endregion


    #region Jump

    void JumpCheck()
    {
        if (comCharacterController.isGrounded)
        {
            // A small positive value keeps a slight downward push on every move while grounded.
            VelY = 0.1f;
        }
        else if(!comCharacterController.isGrounded)
        {
            VelY = VelY + Gravity * Time.deltaTime;
        }

        if (!Jump)
        {
            // Latches this frame's press. The next Update uses it, jumping only if grounded and
            // otherwise dropping it.
            Jump = CrossPlatformInputManager.GetButtonDown("Jump");
        }
        else if (Jump)
        {
            if (comCharacterController.isGrounded)
            {
                Debug.Log("Jump!");
                // Negative because VelY is subtracted. With JumpPower 10 and the 0.02 physics step
                // this is -0.2, lifting 0.2 per step until gravity turns it positive.
                VelY = -JumpPower * Time.fixedDeltaTime;
            }
            Jump = false;
        }
        
    }
    #endregion

    #region MovementHelpers
    void SetSpeed()
    {
        if (Input.GetAxis("Vertical") != 0)
        {
            //gains some speed if can
            if (Speed < SpeedMax || Speed > -SpeedMax)
            {
                // Lerps toward Speed plus Acceleration times the axis, by Acceleration*deltaTime.
                // For example, Speed 0, axis 1 and Acceleration 3 at a 0.02 step give Lerp(0, 3,
                // 0.06) = 0.18.
                Speed = Mathf.Lerp(Speed, Speed + Acceleration * Input.GetAxis("Vertical"), Acceleration * Time.deltaTime);
                Speed = Mathf.Clamp(Speed, -SpeedMax, SpeedMax);
                Debug.Log(Speed);
            }
        }
        else if (Input.GetAxis("Vertical") == 0)
        {
            //slows if lets go
            Speed = Mathf.Lerp(Speed, 0, Deceleration * Time.deltaTime);
        }
    }
    #endregion

    #region Rotate Character
    void RotateTowardsMouse()
    {
        float RotX = PlayerBody.transform.localRotation.eulerAngles.x;
        float RotY = PlayerBody.transform.localRotation.eulerAngles.y;
        float RotZ = PlayerBody.transform.localRotation.eulerAngles.z;

        float HeadRotY = PlayerHead.transform.localRotation.eulerAngles.y;

        float TargetY;
        if (comCharacterController.velocity.z != 0)
        {
            TargetY = Input.GetAxis("Horizontal") * 90 * (comCharacterController.velocity.z / comCharacterController.velocity.z);
        }
        else
        {
            TargetY = Input.GetAxis("Horizontal") * 90;
        }

       //turns slower with more speed
        float SpeedScale = comCharacterController.velocity.magnitude / SpeedMax;

        // At rest SpeedScale is 0 and TurnSpeed is TurnSpeedMax (200). At SpeedMax the scale is 1
        // and TurnSpeed falls to 200*0.25 = 50. Lerp clamps the scale, so any faster motion also
        // stays at 50.
        TurnSpeed = TurnSpeedMax * Mathf.Abs(1-Mathf.Lerp(0, 0.75f, SpeedScale));

        // Aims the body at the head's yaw plus up to 90 degrees from the horizontal axis. Each
        // frame it steps at most TurnSpeed*deltaTime degrees, along the shortest arc.
        float NewRotY = Mathf.MoveTowardsAngle(RotY, HeadRotY + TargetY, TurnSpeed * Time.deltaTime);

        Vector3 newRot = new Vector3(RotX, NewRotY, RotZ);

        PlayerBody.transform.localRotation = Quaternion.Euler(newRot);
    }
    #endregion
    

}
