/*
 * Moves forward at 30 units/s in physics steps and snaps back to its start position every 25 s,
 * looping forever.
 */
using UnityEngine;

public class TrainAlgoritm : MonoBehaviour 
{
	Vector3 def_pos;
	float t1 = 0;
	float interval = 25f;

	void Start () 
	{
		def_pos = transform.position;
	}
	
	void FixedUpdate () 
	{
		transform.position += transform.forward * Time.fixedDeltaTime * 30f;
		
		t1 += Time.fixedDeltaTime;
		if(t1 > interval)
		{
			t1 = 0;
			transform.position = def_pos;
		}
	}
}
