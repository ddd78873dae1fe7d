/*
 * Acts as a trigger volume. In KillOnTouch mode it respawns the player through the Spawning
 * component on the Player-tagged object, and it destroys any other entering collider that has a
 * Rigidbody.
 */
using UnityEngine;

public class KillFloor : MonoBehaviour {

    public Type type;
    public enum Type
    {
        KillOnTouch,
        KillWhenLand
    } 

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            if(type == Type.KillOnTouch)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<Spawning>().Respawn();
            }
            else if (type == Type.KillWhenLand)
            {
                //Do Nothing
            }
        }

        // This check is separate from the player branch, so loose physics objects are removed in
        // both modes.
        if(!other.CompareTag("Player") && other.GetComponent<Rigidbody>())
        {
            Destroy(other.gameObject);
        }
    }
}
