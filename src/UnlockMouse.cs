/*
 * Frees and shows the mouse cursor once, when this object starts.
 */
using UnityEngine;

public class UnlockMouse : MonoBehaviour
{
	void Start ()
	{
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
	}
	void Update ()
	{
	}
}
