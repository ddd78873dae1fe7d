/*
 * CharacterController tank mover that rebuilds one displacement each Update. The horizontal axis
 * turns it, and the vertical axis gives forward or half-speed reverse steps. The vertical part
 * pins the controller down, hops or jumps on the ground, and adds up gravity in the air, and
 * everything goes into one Move call.
 */
using UnityEngine;

public class TankController : MonoBehaviour {

    const float HopPrepTime = 0.25f;

    CharacterController CC;
    bool IsHopping;

	// Use this for initialization
	void Start () {
        CC = GetComponent<CharacterController>();
	}

    public float Speed = 1;
    public float TurnSpeed = 1;
    public float HopPower = 1;
    public float JumpPower = 5;
    public float Gravity = 0.1f;

    Vector3 MovDir = new Vector3();

	// Update is called once per frame
	void Update () {
        PlayerTurn();
        PlayerMove();
        PlayerHopWalk();
        PlayerJump();


        ApplyGravity();

        CC.Move(MovDir);
        Debug.Log(CC.isGrounded);
    }

    void PlayerTurn()
    {
        transform.Rotate(0, Input.GetAxis("Horizontal") * TurnSpeed * Time.deltaTime, 0);
    }

    void PlayerMove()
    {
        if(Input.GetAxis("Vertical") > 0)
        {
            MovDir.x = transform.forward.x * (Speed * Time.deltaTime);
            MovDir.z = transform.forward.z * (Speed * Time.deltaTime);
        }
        else if(Input.GetAxis("Vertical") == 0)
        {
            MovDir.x = 0;
            MovDir.z = 0;
        }
        else if (Input.GetAxis("Vertical") < 0)
        {
            // Reverse moves at half of Speed, for example 0.5 units per second backwards with the
            // default Speed of 1.
            MovDir.x = transform.forward.x * (-(Speed / 2) * Time.deltaTime);
            MovDir.z = transform.forward.z * (-(Speed / 2) * Time.deltaTime);
        }

    }

    void PlayerHopWalk()
    {
        // Uses isGrounded from the previous frame's Move, since Move runs at the end of Update.
        if (CC.isGrounded)
        {
            // Pins the controller down by stepOffset a frame while grounded; the jump or hop
            // assignments below override it on the same frame.
            MovDir.y = -CC.stepOffset;

            if(Input.GetAxis("Vertical") > 0)
            {
                IsHopping = true;
            }
            else if(Input.GetAxis("Vertical") <= 0)
            {
                IsHopping = false;
            }

            if (Input.GetButtonDown("Jump"))
            {
                MovDir.y = JumpPower * Time.deltaTime;
            }

            // Checked after the jump, so holding forward replaces a jump with a hop on the same
            // frame.
            if (IsHopping)
            {
                MovDir.y = HopPower * Time.deltaTime;
            }
        }
        else
        {
            //Gravity
            MovDir.y = MovDir.y + -Gravity * Time.deltaTime;

        }
    }

    void PlayerJump()
    {

    }

    void ApplyGravity()
    {
        if (CC.isGrounded)
        {

        }
        else
        {

        }
    }
}
