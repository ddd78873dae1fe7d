/*
 * Moves a CharacterController relative to the camera. The input axes are combined with the
 * camera's right and forward vectors, and the controller moves by that direction times Speed with
 * a constant 0.1 downward push. The body turns toward the camera's yaw. All of this runs in
 * Update, and jump input is latched and cleared but adds no vertical motion.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerController2 : MonoBehaviour
{
    CharacterController comCharacterController;

    // Movement Stats
    bool Jump;
    Vector3 MovementDir = Vector3.zero;
    float TurnSpeed = 100;
    public float Speed;
    public float Gravity;

    // Player Body
    public GameObject PlayerBody;
    public GameObject PlayerCamera;

    // Use this for initialization
    void Start()
    {
        comCharacterController = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        JumpCheck();
        GetInputDir();
        BodyMove();
        BodyRotate();
    }

    void FixedUpdate()
    {
        ApplyMovement();
    }

    void ApplyMovement()
    {
    }

    #region Move Character
    /// <summary>
    /// Only the x and z parts of the camera vectors are used, so camera pitch does not tilt
    /// movement. The result is not normalised, so diagonal input can give a length above 1.
    /// </summary>
    void GetInputDir()
    {
        // Gets our input direction, Comparing the camera's rotation to our own
        MovementDir = new Vector3(PlayerCamera.transform.right.x * Input.GetAxis("Horizontal") + PlayerCamera.transform.forward.x * Input.GetAxis("Vertical"), 0, PlayerCamera.transform.right.z * Input.GetAxis("Horizontal") + PlayerCamera.transform.forward.z * Input.GetAxis("Vertical"));
    }

    void BodyMove()
    {
        // The 0.1 downward term is not scaled by deltaTime, so it is a fixed distance per frame.
        comCharacterController.Move(MovementDir * Speed * Time.deltaTime - Vector3.up*0.1f);
        Debug.Log(MovementDir * Speed * Time.deltaTime - Vector3.up * 0.1f);
    }
    #endregion

    #region Rotate Character
    void BodyRotate()
    {
        
        float RotX = PlayerBody.transform.localRotation.eulerAngles.x;
        float RotY = PlayerBody.transform.localRotation.eulerAngles.y;
        float RotZ = PlayerBody.transform.localRotation.eulerAngles.z;

        float CameraRotY = PlayerCamera.transform.localRotation.eulerAngles.y;

        // Turns at most TurnSpeed (100) degrees per second toward the camera's yaw.
        float NewRotY = Mathf.MoveTowardsAngle(RotY, CameraRotY, TurnSpeed * Time.deltaTime);

        Vector3 newRot = new Vector3(RotX, NewRotY, RotZ);

        PlayerBody.transform.localRotation = Quaternion.Euler(newRot);
    }
    #endregion

    #region Jump

    void JumpCheck()
    {
        if (!Jump)
        {
            Jump = CrossPlatformInputManager.GetButtonDown("Jump");
        }
        else if (Jump)
        {
            if (comCharacterController.isGrounded)
            {
                //Jump
            }
            Jump = false;
        }

    }
    #endregion
}
