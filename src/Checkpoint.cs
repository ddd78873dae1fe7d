/*
 * Moves the scene's one Respawn-tagged object onto this checkpoint's own marker the first time the
 * player enters the trigger, so later respawns start from here.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{

    GameObject RespawnPoint;
    public GameObject MyRespawnPoint;
    bool Used;

    void Awake()
    {
        RespawnPoint = GameObject.FindGameObjectWithTag("Respawn");
        Used = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player") && Used == false)
        {
            RespawnPoint.transform.position = MyRespawnPoint.transform.position;
            RespawnPoint.transform.rotation = MyRespawnPoint.transform.rotation;
            Used = true;
        }
    }
}
