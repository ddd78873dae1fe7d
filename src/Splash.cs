/*
 * Plays a timed splash sequence, then loads the Title scene, using DOTween to chain fades and
 * waits.
 */
using UnityEngine;
using DG.Tweening;

public class Splash : MonoBehaviour
{
	public ScreenFade panel;

	// Use this for initialization
	void Start ()
	{
		Sequence SplashSequence = DOTween.Sequence();

		// The timeline runs 1 s, then FadeOut, then 4 s, then FadeIn, then 1 s, then the scene
		// load, for about 6 s in all.
		SplashSequence.PrependInterval (1);
		SplashSequence.AppendCallback(GetComponent<ScreenFade>().FadeOut);
		SplashSequence.AppendInterval(4);
		SplashSequence.AppendCallback(GetComponent<ScreenFade>().FadeIn);
		SplashSequence.AppendInterval(1);
		SplashSequence.AppendCallback(GoToTitle);
	}

	void Update ()
	{
	}

	void GoToTitle()
	{
		Application.LoadLevel ("Title");
	}
}
