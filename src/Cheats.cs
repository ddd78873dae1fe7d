/*
 * Teleports the object tagged Player while either Shift key is held: pressing 1 through 5 moves it
 * to the position of the matching PositionN object, checked once per frame in Update.
 */
using UnityEngine;

public class Cheats : MonoBehaviour
{
    public GameObject Position1;
    public GameObject Position2;
    public GameObject Position3;
    public GameObject Position4;
    public GameObject Position5;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		// GetKey stays true for the whole hold, while GetKeyDown fires only on the frame a digit
		// goes down, so each digit press teleports once.
		if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            // With the else-if chain, only the lowest digit pressed in a frame takes effect.
            if(Input.GetKeyDown(KeyCode.Alpha1))
            {
                GameObject.FindGameObjectWithTag("Player").transform.position = Position1.transform.position;
            }
            else if(Input.GetKeyDown(KeyCode.Alpha2))
            {
                GameObject.FindGameObjectWithTag("Player").transform.position = Position2.transform.position;
            }
            else if(Input.GetKeyDown(KeyCode.Alpha3))
            {
                GameObject.FindGameObjectWithTag("Player").transform.position = Position3.transform.position;
            }
            else if(Input.GetKeyDown(KeyCode.Alpha4))
            {
                GameObject.FindGameObjectWithTag("Player").transform.position = Position4.transform.position;
            }
            else if(Input.GetKeyDown(KeyCode.Alpha5))
            {
                GameObject.FindGameObjectWithTag("Player").transform.position = Position5.transform.position;
            }
        }
	}
}
