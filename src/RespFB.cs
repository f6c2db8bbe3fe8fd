/*
 * Spawns a fire_ball copy here every 2 s; because t1 starts at 5, the first one appears on the
 * first frame.
 */
using UnityEngine;

public class RespFB : MonoBehaviour 
{
	public Transform fire_ball;

	float interval = 2f;
	float t1 = 5;
	
	void Start () 
	{	}

	void Update () 
	{
		t1 += Time.deltaTime;
		if(t1 > interval)
		{
			t1 = 0;
			Instantiate(fire_ball, transform.position, transform.rotation);
		}
	}
}
