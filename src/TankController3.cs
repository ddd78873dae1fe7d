/*
 * Drives a CharacterController with tank-style turn and move, auto-hops and a jetpack jump. Update
 * first raycasts down from the feet to set isGrounded, then handles hops, gravity, the jetpack and
 * landing effects, writing MovDir.y. FixedUpdate turns the body, writes MovDir.x and MovDir.z from
 * SpeedCur and SpeedMultiplier, then moves the controller by MovDir. So MovDir is shared between
 * the two loops, and its vertical part persists across steps. Camera bounces and light flicker are
 * DOTween tweens.
 */
using UnityEngine;
using DG.Tweening;

public class TankController3 : MonoBehaviour
{
	private CharacterController CC;
	
	public float TurnSpeed = 30;
	public float Gravity = 0.1f;

	private float SmartGroundedTimer;
	private float SmartGroundedTime = 0.1f;
		
	private bool JumpCharge;
	public float JumpPowerMin = 1;
	public float JumpPowerMax = 5;
	private float JumpChargePower;
	/// <summary>
	/// JumpAgainTimer builds up only while grounded. A hop needs it to reach JumpAgainTime.
	/// CanJumpAgain allows one jetpack per stay in the air, because it is set true only while
	/// grounded.
	/// </summary>
	private float JumpAgainTimer;
	private float JumpAgainTime = 0.35f;
	private bool CanJumpAgain;
	
	public float HopPower = 0.5f;
	private bool Hopping;
	private bool JumpButtonDown;

	private float SpeedMultiplier = 1;
	public float SpeedMultiplierMax = 4;
	private float SpeedCur;
	public float SpeedGround = 2;
	public float SpeedAir = 6;
	public float SpeedAccel = 4;
	public float SpeedDecel = 8;
	public float SpeedAccelAir = 8;
	public float SpeedDecelAir = 4;
	private float SpeedGroundOriginal;
	private float SpeedAirOriginal;
	
	/// <summary>
	/// MovDir is a displacement applied each physics step, not a velocity.
	/// </summary>
	private Vector3 MovDir = Vector3.zero;

	public GameObject feet;
	public bool isGrounded;
	private bool WasGrounded;
	
	public GameObject JetpackLight;

	private AudioSource audio;
	public AudioClip sfxHop;
	public AudioClip sfxLand;
	public AudioClip sfxJetpack;

	void Start ()
	{
		CC = GetComponent<CharacterController>();
		audio = GetComponent<AudioSource> ();

		SpeedCur = SpeedGround;
		SpeedGroundOriginal = SpeedGround;
		SpeedAirOriginal = SpeedAir;
	}
	
	void Update ()
	{
		// Grounding must be updated before PlayerJump, which reads isGrounded and WasGrounded.
		PlayerGrounded ();
		PlayerJump ();
	}
	
	void FixedUpdate ()
	{
		PlayerTurn ();
		PlayerMove ();
		// MovDir.y is not scaled by deltaTime here, so HopPower and JumpPowerMax act as distance
		// per physics step.
		CC.Move (MovDir);
	}

	
	void PlayerTurn()
	{
		transform.Rotate (0, Input.GetAxis ("Horizontal") * TurnSpeed * Time.deltaTime, 0);
	}

	
	
	void PlayerMove()
	{
		// The boost grows only in the air with forward held. On the ground with forward held,
		// neither branch runs and the value holds. With a 0.02 s step, each step closes 0.2% of
		// the gap to the max, and the decay closes 20%.
		if (Input.GetAxis ("Vertical") > 0 && SpeedMultiplier < SpeedMultiplierMax ) {
			if(!isGrounded) {
				SpeedMultiplier = Mathf.Lerp (SpeedMultiplier, SpeedMultiplierMax, 0.1f * Time.deltaTime);
			}
		} else {
			SpeedMultiplier = Mathf.Lerp (SpeedMultiplier, 1, 10f * Time.deltaTime);
		}
		
		if (isGrounded) 
		{
			if (Input.GetAxis ("Vertical") == 0 || JumpCharge) {
				SpeedCur = Mathf.Lerp (SpeedCur, 0f, SpeedDecel * Time.deltaTime);
			} else if (Input.GetAxis ("Vertical") > 0) {
				SpeedCur = Mathf.Lerp (SpeedCur, SpeedGround, SpeedAccel * Time.deltaTime);
			} else if (Input.GetAxis ("Vertical") < 0) {
				// Reverse on the ground aims at half of SpeedGround, so -1 for the default 2.
				SpeedCur = Mathf.Lerp (SpeedCur, -(SpeedGround / 2), SpeedAccel * Time.deltaTime);
			}
		} else {
			
			if (Input.GetAxis ("Vertical") > 0) {
				SpeedCur = Mathf.Lerp (SpeedCur, SpeedAir, SpeedAccelAir * Time.deltaTime);
			} else if (Input.GetAxis ("Vertical") < 0) {
				SpeedCur = Mathf.Lerp (SpeedCur, -SpeedAir, SpeedAccelAir * Time.deltaTime);
			} else if (Input.GetAxis ("Vertical") == 0) {
				// Coasting in the air decays at half of SpeedDecelAir, so momentum carries.
				SpeedCur = Mathf.Lerp (SpeedCur, 0f, (SpeedDecelAir / 2) * Time.deltaTime);
			}

		}
		
		
		if (isGrounded) {
			// On the ground the boost is halved. For example, SpeedCur 2 and multiplier 1 give 2 ×
			// 0.5 × 0.02 = 0.02 units per step.
			MovDir.x = transform.forward.x * ((SpeedCur * (SpeedMultiplier / 2)) * Time.deltaTime);
			MovDir.z = transform.forward.z * ((SpeedCur * (SpeedMultiplier / 2)) * Time.deltaTime);
		}

		else {
			MovDir.x = transform.forward.x * (SpeedCur * SpeedMultiplier * Time.deltaTime);
			MovDir.z = transform.forward.z * (SpeedCur * SpeedMultiplier * Time.deltaTime);
		}
	}
	
