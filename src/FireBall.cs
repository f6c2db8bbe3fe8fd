/*
 * Launches the object at speed 50 forward, plus random sideways and vertical parts of up to ±25
 * each, then destroys it after 50 seconds.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{

    void Start()
    {
        float f_speed = 50;
        rigidbody.velocity = transform.forward * f_speed +
            transform.right * (Random.value - 0.5f) * f_speed +
            transform.up * (Random.value - 0.5f) * f_speed;
        Destroy(gameObject, 50);
    }
    void Update()
    {

    }
}
