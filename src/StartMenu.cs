/*
 * Button handlers for the menu. Each calls FadeIn on the Canvas-tagged object's ScreenFade, then
 * loads MainLevel or quits after 0.5 s.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{
	}

	public void StartGame()
	{
		GameObject.FindGameObjectWithTag ("Canvas").GetComponent<ScreenFade> ().FadeIn ();
		Invoke ("LoadLevel", 0.5f);
	}

	void LoadLevel()
	{
		Application.LoadLevel ("MainLevel");
	}

	public void ExitGame()
	{
		GameObject.FindGameObjectWithTag ("Canvas").GetComponent<ScreenFade> ().FadeIn ();
		Invoke ("CloseGame", 0.5f);
		// If the game is still running 0.25 s after quitting, this fades the screen back.
		Invoke ("FailSafe", 0.75f);

	}

	void FailSafe()
	{
		GameObject.FindGameObjectWithTag ("Canvas").GetComponent<ScreenFade> ().FadeOut ();
	}

	void CloseGame()
	{
		Application.Quit();
	}
}