	void PlayerGrounded ()
	{
		RaycastHit hit;

		// The ray has no length limit. A hit closer than 0.2 counts as ground, and no hit at all
		// means airborne.
		if (Physics.Raycast (feet.transform.position, -Vector3.up, out hit)) {
			if(hit.distance < 0.2f)
			{
				isGrounded = true;
			}
			else
			{
				isGrounded = false;
			}
		} else {
			isGrounded = false;
		}

	}

	void PlayerJump()
	{
		// Gravity builds only while airborne. On the ground, MovDir.y keeps its last value until a
		// hop replaces it.
		if (isGrounded) {
			
			if(JumpAgainTimer < JumpAgainTime)
			{
				JumpAgainTimer += Time.deltaTime;
			}

			if(CanJumpAgain == false)
			{
				CanJumpAgain = true;
			}
			
			// Holding forward on the ground hops again every JumpAgainTime, since the timer
			// restarts at 0.
			if (Input.GetAxis ("Vertical") > 0 && JumpAgainTimer >= JumpAgainTime) 
			{
				Debug.Log ("HOP!");
				audio.PlayOneShot(sfxHop, 1);
				TriggerHopParticles();

				Camera.main.transform.DOComplete ();
				Camera.main.transform.DOLocalJump (Camera.main.transform.localPosition, 1.8f, 1, 0.5f);
				MovDir.y = HopPower;

				JumpAgainTimer = 0;
				
			}
		} 
		
		else {
			MovDir.y -= Gravity * Time.deltaTime;
			JumpChargePower = JumpPowerMin;
			JumpCharge = false;
		}

		// The jetpack works from the ground or in the air, once until grounded again.
		if (Input.GetButtonDown ("Jump") && CanJumpAgain == true) {
			MovDir.y = JumpPowerMax;
			audio.PlayOneShot(sfxJetpack, 1);
			TriggerJetpack();
			
			Camera.main.transform.DOComplete ();
			Camera.main.transform.DOLocalJump (Camera.main.transform.localPosition, 1.8f, 1, 2f);

			CanJumpAgain = false;
		}
		
		// Landing is the frame that turns grounded after being airborne, with vertical velocity
		// below 0.1.
		if (isGrounded && WasGrounded == false) {
			if(CC.velocity.y < 0.1f){

				audio.PlayOneShot(sfxLand, 1);
				
				Camera.main.transform.DOComplete ();
				Camera.main.transform.DOLocalJump (Camera.main.transform.localPosition, 1.5f, 1, 0.5f);
			}
		}
		
		WasGrounded = isGrounded;
	}

	void TriggerHopParticles()
	{
		// Both particle objects are looked up by name on every hop and must exist.
		GameObject.Find ("Particles_DustStep1").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("Particles_DustStep2").GetComponent<ParticleSystem> ().Play ();
	}
	
	void TriggerJetpack()
	{
		Sequence LightSequence = DOTween.Sequence ();

		Light  CurLight = JetpackLight.GetComponent<Light>();

		// The zero-length tween snaps the light dark before the flicker. The sequence runs five
		// 0.1 s steps plus a 0.4 s fade, 0.9 s in all.
		CurLight.DOIntensity (0, 0);
		LightSequence.Append (CurLight.DOIntensity (3, 0.1f));
		LightSequence.Append (CurLight.DOIntensity (2, 0.1f));
		LightSequence.Append (CurLight.DOIntensity (3, 0.1f));
		LightSequence.Append (CurLight.DOIntensity (2, 0.1f));
		LightSequence.Append (CurLight.DOIntensity (1.5f, 0.1f));
		LightSequence.Append (CurLight.DOIntensity (0, 0.4f));
	}


}
