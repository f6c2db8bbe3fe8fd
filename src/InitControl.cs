/*
 * Hides the steering controls that the saved preference does not use: the wheel for arrow mode, or
 * the left and right buttons for wheel mode.
 */
using UnityEngine;

public class InitControl : MonoBehaviour
{
    void Start()
    {
        ControlSetting.control_by_wheel = PlayerPrefs.GetInt("control_by_wheel") == 0 ? false : true;
        if (!ControlSetting.control_by_wheel)
        {
            transform.FindChild("MoveWheel").gameObject.SetActive(false);
        }
        else
        {
            transform.FindChild("MoveLeft").gameObject.SetActive(false);
            transform.FindChild("MoveRight").gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
