/*
 * Drives one car, player or bot, through four WheelColliders from vertical_axis, horizontal_axis
 * and breake_volume, which other components write. Track triggers call SetLastMark and
 * SetNextMark, which count laps at the mark named "Start" and build marks_summary, the progress
 * used to rank cars. ResetToMark puts the car back on its last mark, both when Track rejects a
 * mark and when Update sees the car nearly still for over 3 s. FixedUpdate waits for
 * InitCars.is_start, then charges or drains curent_azot_oxider, brakes, ends the race after the
 * final lap, lowers the leader's rpm cap, and sets torque, engine sound and steering.
 */
using System;
using UnityEngine;

public class MoveCar : MonoBehaviour
{
	
	/// <summary>
	/// Marks passed while the race is running; both place calculations compare it.
	/// </summary>
	public int marks_summary;
	
	/// <summary>
	/// Goes past Track.loop_count after the last lap, which stops mark updates and resets, forces
	/// braking and ends the race.
	/// </summary>
	private int loop_num = 0;
	
	public WheelCollider wheelFR;
	public WheelCollider wheelFL;
	public WheelCollider wheelBR;
	public WheelCollider wheelBL;

	public float vertical_axis;
	public float horizontal_axis;
	public float breake_volume;
	
	//bot update var
	public int car_num;

	private Transform last_mark;
	private Transform next_mark;
	private float t_res = 0;
	private float t_ai = 0;
	private float reset_time = 3;
	private float ai_interval = 0.3f;
	private Vector3 prev_pos;

	private float bonus_speed = 0;
	private float bonus_interval = 5f;
	private float t_bonus = 0;

	public float curent_azot_oxider = 0;
	public float max_azot_oxider = 5f;
	public bool azot_oxider_open = false;

	public string Name = string.Empty;

	void Start () 
	{
		// A random starting phase spreads the cars' 5-second place checks apart.
		t_bonus = UnityEngine.Random.value * bonus_interval;

		this.audio.Stop();
		this.audio.PlayDelayed(UnityEngine.Random.value);

		// game_end is static, so each car's Start clears it for the new race.
		game_end = false;

		// The slot index depends on the order in which cars run Start.
		car_num = Track.InitCarNum();
		
		// Lowering the centre of mass 1.3 units makes the car less prone to roll.
		rigidbody.centerOfMass -= Vector3.up * 1.3f;
		
		InitWheel(wheelBL);
		InitWheel(wheelFL);
		InitWheel(wheelBR);
		InitWheel(wheelFR);
	}
	
	/// <summary>
	/// Every wheel gets a stiff, undamped spring. Forward grip peaks at 6000 at slip 1 and falls to
	/// 1000, and sideways grip stays flat at 500.
	/// </summary>
	private void InitWheel(WheelCollider wc)
	{
		wc.suspensionDistance = 0.1f;

		wc.mass = 1f;

		JointSpring jp = new JointSpring();
		jp.spring = 100000f;
		jp.damper = 0;
		wc.suspensionSpring = jp;

		WheelFrictionCurve fc = new WheelFrictionCurve();
		fc.asymptoteValue = 1000f;
		fc.extremumValue = 6000f;
		fc.extremumSlip = 1.0f;
		fc.asymptoteSlip = 2.0f;
		fc.stiffness = 1.0f;
		wc.forwardFriction = fc;

		fc.asymptoteValue = 500f;
		fc.extremumValue = 500f;
		fc.extremumSlip = 1.0f;
		fc.asymptoteSlip = 2.0f;
		fc.stiffness = 1.0f;
		wc.sidewaysFriction = fc;
	}
	
//API методы
	//когда машина заезжает на трек, то она говорит треку свою последнюю метку
	//но параметр - не id метки, а её gameObject. поэтому методы этого класса
	//получают transform, а возвращают transform
	public void SetLastMark(Transform mark)
	{
		if(loop_num>Track.loop_count)
			return;
		
		if(mark.name.Equals("Start"))
		{
			loop_num++;
		
			// Every car needs a PlayerControl component, because it is dereferenced here, in
			// GetPlayerPlace and in FixedUpdate without a null check.
			if(loop_num==Track.loop_count && transform.GetComponent<PlayerControl>().enabled)
			{
				GameObject.FindObjectOfType<MyMusic>().Reload("Track 5");
			}
		}
			
		last_mark=mark;
		
		if(!game_end)
		{
			marks_summary++;
			if(transform.GetComponent<PlayerControl>()&& transform.GetComponent<PlayerControl>().enabled)
			{
				if(loop_num<=Track.loop_count)
					GameObject.Find("CurrentLap").GetComponent<tk2dTextMesh>().text=""+loop_num+"/"+Track.loop_count;
				GameObject.Find("CurrentPlace").GetComponent<tk2dTextMesh>().text=""+GetPlayerPlace()+" th";
			}
		}
	}
	
