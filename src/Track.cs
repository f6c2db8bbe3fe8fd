/*
 * A checkpoint trigger that hands each car its next_mark. A car entering with no next_mark here is
 * reset, and so is a car entering a mark that is neither its last nor its next. Otherwise the car
 * records this mark as its last, once per mark, and learns the next one. The statics carry race
 * settings such as loop_count.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Track : MonoBehaviour 
{
	public Transform next_mark;
	public float recomended_speed = 1;
	
	public static int cur_prize = 0;
	public static int cur_prize_minus = 0;

	public static string lvl_name = "Level_1";
	public static int loop_count = 3;
	public static int player_type = 1;
	public static List<int> bots_type = new List<int>();

	private static List<Transform> all_cars_curent_mark = new List<Transform>();
	
	void Start () {}
	
	void OnTriggerEnter(Collider other) 
	{
		// Looking up the root lets a hit by any child collider, such as a wheel, count.
		if(other.transform.root.GetComponent<MoveCar>())
		{
			if(!next_mark)
			{
				other.transform.root.GetComponent<MoveCar>().ResetToMark();
				return;
			}
			
			if(other.transform.root.GetComponent<MoveCar>().GetNextMark())
			{
				// Positions are compared exactly. The next and last marks are set together, so a
				// set next mark implies a last one.
				if(!other.transform.root.GetComponent<MoveCar>().GetLastMark().position.Equals(transform.position))
				{
					if(!other.transform.root.GetComponent<MoveCar>().GetNextMark().position.Equals(transform.position))
					{
						other.transform.root.GetComponent<MoveCar>().ResetToMark();
						return;
					}
				}
			}
			
			
			//запоминаем по скриптам, какая машина на последней отметке
			if(!other.transform.root.GetComponent<MoveCar>().GetLastMark() || !other.transform.root.GetComponent<MoveCar>().GetLastMark().position.Equals(transform.position))
			{
				other.transform.root.GetComponent<MoveCar>().SetLastMark(transform);
			}
			
			other.transform.root.GetComponent<MoveCar>().SetNextMark(next_mark);
		}
	}
	
	//API метод для ботов, где они будут получать свой постоянный id в массиве машин
	public static int InitCarNum()
	{
		// Appends a null slot and returns its index (0, 1, 2 in call order); the static list keeps
		// growing across races.
		all_cars_curent_mark.Add(null);
		return all_cars_curent_mark.Count-1;
	}
}
