using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class TankController2 : MonoBehaviour {

    CharacterController CC;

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

    //General Jump
    bool Hopping;
    bool JumpButtonDown;

    // Movement
    //Ground vs Air
    public float SpeedGround = 2;
    public float SpeedAir = 6;

    //Acceleration vs Deceleration on Ground vs Air
    float SpeedCur;
    public float SpeedAccel = 4;
    public float SpeedDecel = 8;

    //Movement Direction
    Vector3 MovDir;

    // Use this for initialization
    void Start () {
        CC = GetComponent<CharacterController>();
        SpeedCur = SpeedGround;
    }
	

	// Update is called once per frame
	void Update ()
    {
        PlayerTurn();
        PlayerMove();
        PlayerJump();
	}

    void FixedUpdate()
    {
        // MovDir is built in Update as a distance for one fixed step, and the same value is applied
        // on every fixed step until the next Update.
        CC.Move(MovDir);
    }

    void PlayerTurn()
    {
        transform.Rotate(0, Input.GetAxis("Horizontal") * TurnSpeed * Time.deltaTime, 0);
    }

    void PlayerMove()
    {
        //Moving
        if (CC.isGrounded)
        {
            // Charging a jump on the ground brakes the body to a stop.
            if (Input.GetAxis("Vertical") == 0 || JumpCharge == true)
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
            if (Input.GetAxis("Vertical") > 0)
            {
                //Move Forwards!
                SpeedCur = Mathf.Lerp(SpeedCur, SpeedAir, SpeedAccel * Time.deltaTime);
            }
            else if (Input.GetAxis("Vertical") < 0)
            {
                //Move Backwards!
                SpeedCur = Mathf.Lerp(SpeedCur, -SpeedAir, SpeedAccel * Time.deltaTime);
            }
            else if (Input.GetAxis("Vertical") == 0)
            {
                 // With no input in the air, speed decays at half SpeedDecel, a rate of 4 with the
                 // default 8.
                 SpeedCur = Mathf.Lerp(SpeedCur, 0, SpeedDecel/2 * Time.deltaTime); //slow down in air just a bit
            }
        }

        MovDir.x = transform.forward.x * SpeedCur * Time.fixedDeltaTime;
        MovDir.z = transform.forward.z * SpeedCur * Time.fixedDeltaTime;
        
    }

    void PlayerJump()
    {
        //pressing key
        if (Input.GetButtonDown("Jump"))
        {
            JumpButtonDown = true;
        }
        //letting go key
        else if (Input.GetButtonUp("Jump"))
        {
            JumpButtonDown = false;
        }
        
        if (CC.isGrounded)
        {
            //We're Grounded
            MovDir.y = -CC.stepOffset;

            //Jump Again Charge
            if (JumpAgainTimer < JumpAgainTime)
            {
                JumpAgainTimer = JumpAgainTimer + Time.deltaTime;
            }

            //Hop Jump Again
            if (JumpButtonDown && Hopping == true && JumpAgainTimer >= JumpAgainTime)
            {
                MovDir.y = JumpPowerMin * 0.02f;
                JumpAgainTimer = 0;
            }

            //Charged Jumping
            if (Input.GetButtonDown("Jump"))
            {
                // A press on the ground starts charging only when it is not part of a held hop.
                if(Hopping == false)
                {
                    JumpCharge = true;
                }
            }
            else if (Input.GetButtonUp("Jump") && JumpAgainTimer >= JumpAgainTime)
            {
                // Released after the timer fills, the charge is used. Held for 2 seconds from 1 it
                // reaches 3, giving 0.06 per Move.
                MovDir.y = JumpChargePower * 0.02f;
                JumpAgainTimer = 0;
                Hopping = false;
                JumpCharge = false;
            }
            else if (Input.GetButtonUp("Jump"))
            {
                // Released before the timer fills, the charge is dropped.
                JumpCharge = false;
            }

            if(JumpCharge == true)
            {
                // Charge grows by 1 per second; from 1 to the default 5 takes 4 seconds. An
                // overshoot is clamped on the next frame.
                if (JumpChargePower < JumpPowerMax)
                {
                    JumpChargePower = JumpChargePower + Time.deltaTime;
                }
                else if (JumpChargePower > JumpPowerMax)
                {
                    JumpChargePower = JumpPowerMax;
                }
                else if (JumpChargePower < JumpPowerMin)
                {
                    JumpChargePower = JumpPowerMin;
                }
            }



        }
        else
        {
            //we're in the air

            //Start Charged~~
            if (Input.GetButtonDown("Jump"))
            {
                // Pressing in the air arms a hop for landing, and releasing it disarms the hop.
                Hopping = true;
            }
            else if (Input.GetButtonUp("Jump"))
            {
                Hopping = false;
            }

            //Gravity
            MovDir.y = MovDir.y + -Gravity * Time.deltaTime;

            //Charge Jump Setup
            JumpChargePower = JumpPowerMin;
            JumpCharge = false;
        }
    }
}
