/*
 * Toggles azot_oxider_open on the MoveCar that CameraFollowCar targets whenever the MButton is
 * clicked, playing the sound only when it turns on with curent_azot_oxider at least 1. Each frame
 * it shows speed in km/h, and every 0.3 s it sets the sprite alpha to current over max charge.
 */
using UnityEngine;

public class AzotOxiderBtn : MonoBehaviour 
{
	Transform player;
	float t1=0;
	float interval = 0.3f;

	void Start () 
	{
		player = GameObject.FindObjectOfType<CameraFollowCar>().target.transform;
		transform.GetComponent<MButton>().onClick = delegate(MButton target){
			player.GetComponent<MoveCar>().azot_oxider_open = !player.GetComponent<MoveCar>().azot_oxider_open;

			if(player.GetComponent<MoveCar>().azot_oxider_open && player.GetComponent<MoveCar>().curent_azot_oxider >= 1)
			{
				GetComponent<AudioSource>().volume = MSound.volume;
				GetComponent<AudioSource>().Play();
			}
		};
	}
	
	void Update () 
	{
		// Speed in m/s times 3.6 gives km/h, truncated, so 10 m/s shows "36 km/h".
		GameObject.Find("CurrentSpeed").GetComponent<tk2dTextMesh>().text = ""+ (int)(player.rigidbody.velocity.magnitude*3.6f)+" km/h";

		t1 += Time.deltaTime;
		if(t1 < interval) return;
		t1 = 0;

		transform.GetComponent<SpriteRenderer>().color = 
			new Color(1,1,1,
			player.GetComponent<MoveCar>().curent_azot_oxider / player.GetComponent<MoveCar>().max_azot_oxider);
	}
}
