/*
 * Tank-style Rigidbody controller. Horizontal input rotates the transform, vertical input ramps a
 * signed speed that is pushed as a force along the facing, and a short raycast from the feet
 * decides grounding. Update runs turn, move, grounding and jump in that order, so movement uses
 * the previous frame's grounded flag while the jump uses this frame's. Landing plays a clip, and
 * holding forward on the ground repeats small hops with sound and dust.
 */
using UnityEngine;

public class RigidBodyTankController : MonoBehaviour {

    // Physics Stuff
        Rigidbody rb;

    // Smart Grounded
        bool SmartGrounded;
        float SmartGroundedTimer;
        float SmartGroundedTime = 0.1f;
    
    // Movement Stuff
        public float TurnSpeed = 30;
        public float Gravity = 0.1f;

    // Jummping 
        //Charged Jump
        bool JumpCharge;
        float JumpChargePower;
        public float JumpPowerMin = 1;
        public float JumpPowerMax = 5;

        //Hop Jump
        float JumpAgainTimer;
        float JumpAgainTime = 0.25f;
        bool CanJumpAgain;

        //General Jump
        bool Hopping;
        public float HopPower = 0.5f;
        bool JumpButtonDown;

    // Movement
        //Ground vs Air
        public float SpeedGround = 2;
        public float SpeedAir = 6;
        
        //Acceleration vs Deceleration on Ground vs Air
        float SpeedCur;
        public float SpeedAccel = 4;
        public float SpeedDecel = 8;
        public float SpeedAccelAir = 8;
        public float SpeedDecelAir = 4;

    //Movement Direction
    Vector3 MovDir;

    //Is The Player On The Ground
    bool isGrounded;
    /// <summary>
    /// Grounded state from the previous frame. PlayerJump compares it to find the frame of landing.
    /// </summary>
    bool WasGrounded;
    public GameObject feet;

    //Audios
    AudioSource audio;
    public AudioClip hop;
    public AudioClip land;
    public AudioClip helmetloop;

	// Use this for initialization
	void Start ()
    {
        rb = GetComponent<Rigidbody>();

        audio = GetComponent<AudioSource>();

        SpeedCur = SpeedGround;
	}
	

	// Update is called once per frame
	void Update ()
    {
        PlayerTurn();
        PlayerMove();
        PlayerGrounded();
        PlayerJump();
	}

    void FixedUpdate()
    {

    }
    
    void PlayerTurn()
    {
        transform.Rotate(0, Input.GetAxis("Horizontal") * TurnSpeed * Time.deltaTime, 0);
    }

    void PlayerMove()
    {
        //Moving
        if (isGrounded)
        {
            // On the ground the targets are 0 with no input, SpeedGround going forward, and half
            // of SpeedGround in reverse (-1 with the default 2). Each is approached by Lerp at
            // SpeedDecel or SpeedAccel times deltaTime.
            if (Input.GetAxis("Vertical") == 0 || JumpCharge)
            {
                //slow down!!!
                SpeedCur = Mathf.Lerp(SpeedCur, 0, SpeedDecel * Time.deltaTime);
                
            }
            else if (Input.GetAxis("Vertical") > 0)
            {
                //Move Forwards!
                SpeedCur = Mathf.Lerp(SpeedCur, SpeedGround, SpeedAccel * Time.deltaTime);
            }
            else if (Input.GetAxis("Vertical") < 0)
            {
                //Move Backwards!
                SpeedCur = Mathf.Lerp(SpeedCur, -(SpeedGround / 2), SpeedAccel * Time.deltaTime);
            }
        }
        else
        {
            // In the air the targets widen to plus or minus SpeedAir, and with no input the speed
            // decays at half of SpeedDecelAir.
            if (Input.GetAxis("Vertical") > 0)
            {
                //Move Forwards!
                SpeedCur = Mathf.Lerp(SpeedCur, SpeedAir, SpeedAccelAir * Time.deltaTime);
            }
            else if (Input.GetAxis("Vertical") < 0)
            {
                //Move Backwards!
                SpeedCur = Mathf.Lerp(SpeedCur, -SpeedAir, SpeedAccelAir * Time.deltaTime);
            }
            else if (Input.GetAxis("Vertical") == 0)
            {
                SpeedCur = Mathf.Lerp(SpeedCur, 0, SpeedDecelAir / 2 * Time.deltaTime); //slow down in air just a bit
            }
        }
        MovDir.x = transform.forward.x * SpeedCur * Time.deltaTime;
        MovDir.z = transform.forward.z * SpeedCur * Time.deltaTime;

        // The force is SpeedCur times deltaTime, so SpeedCur 2 at 60 frames per second adds about
        // 0.033 per frame in the default Force mode, on top of the existing velocity.
        rb.AddForce(new Vector3(MovDir.x, 0, MovDir.z));
    }

    void PlayerGrounded()
    {
        RaycastHit hit;

        // Grounded only if the ray down from the feet hits something within 0.1.
        if(Physics.Raycast(feet.transform.position, -Vector3.up, out hit))
        {
            if(hit.distance < 0.1f)
            {
                isGrounded = true;
            }
            else
            {
                isGrounded = false;
            }
        }
        else
        {
            isGrounded = false;
        }
    }

    void PlayerJump()
    {
        if (isGrounded)
        {
            //Jump Again Charge
            if (JumpAgainTimer < JumpAgainTime)
            {
                // Counts ground time up to JumpAgainTime (0.25 s). A hop needs the timer full and
                // resets it to 0.
                JumpAgainTimer = JumpAgainTimer + Time.deltaTime;
            }

            //just landed
            if(CanJumpAgain == false)
            {
                CanJumpAgain = true;
            }


            //Hop Jump Again
            if (Input.GetAxis("Vertical") > 0 && JumpAgainTimer >= JumpAgainTime)
            {
                Debug.Log("HOP!");
                audio.PlayOneShot(hop);
                TriggerHopParticles();
                // Zeroing vertical velocity first makes each hop the same height, whatever the
                // fall speed.
                rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
                rb.AddForce(new Vector3(0, HopPower, 0), ForceMode.Impulse);
                JumpAgainTimer = 0;
            }
        }
        else
        {
            //Gravity
            MovDir.y = MovDir.y + -Gravity * Time.deltaTime;

            //Charge Jump Setup
            
            JumpChargePower = JumpPowerMin;
            JumpCharge = false;
        }

        //press jump
        if (Input.GetButtonDown("Jump") && CanJumpAgain)
        {
            // The jump sets an upward velocity of JumpPowerMax directly rather than adding a
            // force. CanJumpAgain is restored only on a later grounded frame.
            MovDir.y = JumpPowerMax;
            rb.velocity = new Vector3(rb.velocity.x, MovDir.y, rb.velocity.z);
            CanJumpAgain = false; //player can no longer jump unless we reset this variable
        }

        // True only on the first grounded frame after being airborne, so the land clip plays once
        // per landing.
        if (isGrounded && !WasGrounded)
        {
            audio.PlayOneShot(land);
        }

        WasGrounded = isGrounded;
    }

    void TriggerHopParticles()
    {
        // Both named objects must exist in the scene. Find returns null for a missing name, and
        // the GetComponent call would then throw.
        GameObject.Find("Particles_DustStep1").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Particles_DustStep2").GetComponent<ParticleSystem>().Play();
    }
}
