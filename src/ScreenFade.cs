/*
 * Fades a full-screen black UI image through CrossFadeAlpha. On start the panel is shown black and
 * faded to clear over half a second, and the public methods fade it to opaque or back to clear
 * over a fixed or caller-given duration.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenFade : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The panel is activated before the tag lookup because FindGameObjectWithTag only finds
		// active objects.
		transform.Find("BlackoutPanel").gameObject.SetActive(true);
		GameObject.FindGameObjectWithTag("BlackoutPanel").GetComponent<Image>().color = Color.black;

		FadeOut();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void FadeIn() {
		GameObject.FindGameObjectWithTag("BlackoutPanel").GetComponent<Image>().CrossFadeAlpha(1, .5f, false);

	}

	public void FadeOut() {
        GameObject.FindGameObjectWithTag("BlackoutPanel").GetComponent<Image>().color = Color.black;
		GameObject.FindGameObjectWithTag("BlackoutPanel").GetComponent<Image>().CrossFadeAlpha(0, .5f, false);
	}

	public void FadeInCustom(float length) {
		GameObject.FindGameObjectWithTag("BlackoutPanel").GetComponent<Image>().CrossFadeAlpha (1, length, false);
	}

	public void FadeOutCustom(float length) {
        GameObject.FindGameObjectWithTag("BlackoutPanel").GetComponent<Image>().color = Color.black;
		GameObject.FindGameObjectWithTag("BlackoutPanel").GetComponent<Image>().CrossFadeAlpha(0, length, false);
	}
}