	private static bool game_end = false;
	
	/// <summary>
	/// Player rank from the car whose PlayerControl is enabled: 1 plus each enabled bot with equal
	/// or more marks. With the player on 10 and bots on 12, 10 and 8, the result is 3.
	/// </summary>
	private int GetPlayerPlace()
	{
		int res = 1;
		
		int cur_mark = 0;
		MoveCar[] cars = GameObject.FindObjectsOfType<MoveCar>();
		foreach(MoveCar car in cars)
		{
			if(car.GetComponent<PlayerControl>().enabled)
			{
				cur_mark = car.marks_summary;
			}
		}
		CarBotAI[] bots = GameObject.FindObjectsOfType<CarBotAI>();
		foreach(CarBotAI bot in bots)
		{
			if(bot.enabled && bot.transform.GetComponent<MoveCar>().marks_summary>=cur_mark)
			{
				res++;
			}
		}
		
		return res;
	}

	/// <summary>
	/// 1 plus each car strictly ahead, so tied cars share a place; only the speed penalty below
	/// uses it.
	/// </summary>
	private int GetPlace()
	{
		int res = 1;
		
		MoveCar[] cars = GameObject.FindObjectsOfType<MoveCar>();
		foreach(MoveCar car in cars)
		{
			if(car.marks_summary>marks_summary)
			{
				res++;
			}
		}
		return res;
	}
	
	public void SetNextMark(Transform mark)
	{
		next_mark=mark;
	}
	public Transform GetLastMark()
	{
		return last_mark;
	}
	public Transform GetNextMark()
	{
		return next_mark;
	}
	/// <summary>
	/// Requires last_mark to be set. Zeroing both velocities stops the car from carrying momentum
	/// off the mark.
	/// </summary>
	public void ResetToMark()
	{
		if(loop_num>Track.loop_count)
			return;
		
			transform.position = last_mark.position;
			transform.rotation = last_mark.rotation;
		
			rigidbody.velocity=Vector3.zero;
			rigidbody.angularVelocity=Vector3.zero;
	}
//
	
