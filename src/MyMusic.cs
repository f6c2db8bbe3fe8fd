/*
 * Persists across scenes and starts "Track_menu". Reload picks the last AudioSource here whose
 * clip name matches, then hands that clip to the Music object's MMusic to play.
 */
using UnityEngine;

public class MyMusic : MonoBehaviour 
{
	public void Reload(string name)
	{
		AudioClip clip = null;
		foreach(AudioSource c in transform.GetComponents<AudioSource>())
		{
			if(c.clip.name.Equals(name))
			{
				clip=c.clip;
			}
		}
		
		if(clip)
		{
			GameObject.Find("Music").GetComponent<MMusic>().audio.clip=clip;
			GameObject.Find("Music").GetComponent<MMusic>().play();
		}
	}

	void Start () 
	{
		DontDestroyOnLoad(transform.gameObject);
		
		Reload("Track_menu");
	}
	
	void Update () 
	{

	}
}
