using UnityEngine;

public class Shake : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	void FixedUpdate ()
	{
		// Replaces the local position on each physics step with a random offset up to 0.05 from
		// the parent origin.
		transform.localPosition = Random.insideUnitSphere * 0.05f;
	}
}