	void FixedUpdate ()
	{
		if(!InitCars.is_start)
			return;

		if(azot_oxider_open)
		{
			// Drains at 1 unit/s while open and recharges at 0.1 unit/s, so a full charge of 5
			// lasts 5 s and refilling from empty takes 50 s.
			curent_azot_oxider -= Time.fixedDeltaTime;
			if(curent_azot_oxider <= 0)
				azot_oxider_open = false;
		}else{
			curent_azot_oxider += Time.fixedDeltaTime/10;
			if(curent_azot_oxider > max_azot_oxider)
				curent_azot_oxider = max_azot_oxider;
		}


		// Reverse input while the rear-left wheel still spins forward brakes instead, and forward
		// input releases the brake.
		if(wheelBL.rpm>0 && vertical_axis < 0)
		{
			breake_volume=1;
		}
		if(breake_volume != 0 && vertical_axis > 0)
		{
			breake_volume = 0f;
		}

		if(loop_num > Track.loop_count)
		{
			breake_volume = 1f;
			//конец игры
			if(transform.GetComponent<PlayerControl>().enabled)
			{
				if(!game_end)
				{
					game_end = true;
					// The place is read back from the label text, so "1 th" splits to "1". Static
					// game_end makes Complete run once.
					if(GameObject.Find("CurrentPlace").GetComponent<tk2dTextMesh>().text.Split(' ')[0].Equals("1"))
					{
						GameObject.FindObjectOfType<Game>().Complete(true,3);
					}else{
						GameObject.FindObjectOfType<Game>().Complete(false,0);
					}
				}
				transform.GetComponent<PlayerControl>().enabled=false;
			}
		}


		wheelBL.brakeTorque = breake_volume * 200f;
		wheelFL.brakeTorque = breake_volume * 200f;
		wheelBR.brakeTorque = breake_volume * 200f;
		wheelFR.brakeTorque = breake_volume * 200f;


		
		t_bonus += Time.fixedDeltaTime;
		if(t_bonus > bonus_interval)
		{
			if(GetPlace() == 1)
			{
				// Every 5 s the leader's cap drops by 200 rpm, from 800 to 600, or to 900 instead
				// of 1200 with azot_oxider_open.
				bonus_speed = -200;
			}else{
				bonus_speed = 0;
			}
			t_bonus = 0;
		}

		//двигаем машиной по осям
		float torque=0f;
		float max_speed=0f;
		
		if(azot_oxider_open)
		{
			torque=50f*1.5f;
			max_speed = (800f + bonus_speed)*1.5f;
		}else{
			torque=50f;
			max_speed = 800f + bonus_speed;
		}
		
		// Scaled by the average rear rpm over the cap: at 400 of 800, volume is half of
		// MSound.volume and pitch is 0.25.
		audio.volume = MSound.volume * Mathf.Abs((wheelBL.rpm+wheelBR.rpm)/2f)/max_speed;
		audio.pitch = Mathf.Abs((wheelBL.rpm+wheelBR.rpm)/2f)/max_speed * 0.5f;
		// Torque is cut whenever any wheel's |rpm| reaches the cap.
		if(Mathf.Abs(wheelBL.rpm)<max_speed && Mathf.Abs(wheelBR.rpm)<max_speed
		   && Mathf.Abs(wheelFL.rpm)<max_speed && Mathf.Abs(wheelFR.rpm)<max_speed)
		{
			wheelBL.motorTorque = torque * vertical_axis;
			wheelBR.motorTorque = torque * vertical_axis;
			wheelFL.motorTorque = torque * vertical_axis;
			wheelFR.motorTorque = torque * vertical_axis;
		}
		else
		{
			wheelBL.motorTorque = 0;
			wheelBR.motorTorque = 0;
			wheelFL.motorTorque = 0;
			wheelFR.motorTorque = 0;
		}
		
		// Steering lock shrinks with speed: at 10 m/s it is 20 degrees, and above 23 m/s it stays
		// at 7.
		float max_angle = 30-rigidbody.velocity.magnitude;

		if(max_angle <7)
			max_angle =7;
		if(max_angle > 45)
			max_angle = 45;

		if(horizontal_axis > 1)
		{
			horizontal_axis = 1f;

		}

		if(horizontal_axis < -1)
		{
			horizontal_axis = -1f;
			
		}

		// Steering rotates the front WheelColliders' transforms; steerAngle is not set.
		wheelFR.transform.localEulerAngles = new Vector3(0f, max_angle * horizontal_axis, 0f);
		wheelFL.transform.localEulerAngles = new Vector3(0f, max_angle * horizontal_axis, 0f);
	}
	
	private bool first_collision = false;
	
	/// <summary>
	/// The first contact spawns no sparks; every later one spawns a "Sparks" resource at each
	/// contact point.
	/// </summary>
	private void OnCollisionEnter(Collision c)
	{
		if(first_collision == true)
		{
			foreach(ContactPoint p in c.contacts)
			{
				Instantiate(Resources.Load("Sparks"),
						p.point, 
						new Quaternion());
			}
		}
		first_collision = true;
	}


	void Update()
	{
		// rpm/60·360 turns revolutions per minute into degrees per second; the wheels spin even
		// before the start.
		wheelFR.transform.FindChild("wheel").Rotate((wheelFR.rpm/60)*360*Time.deltaTime,0,0);
		 wheelFL.transform.FindChild("wheel").Rotate((wheelFL.rpm/60)*360*Time.deltaTime,0,0);
		 wheelBR.transform.FindChild("wheel").Rotate((wheelBR.rpm/60)*360*Time.deltaTime,0,0);
		 wheelBL.transform.FindChild("wheel").Rotate((wheelBL.rpm/60)*360*Time.deltaTime,0,0);
		
		if(!InitCars.is_start)
			return;
		
		t_ai += Time.deltaTime;
		if(t_ai > ai_interval)
		{
			// Every 0.3 s, a move of under 3 units adds to t_res. After more than 3 s of that, the
			// car goes back to its last mark.
			if((prev_pos - transform.position).magnitude < 3)
			{
				t_res +=t_ai;
			}else{
				t_res = 0;
			}

			if(t_res > reset_time)
			{
				t_res = 0;
				ResetToMark();
			}
			
			
			prev_pos = transform.position;
			
			t_ai = 0;
		}
		
	}
}
