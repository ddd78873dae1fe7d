/*
 * Runs the opening cutscene from Start. The Player is hidden while the Shuttle flies from
 * ShuttleStartPoint to ShuttleEndPoint over 11.5 s. A separate timer sequence calls FadeIn, swaps
 * the ambient audio and plays the crash sound at 9.5 s, then hands control to the player at 14.5
 * s.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class IntroCutscene : MonoBehaviour
{
    public GameObject ShuttleStartPoint;
    public GameObject ShuttleEndPoint;
    public GameObject Player;
    public GameObject Shuttle;
    public AudioClip normalAmbient;
    public AudioClip shipAmbient;
    public AudioClip shipCrash;

    // Use this for initialization
    void Start ()
    {
        Player.SetActive(false);
        Shuttle.SetActive(true);
        GameObject.FindGameObjectWithTag("MusicPlayer").GetComponent<AudioSource>().Stop();
        GameObject.FindGameObjectWithTag("MusicPlayer").GetComponent<AudioSource>().loop = false;

        Sequence ShuttleSequence = DOTween.Sequence();
        Shuttle.transform.position = ShuttleStartPoint.transform.position;
        // The third argument turns on snapping, so the shuttle moves in whole-unit steps.
        ShuttleSequence.Append(Shuttle.transform.DOMove(ShuttleEndPoint.transform.position, 11.5f, true));

        // This sequence runs on its own clock instead of waiting for the move to finish, so the
        // sound switch happens at 9.5 s and BeginGame at 14.5 s.
        Sequence FailsafeSequence = DOTween.Sequence();
        FailsafeSequence.AppendInterval(9.5f);
        FailsafeSequence.AppendCallback(GameObject.FindGameObjectWithTag("Canvas").GetComponent<ScreenFade>().FadeIn);
        FailsafeSequence.AppendCallback(SwitchSounds);
        FailsafeSequence.AppendInterval(5);
        FailsafeSequence.AppendCallback(BeginGame);
    }

    // Update is called once per frame
    void Update ()
    {

    }

    void BeginGame()
    {
        Player.SetActive(true);
        Shuttle.SetActive(false);
        GameObject.FindGameObjectWithTag("Canvas").GetComponent<ScreenFade>().FadeOutCustom(3);
    }

    void SwitchSounds()
    {
        GameObject.Find("ShuttleAmbient").GetComponent<AudioSource>().Stop();
        GameObject.Find("Ambient").GetComponent<AudioSource>().clip = normalAmbient;
        GameObject.Find("Ambient").GetComponent<AudioSource>().Play();
        GameObject.FindGameObjectWithTag("SceneEvents").GetComponent<AudioSource>().PlayOneShot(shipCrash);
    }

    /// <summary>
    /// Waits 5 s, then fades DiscoveryText out over 0.5 s; the body argument does not change what
    /// happens.
    /// </summary>
    public void DiscoverBody(int body)
    {
        Text DiscoveryText = GameObject.FindGameObjectWithTag("DiscoveryText").GetComponent<Text>();
        Text DetailText = GameObject.FindGameObjectWithTag("DetailText").GetComponent<Text>();
        Sequence DiscoverySequence = DOTween.Sequence();
        DiscoverySequence.PrependInterval(5);
        DiscoverySequence.Append(DiscoveryText.DOFade(0, 0.5f));
    }

}
