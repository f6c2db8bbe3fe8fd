/*
 * Turns player input into MoveCar's vertical_axis, horizontal_axis and breake_volume every frame.
 * Throttle defaults to full forward, and holding MoveBack reverses until release. In the Windows
 * editor the Vertical and Horizontal axes drive the car directly; elsewhere the MoveRight and
 * MoveLeft buttons ramp steering, it recentres when they are released, and tilt can push it
 * further. A visible MoveWheel then overrides steering from its rotation, and Space sets the brake
 * fully on or off.
 */
using UnityEngine;

public class PlayerControl : MScene 
{
	
	bool is_acselerometr;
	bool is_btn_right_pressed;
	bool is_btn_left_pressed;
	float horizo_axis_speed = 3;

	void Start () 
	{
		Input.gyro.enabled=true;
		transform.GetComponent<MoveCar>().vertical_axis=1;

		getButton("MoveBack").onDown = delegate(MButton target){
			transform.GetComponent<MoveCar>().vertical_axis = -1;
		};
		
		getButton("MoveBack").onClick = delegate(MButton target){
			transform.GetComponent<MoveCar>().vertical_axis = 1;
		};

		getButton("MoveRight").onDown = delegate(MButton target){
			is_btn_right_pressed=true;
		};

		getButton("MoveRight").onClick = delegate(MButton target){
			is_btn_right_pressed=false;
		};

		getButton("MoveLeft").onDown = delegate(MButton target){
			is_btn_left_pressed=true;
		};
		
		getButton("MoveLeft").onClick = delegate(MButton target){
			is_btn_left_pressed=false;
		};
	}

	void Update () 
	{
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			transform.GetComponent<MoveCar>().vertical_axis = Input.GetAxis("Vertical");
			transform.GetComponent<MoveCar>().horizontal_axis = Input.GetAxis("Horizontal");
		}else
		{
			// At 3 units per second, steering goes from centre to full lock in 1/3 s, and
			// recentres at the same rate.
			if(horizo_axis_speed == 0f)
				transform.GetComponent<MoveCar>().horizontal_axis = 0;
			else if(is_btn_right_pressed && transform.GetComponent<MoveCar>().horizontal_axis < 1)
			{
				transform.GetComponent<MoveCar>().horizontal_axis += Time.deltaTime*horizo_axis_speed;
				if(transform.GetComponent<MoveCar>().horizontal_axis > 1)	
					transform.GetComponent<MoveCar>().horizontal_axis = 1f;
			}else if(is_btn_left_pressed && transform.GetComponent<MoveCar>().horizontal_axis > -1)
			{
				transform.GetComponent<MoveCar>().horizontal_axis -= Time.deltaTime*horizo_axis_speed;
				if(transform.GetComponent<MoveCar>().horizontal_axis < -1)	
					transform.GetComponent<MoveCar>().horizontal_axis = -1f;
			}else if(transform.GetComponent<MoveCar>().horizontal_axis > 0)
			{
				transform.GetComponent<MoveCar>().horizontal_axis -= Time.deltaTime*horizo_axis_speed;
				if(transform.GetComponent<MoveCar>().horizontal_axis < 0)	
					transform.GetComponent<MoveCar>().horizontal_axis = 0f;
			}else if(transform.GetComponent<MoveCar>().horizontal_axis < 0)
			{
				transform.GetComponent<MoveCar>().horizontal_axis += Time.deltaTime*horizo_axis_speed;
				if(transform.GetComponent<MoveCar>().horizontal_axis > 0)	
					transform.GetComponent<MoveCar>().horizontal_axis = 0f;
			}

			if(Mathf.Abs(Input.acceleration.x)>0.2f)
			{
				// Tilt maps to x·2 − 0.2·sign(x), so x=0.5 gives 0.8, and it is applied only if it
				// is stronger than the current value. x=0.7 gives 1.2, which MoveCar clamps to 1.
				if(Mathf.Abs(transform.GetComponent<MoveCar>().horizontal_axis)<Mathf.Abs(Input.acceleration.x*2f-0.2f*Mathf.Sign(Input.acceleration.x)))
					transform.GetComponent<MoveCar>().horizontal_axis = Input.acceleration.x*2f-0.2f*Mathf.Sign(Input.acceleration.x);
			}
		}

		// z below 180 means rotated left: z=45 gives −0.5. z=315 gives −(315−360)/90 = 0.5, a
		// right turn.
		if(GameObject.Find("MoveWheel") && GameObject.Find("MoveWheel").activeSelf)
			if(GameObject.Find("MoveWheel").transform.localEulerAngles.z<180)
				transform.GetComponent<MoveCar>().horizontal_axis =
					-GameObject.Find("MoveWheel").transform.localEulerAngles.z/90;
			else transform.GetComponent<MoveCar>().horizontal_axis =
				-(GameObject.Find("MoveWheel").transform.localEulerAngles.z-360)/90;

		// When is_acselerometr is set, raw tilt clamped to ±1 replaces all of the steering above.
		if(is_acselerometr)
		{
			if(Mathf.Abs(Input.acceleration.x)>0f)
			{
				float val=Input.acceleration.x;
				if(val>1f)val=1f;
				if(val<-1f)val = -1f;
				transform.GetComponent<MoveCar>().horizontal_axis = val;
			}
		}

		// Written every frame, so it replaces the brake value MoveCar derives from reverse input.
		if(Input.GetKey(KeyCode.Space))
		{
			transform.GetComponent<MoveCar>().breake_volume = 1;
		}else{
			transform.GetComponent<MoveCar>().breake_volume = 0;
		}
	}

}
