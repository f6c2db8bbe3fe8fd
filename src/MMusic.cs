/*
 * Starts the AudioSource on the same object when play is called.
 */
using UnityEngine;

public class MMusic : MonoBehaviour
{
	public void play()
	{
		audio.Play();
	}
}
