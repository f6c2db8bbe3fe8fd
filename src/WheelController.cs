/*
 * A component whose Start and Update bodies are empty, so it has no behaviour.
 */
using UnityEngine;

public class WheelController : MonoBehaviour 
{
	void Start () 
	{
	
	}
		
	
	void Update () 
	{
	}
}
