/*
 * Drives a car toward its next track mark by writing MoveCar's axis inputs five times a second.
 * Throttle comes from the mark's recommended speed and steering from the mark's sideways offset.
 * When the mark is behind, the car reverses with full steering lock.
 */
using UnityEngine;

public class CarBotAI : MonoBehaviour
{

    float ai_interval = 0.2f;
    float t_ai = 1.4f;
    void Start()
    {

    }
    void FixedUpdate()
    {
        // t_ai starts above ai_interval, so the first physics step already sets the inputs.
        t_ai += Time.fixedDeltaTime;
        if (t_ai > ai_interval)
        {
            // In the car's local space, z > 0 means the mark is ahead and x is its sideways
            // offset. Normalizing keeps the steering within -1..1.
            Vector3 dist = transform.InverseTransformPoint(transform.GetComponent<MoveCar>().GetNextMark().position);
            transform.GetComponent<MoveCar>().horizontal_axis = 0;
            transform.GetComponent<MoveCar>().vertical_axis = 0;
            if (dist.z > 0)
            {
                transform.GetComponent<MoveCar>().vertical_axis = transform.GetComponent<MoveCar>().GetNextMark().GetComponent<Track>().recomended_speed;
                if (dist.normalized.x > 0)
                {
                    transform.GetComponent<MoveCar>().horizontal_axis = dist.normalized.x;
                }
                if (dist.normalized.x < 0)
                {
                    transform.GetComponent<MoveCar>().horizontal_axis = dist.normalized.x;
                }
            }
            else
            {
                transform.GetComponent<MoveCar>().vertical_axis = -1;
                if (dist.normalized.x < 1.1f && dist.normalized.x > -0.1f)
                {
                    transform.GetComponent<MoveCar>().horizontal_axis = -1;
                }
                else
                {
                    transform.GetComponent<MoveCar>().horizontal_axis = 1;
                }
            }
            t_ai = 0;
        }
    }
}
