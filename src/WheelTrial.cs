/*
 * Every 0.3 s, particles are emitted when the last position lies over about 3.33 units sideways in
 * local space, since |x|·0.3 > 1.
 */
using UnityEngine;

public class WheelTrial : MonoBehaviour 
{
	Vector3 prev_pos;
	float t1 = 0;
	float interval = 0.3f;
	
	void Start () 
	{
		prev_pos = transform.position;
	}
	
	void Update () 
	{
		t1 += Time.deltaTime;
		if(t1 > interval) t1 = 0;
		else return;

		if(Mathf.Abs(transform.InverseTransformPoint(prev_pos).x)*interval>1)
		{
			particleEmitter.emit=true;
		}else{
			particleEmitter.emit=false;
		}
		
		prev_pos = transform.position;
	}
}
