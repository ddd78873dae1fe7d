/*
 * Places the Player-tagged object at the Respawn-tagged point on Awake. On Respawn it fades the
 * screen through the Canvas's ScreenFade, waits FadeOutTime, then moves the player back, zeroes
 * the main camera's rotation and fades back out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Spawning : MonoBehaviour {

    GameObject PlayerSpawnPoint;
    GameObject Player;

    Image Fade;
    GameObject Screen;
    public AudioClip RespawnSound;

    public float FadeInTime = 1;
    public float FadeOutTime = 0.25f;

    void Awake()
    {
        Screen = GameObject.FindGameObjectWithTag("BlackoutPanel");
        PlayerSpawnPoint = GameObject.FindGameObjectWithTag("Respawn");
        Player = GameObject.FindGameObjectWithTag("Player");

        Player.transform.position = PlayerSpawnPoint.transform.position;
        Player.transform.rotation = PlayerSpawnPoint.transform.rotation;
    }

    public void Respawn()
    {
        GameObject.FindGameObjectWithTag("Canvas").GetComponent<ScreenFade>().FadeInCustom(0.25f);

        // Invoke calls MovePlayer by name after FadeOutTime seconds (0.25 by default, the same as
        // the fade length passed above).
        Invoke("MovePlayer", FadeOutTime);
    }

    void MovePlayer()
    {
        // Reads the Respawn object's current transform, so a checkpoint that moved it changes
        // where the player returns.
        Player.transform.position = PlayerSpawnPoint.transform.position;
        Player.transform.rotation = PlayerSpawnPoint.transform.rotation;
        Transform PlayerHead = GameObject.FindWithTag("MainCamera").transform;
        PlayerHead.eulerAngles = Vector3.zero;

        GameObject.FindGameObjectWithTag("Canvas").GetComponent<ScreenFade>().FadeOutCustom(0.25f);
    }
}
