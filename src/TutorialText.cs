using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TutorialText : MonoBehaviour
{
    Sequence FadeText;

    // Use this for initialization
    void Start()
    {

        // The hint fades in after twenty seconds, over half a second.
        FadeText = DOTween.Sequence();
        FadeText.AppendInterval(20);
        FadeText.Append(GameObject.Find("TutorialText").GetComponent<Text>().DOFade(1, 0.5f));
    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnTriggerEnter(Collider other)
    {
        // Any collider entering the trigger fades the hint out, not only the player, and cancels a
        // fade-in still to come.
        FadeText.Kill();
        GameObject.Find("TutorialText").GetComponent<Text>().DOFade(0, 0.5f);
    }
}
