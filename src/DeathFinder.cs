/*
 * Plays one story message the first time the Player-tagged collider enters this trigger. Encounter
 * selects which of five PlayEncounter methods runs. Each one writes into the shared UI Text
 * objects tagged DiscoveryText and DetailText, then builds a DOTween sequence that fades them in,
 * plays clips through the MusicPlayer-tagged AudioSource and fades them out. HasBeenTriggered
 * makes each instance fire only once.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DeathFinder : MonoBehaviour
{
    /// <summary>
    /// Selects the message: 0 is the objective, 1 to 3 are the numbered pilots and 4 is the beacon;
    /// any other value makes the trigger do nothing.
    /// </summary>
    public int Encounter;
    public AudioClip IntroSoundCue;
    public AudioClip SoundCue;

    /// <summary>
    /// This is set after the first matching entry, so later entries are ignored; nothing here
    /// resets it, so each instance plays once per scene load.
    /// </summary>
    private bool HasBeenTriggered;

    // Use this for initialization
    void Start()
    {
        // A zero-length fade makes both texts transparent at startup, so they stay hidden until an
        // encounter sequence fades them in.
        GameObject.FindGameObjectWithTag("DiscoveryText").GetComponent<Text>().DOFade(0, 0);
        GameObject.FindGameObjectWithTag("DetailText").GetComponent<Text>().DOFade(0, 0);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        Text DiscoveryText = GameObject.FindGameObjectWithTag("DiscoveryText").GetComponent<Text>();
        Text DetailText = GameObject.FindGameObjectWithTag("DetailText").GetComponent<Text>();
        Sequence DiscoverySequence = DOTween.Sequence();

        // Only a collider tagged Player counts, and Encounter is checked before the flag, so an
        // out-of-range Encounter never sets HasBeenTriggered.
        if (other.CompareTag("Player"))
        {
            if (Encounter == 3)
            {
                if (!HasBeenTriggered)
                {
                    PlayEncounter3();
                    HasBeenTriggered = true;
                }
            }
            else if (Encounter == 2)
            {
                if(!HasBeenTriggered)
                {
                    PlayEncounter2();
                    HasBeenTriggered = true;
                }
            }
            else if (Encounter == 1)
            {
                if(!HasBeenTriggered)
                {
                    PlayEncounter1();
                    HasBeenTriggered = true;
                }
            }
            else if (Encounter == 0)
            {
                if (!HasBeenTriggered)
                {
                    PlayEncounter0();
                    HasBeenTriggered = true;
                }
            }
            else if (Encounter == 4)
            {
                if (!HasBeenTriggered)
                {
                    PlayEncounter4();
                    HasBeenTriggered = true;
                }
            }
        }
    }



    /// <summary>
    /// Sets the shared music source to half volume and priority 128 before PlayOneShot; the volume
    /// change also applies to whatever that source is already playing, and the one-shot plays at
    /// that level.
    /// </summary>
    void PlaySoundCue()
    {
        GameObject.FindGameObjectWithTag("MusicPlayer").GetComponent<AudioSource>().volume = 0.5f;
        GameObject.FindGameObjectWithTag("MusicPlayer").GetComponent<AudioSource>().priority = 128;
        GameObject.FindGameObjectWithTag("MusicPlayer").GetComponent<AudioSource>().PlayOneShot(SoundCue);
    }

    void PlayIntroSoundCue()
    {
        GameObject.FindGameObjectWithTag("MusicPlayer").GetComponent<AudioSource>().volume = 0.5f;
        GameObject.FindGameObjectWithTag("MusicPlayer").GetComponent<AudioSource>().priority = 128;
        GameObject.FindGameObjectWithTag("MusicPlayer").GetComponent<AudioSource>().PlayOneShot(IntroSoundCue);
    }

    void PlayEncounter3()
    {
        Text DiscoveryText = GameObject.FindGameObjectWithTag("DiscoveryText").GetComponent<Text>();
        Text DetailText = GameObject.FindGameObjectWithTag("DetailText").GetComponent<Text>();
        // The text is replaced before the sequence starts, so it changes at once, even while an
        // earlier message is still fading.
        DiscoveryText.GetComponent<Text>().text = "3rd Pilot Discovered";
        DetailText.GetComponent<Text>().text = "Found Dead\nCause of Death: Dehydration; Accellerated by Exhaustion";

        // Timeline from the trigger: the intro cue plays at 0 s and the title fades in by 0.5 s.
        // The details fade in from 2.5 to 2.75 s, when the second cue plays. Both hold until 8.75
        // s, then the title is gone by 9.25 s and the details by 10.75 s. Encounters 1 and 2 use
        // the same timing.
        Sequence Sequence3 = DOTween.Sequence();
        Sequence3.AppendCallback(PlayIntroSoundCue);
        Sequence3.Append(DiscoveryText.DOFade(1, 0.5f));
        Sequence3.AppendInterval(2);
        Sequence3.Append(DetailText.DOFade(1, 0.25f));
        Sequence3.AppendCallback(PlaySoundCue);
        Sequence3.AppendInterval(6);
        Sequence3.Append(DiscoveryText.DOFade(0, 0.5f));
        Sequence3.AppendInterval(1);
        Sequence3.Append(DetailText.DOFade(0, 0.5f));
    }

    void PlayEncounter2()
    {
        Text DiscoveryText = GameObject.FindGameObjectWithTag("DiscoveryText").GetComponent<Text>();
        Text DetailText = GameObject.FindGameObjectWithTag("DetailText").GetComponent<Text>();
        GameObject.FindGameObjectWithTag("DiscoveryText").GetComponent<Text>().text = "2nd Pilot Discovered";
        GameObject.FindGameObjectWithTag("DetailText").GetComponent<Text>().text = "Found Dead\nCause of Death: Suffocation; Caused by Tear In Suit";

        Sequence Sequence2 = DOTween.Sequence();
        Sequence2.AppendCallback(PlayIntroSoundCue);
        Sequence2.Append(DiscoveryText.DOFade(1, 0.5f));
        Sequence2.AppendInterval(2);
        Sequence2.Append(DetailText.DOFade(1, 0.25f));
        Sequence2.AppendCallback(PlaySoundCue);
        Sequence2.AppendInterval(6);
        Sequence2.Append(DiscoveryText.DOFade(0, 0.5f));
        Sequence2.AppendInterval(1);
        Sequence2.Append(DetailText.DOFade(0, 0.5f));
    }

    void PlayEncounter1()
    {
        Text DiscoveryText = GameObject.FindGameObjectWithTag("DiscoveryText").GetComponent<Text>();
        Text DetailText = GameObject.FindGameObjectWithTag("DetailText").GetComponent<Text>();
        GameObject.FindGameObjectWithTag("DiscoveryText").GetComponent<Text>().text = "1st Pilot Discovered";
        GameObject.FindGameObjectWithTag("DetailText").GetComponent<Text>().text = "Found Dead\nCause of Death: Hypothermia; Preceeded by Low Suit Battery";

        Sequence Sequence1 = DOTween.Sequence();
        Sequence1.AppendCallback(PlayIntroSoundCue);
        Sequence1.Append(DiscoveryText.DOFade(1, 0.5f));
        Sequence1.AppendInterval(2);
        Sequence1.Append(DetailText.DOFade(1, 0.25f));
        Sequence1.AppendCallback(PlaySoundCue);
        Sequence1.AppendInterval(6);
        Sequence1.Append(DiscoveryText.DOFade(0, 0.5f));
        Sequence1.AppendInterval(1);
        Sequence1.Append(DetailText.DOFade(0, 0.5f));
    }

    void PlayEncounter0()
    {
        Text DetailText = GameObject.FindGameObjectWithTag("DetailText").GetComponent<Text>();
        GameObject.FindGameObjectWithTag("DetailText").GetComponent<Text>().text = "Objective: Confirm the whereabouts of the three missing pilots.";

        // Only DetailText is faded here: the intro cue plays, the text fades in over 0.25 s, holds
        // for 12 s and is gone by 12.75 s; DiscoveryText is not touched.
        Sequence Sequence0 = DOTween.Sequence();
        Sequence0.AppendCallback(PlayIntroSoundCue);
        Sequence0.Append(DetailText.DOFade(1, 0.25f));
        Sequence0.AppendInterval(12);
        Sequence0.Append(DetailText.DOFade(0, 0.5f));
    }

    void PlayEncounter4()
    {
        Text DetailText = GameObject.FindGameObjectWithTag("DetailText").GetComponent<Text>();
        GameObject.FindGameObjectWithTag("DetailText").GetComponent<Text>().text = "Distress beacon origin discovered.";

        // This has the same shape as encounter 0 but holds for 6 s, so the message is gone 6.75 s
        // after the trigger.
        Sequence Sequence4 = DOTween.Sequence();
        Sequence4.AppendCallback(PlayIntroSoundCue);
        Sequence4.Append(DetailText.DOFade(1, 0.25f));
        Sequence4.AppendInterval(6);
        Sequence4.Append(DetailText.DOFade(0, 0.5f));
    }
}
