/*
 * Keeps this object's Light on while a camera sees its renderer or the player is within four times
 * the light's range, and turns it off once both are false. Update tracks range and the visibility
 * callbacks track sight, and each side checks the other's flag before turning the light off.
 */
using UnityEngine;

public class TurnOnWhenVisible : MonoBehaviour {
    bool playerInRange;
    bool visible;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            // With a light range of 10, the player counts as in range when closer than 40 units.
            if (Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, transform.position) < GetComponent<Light>().range * 4f)
            {
                playerInRange = true;
            }
            else
            {
                if(visible == false)
                {
                    GetComponent<Light>().enabled = false;
                }
                playerInRange = false;
            }
        }
	}
    void OnBecameInvisible()
    {
        visible = false;
        if(playerInRange == false)
        {
        GetComponent<Light>().enabled = false;
            Debug.Log("Light Turned Off");
        }
    }

    void OnBecameVisible()
    {
        GetComponent<Light>().enabled = true;
        visible = true;
        Debug.Log("Light Turned On");
    }
}
