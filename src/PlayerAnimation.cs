/*
 * Drives the player's limb poses from its movement state. Each frame it reads the Player-tagged
 * object's grounded flag and vertical velocity, then uses DOTween to turn the arm and leg local
 * rotations toward jumping targets, falling targets or cached resting angles. Three trigger flags
 * make sure each pose starts only once per change of state.
 */
using UnityEngine;
using ProBuilder2.Common;
using DG.Tweening;

public class PlayerAnimation : MonoBehaviour {
	public GameObject lArm;
	public GameObject rArm;

	/// <summary>
	/// Captured in Start, so whatever pose the limbs have in the scene at startup becomes the pose
	/// LandAnimation returns to.
	/// </summary>
	Vector3 lArmRestingPosition;
	Vector3 rArmRestingPosition;

	public GameObject lArmFallingPosition;
	public GameObject rArmFallingPosition;

	public GameObject lArmJumpingPosition;
	public GameObject rArmJumpingPosition;

	public GameObject lLeg;
	public GameObject rLeg;

	Vector3 lLegRestingPosition;
	Vector3 rLegRestingPosition;

	public GameObject lLegJumpingPosition;
	public GameObject rLegJumpingPosition;

	/// <summary>
	/// Each flag is set when its animation starts and is cleared on entering another state.
	/// </summary>
	bool jumpTrigger = false;
	bool fallTrigger = false;
	bool landTrigger = false;
	
	// Use this for initialization
	void Start () {
		lArmRestingPosition = lArm.transform.localRotation.eulerAngles;
		rArmRestingPosition = rArm.transform.localRotation.eulerAngles;

		lLegRestingPosition = lLeg.transform.localRotation.eulerAngles;
		rLegRestingPosition = rLeg.transform.localRotation.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		// Grounding comes from TankController3, while vertical velocity comes from the same
		// object's CharacterController.
		if (GameObject.FindGameObjectWithTag("Player").GetComponent<TankController3>().isGrounded) {
			jumpTrigger = false;
			fallTrigger = false;
			if (!landTrigger) {
				LandAnimation();
				landTrigger = true;
			}
		} else {
			// When airborne with a velocity.y between -1 and 1, such as 0.4 near the top of a
			// jump, neither branch matches, so the current pose and flags are kept.
			if (GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController>().velocity.y < -1f) {
				jumpTrigger = false;
				landTrigger = false;
				if (!fallTrigger) {
					FallAnimation();
					fallTrigger = true;
				}
			} else if (GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController>().velocity.y > 1f) {
				if (!jumpTrigger) {
					JumpAnimation();
					jumpTrigger = true;
				}
				landTrigger = false;
				fallTrigger = false;
			}
		}
	}

	void JumpAnimation() {
		// DOComplete snaps any running tweens on these transforms to their end, so the new
		// one-second rotation starts from a settled pose.
		lArm.transform.DOComplete();
		rArm.transform.DOComplete();

		lLeg.transform.DOComplete();
		rLeg.transform.DOComplete();
		
		lArm.transform.DOLocalRotate(lArmJumpingPosition.transform.localRotation.eulerAngles, 1);
		rArm.transform.DOLocalRotate(rArmJumpingPosition.transform.localRotation.eulerAngles, 1);
		
		lLeg.transform.DOLocalRotate(lLegJumpingPosition.transform.localRotation.eulerAngles, 1);
		rLeg.transform.DOLocalRotate(rLegJumpingPosition.transform.localRotation.eulerAngles, 1);
	}
	
	void FallAnimation() {
		lArm.transform.DOComplete();
		rArm.transform.DOComplete();

		lLeg.transform.DOComplete();
		rLeg.transform.DOComplete();
		
		lArm.transform.DOLocalRotate(lArmFallingPosition.transform.localRotation.eulerAngles, 1);
		rArm.transform.DOLocalRotate(rArmFallingPosition.transform.localRotation.eulerAngles, 1);
		
		// The legs reuse the jumping targets while falling, and only the arms have separate
		// falling targets.
		lLeg.transform.DOLocalRotate(lLegJumpingPosition.transform.localRotation.eulerAngles, 1);
		rLeg.transform.DOLocalRotate(rLegJumpingPosition.transform.localRotation.eulerAngles, 1);
	}
	
	void LandAnimation() {
		lArm.transform.DOLocalRotate(lArmRestingPosition, 1);
		rArm.transform.DOLocalRotate(rArmRestingPosition, 1);
		
		lLeg.transform.DOLocalRotate(lLegRestingPosition, 1);
		rLeg.transform.DOLocalRotate(rLegRestingPosition, 1);
	}
}
