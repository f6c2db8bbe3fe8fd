/*
 * Makes a light pulse. For interval seconds it dims at 3 units per second toward 20% of its
 * starting intensity. For the next interval it brightens at the same rate back to the starting
 * level, then the cycle repeats. A random starting offset keeps several lights out of step.
 */
using UnityEngine;

public class LightMercanie : MonoBehaviour
{
    float t1 = 0;
    float t2 = 0;
    float interval = 2.0f;
    float def_int = 1.0f;
    float koof = 0.2f;

    // Use this for initialization
    void Start()
    {
        t1 = Random.value*interval;
        def_int = light.intensity;
    }

    // Update is called once per frame
    void Update()
    {
        t1 += Time.deltaTime;
        if (t1 > interval)
        {
            if (light.intensity < def_int)
            {
                light.intensity += Time.deltaTime * 3;
            }
            t2 += Time.deltaTime;
            if (t2 > interval)
            {
                t1 = 0; t2 = 0;
            }
        }
        else
        {
            if (light.intensity > def_int*koof)
            {
                light.intensity -= Time.deltaTime * 3;
            }
        }
    }
}
