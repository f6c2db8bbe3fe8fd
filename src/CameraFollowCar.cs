/*
 * Chase camera for a rigidbody car. Each physics step it eases a tracked position and velocity
 * toward the target's values. It then sits behind and above the car along its horizontal travel
 * direction and looks ahead of it. Every frame it also puts the game into slow motion and widens
 * the view while the target's MoveCar reports azot_oxider_open.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]

public class CameraFollowCar : MonoBehaviour
{
    public Rigidbody target;
    Vector3 v_norm;
    Vector3 def_p;
    float dist = 6.0f;
    float dist_up = 4.0f;
    Vector3 look_pos = Vector3.zero;
    Vector3 look_vel = Vector3.zero;
    float camera_speed_kof = 2.0f;
    void Start()
    {
        dist = 8.0f;
		QualitySettings.shadowDistance = 100;
		RenderSettings.fog = true;

        v_norm = Vector3.forward;
        if (target)
        {
            v_norm = target.transform.forward;
            look_pos = target.transform.position;
        }
        if (target) target.audio.dopplerLevel = 0.0f;
    }
    void FixedUpdate()
    {
        if (!target) return;

        // With camera_speed_kof 2 and a 0.02 s physics step, each step closes 4% of the gap, so
        // the camera lags and smooths sudden moves.
        look_vel += (target.velocity - look_vel) * camera_speed_kof * Time.deltaTime;
        look_pos += (target.transform.position - look_pos) * camera_speed_kof * Time.deltaTime;
        

        // Below about 1.1 units per second the heading is unreliable, so the direction slowly
        // turns at 5 degrees per second instead.
        if (look_vel.magnitude > 1.1f && (look_vel.x != 0 || look_vel.z != 0))
        {
            v_norm = new Vector3(look_vel.normalized.x, 0, look_vel.normalized.z).normalized;
        }
        else
        {
            v_norm = Quaternion.Euler(0, 5 * Time.deltaTime, 0) * v_norm;

        }

        transform.position = look_pos + look_vel / camera_speed_kof - v_norm * dist + Vector3.up * dist_up;
        transform.LookAt(look_pos + look_vel * 4.0f);
    }
    void Update()
    {
        if (target)
        {
            // A timeScale of 0 is left alone, so a paused game is not resumed here.
            if (Time.timeScale != 0)
            {
                if (target.GetComponent<MoveCar>().azot_oxider_open) Time.timeScale = 0.3f;
                else Time.timeScale = 1.0f;
            }
            if (target.GetComponent<MoveCar>().azot_oxider_open && camera.fieldOfView < 90) camera.fieldOfView += Time.deltaTime * 30.0f;
            if (!target.GetComponent<MoveCar>().azot_oxider_open && camera.fieldOfView > 60) camera.fieldOfView -= Time.deltaTime * 10.0f;
        }
    }
}
