/*
 * Keeps one FPS counter alive across scene loads and, about every half second, shows frames over
 * elapsed time: 30 frames in 0.5 s shows FPS=60.
 */
using UnityEngine;

public class Fps : MonoBehaviour 
{
	float t1 = 0;
	int frames_count = 0;
	float interval = 0.5f;

	
	void Start () 
	{
		if(FindObjectsOfType<Fps>().Length > 1)
			DestroyObject(gameObject);
		else DontDestroyOnLoad(gameObject);
	}
	
	void Update () 
	{
		frames_count ++;
		t1 += Time.deltaTime;
		
		if(t1 > interval)
		{
			GetComponent<GUIText>().text = "FPS=" + (int)(frames_count/t1);
			t1 = 0;
			frames_count = 0;
		}
	}
}
