/*
 * Runs the closing cutscene when the Player-tagged collider enters this trigger. One DOTween
 * sequence drives the timeline through callbacks. It swaps the walking player for PlayerInShip,
 * stalls and starts the engine with shake and particles, flies the Ship to ShuttleEndPoint and
 * swaps the ambient audio. EndingText then runs a second sequence that ends by loading the Title
 * scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class EndingCutscene : MonoBehaviour
{
    public GameObject Ship;
    public GameObject PlayerInShip;
    public GameObject ShipParticles;
    public GameObject BodyToShake;
    public AudioClip JetLoop;
    public AudioClip JetStart;
    public AudioClip JetStall;
    public AudioClip JetBurstTakeOff;

    public GameObject ShuttleEndPoint;

    // Use this for initialization
    void Start ()
    {
        ShipParticles.GetComponent<ParticleSystem>().Stop();
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        // There is no guard flag here, so each entry by the player starts another full cutscene
        // sequence.
        if(other.CompareTag("Player"))
        {
            EndingCutsceneBegin();
        }
    }

    void EndingCutsceneBegin()
    {
        ScreenFade fader = GameObject.FindGameObjectWithTag("Canvas").GetComponent<ScreenFade>();
        // Timeline: FadeIn runs at 0 s, then the player is moved and FadeOut runs at 2 s. The
        // stall sound plays at 3 s, the engine comes on at 6 s and takeoff is at 10 s. FadeIn runs
        // again at 16 s, the music reaches 0.75 by 17.5 s and the end text starts at 20.5 s.
        Sequence CutsceneSequence = DOTween.Sequence();
        CutsceneSequence.PrependCallback(fader.FadeIn);
        CutsceneSequence.AppendInterval(2);
        CutsceneSequence.AppendCallback(MovePlayerToShip);
        CutsceneSequence.AppendCallback(fader.FadeOut);
        CutsceneSequence.AppendInterval(1);
        CutsceneSequence.AppendCallback(ShipBeginStarting);
        CutsceneSequence.AppendInterval(3);
        CutsceneSequence.AppendCallback(TurnShipOn);
        CutsceneSequence.AppendInterval(4);
        CutsceneSequence.AppendCallback(JetTakeOff);
        CutsceneSequence.AppendInterval(6);
        CutsceneSequence.AppendCallback(fader.FadeIn);
        // These Find calls run when the sequence is built, not when playback reaches them, so
        // ShuttleAmbient, Ambient and MusicPlayer must already exist at trigger time.
        CutsceneSequence.Append(GameObject.Find("ShuttleAmbient").GetComponent<AudioSource>().DOFade(0,0.5f));
        CutsceneSequence.AppendCallback(GameObject.Find("Ambient").GetComponent<AudioSource>().Play);
        CutsceneSequence.Append(GameObject.FindGameObjectWithTag("MusicPlayer").GetComponent<AudioSource>().DOFade(0.75f, 1.0f));
        CutsceneSequence.AppendInterval(3);
        CutsceneSequence.AppendCallback(EndingText);
    }

    void MovePlayerToShip()
    {
        // Once this object is disabled, tag lookups for Player no longer return it.
        GameObject.FindGameObjectWithTag("Player").SetActive(false);
        PlayerInShip.SetActive(true);
        GameObject.FindGameObjectWithTag("MusicPlayer").GetComponent<AudioSource>().DOFade(0.15f, 1.0f);
    }

    void ShipBeginStarting()
    {
        GameObject.FindGameObjectWithTag("SceneEvents").GetComponent<AudioSource>().PlayOneShot(JetStall);
    }

    void TurnShipOn()
    {
        BodyToShake.AddComponent<Shake>();
        ShipParticles.GetComponent<ParticleSystem>().Play();
        GameObject.Find("Ambient").GetComponent<AudioSource>().Stop();
        GameObject.Find("ShuttleAmbient").GetComponent<AudioSource>().clip = JetLoop;
        GameObject.Find("ShuttleAmbient").GetComponent<AudioSource>().Play();
        GameObject.FindGameObjectWithTag("SceneEvents").GetComponent<AudioSource>().PlayOneShot(JetStart);
    }

    void JetTakeOff()
    {
        // The 11.5 s move outlasts the 6 s wait before the next FadeIn, so the ship is still
        // moving when that callback runs.
        Ship.transform.DOMove(ShuttleEndPoint.transform.position, 11.5f);
        Ship.transform.DORotate(ShuttleEndPoint.transform.rotation.eulerAngles, 11.5f);
        GameObject.FindGameObjectWithTag("SceneEvents").GetComponent<AudioSource>().PlayOneShot(JetBurstTakeOff,1.0f);
    }

    void EndingText()
    {

        Text DiscoveryText = GameObject.FindGameObjectWithTag("DiscoveryText").GetComponent<Text>();
        Text DetailText = GameObject.FindGameObjectWithTag("DetailText").GetComponent<Text>();
        GameObject.FindGameObjectWithTag("DiscoveryText").GetComponent<Text>().text = "Operation Completed";
        GameObject.FindGameObjectWithTag("DetailText").GetComponent<Text>().text = "All pilots identified. No survivors.";

        // Each text fades in over 1 s, at 0 s and at 3 s, and holds until 10 s. Both have faded
        // out by 13 s, and the Title scene loads at 17 s, which is about 37.5 s after the trigger.
        Sequence EndingTextSequence = DOTween.Sequence();
        EndingTextSequence.Append(DiscoveryText.DOFade(1, 1.0f));
        EndingTextSequence.AppendInterval(2);
        EndingTextSequence.Append(DetailText.DOFade(1, 1.0f));
        EndingTextSequence.AppendInterval(6);
        EndingTextSequence.Append(DiscoveryText.DOFade(0, 1.0f));
        EndingTextSequence.AppendInterval(1);
        EndingTextSequence.Append(DetailText.DOFade(0, 1.0f));
        EndingTextSequence.AppendInterval(4);
        EndingTextSequence.AppendCallback(GoToTitle);
    }

    void GoToTitle()
    {
        Application.LoadLevel("Title");
    }
}
