/*
 * Loads and toggles the saved steering mode: a missing or zero control_by_wheel preference means
 * arrow buttons, and any other value means the wheel.
 */
using UnityEngine;

public class ControlSetting : MonoBehaviour
{

    public static bool control_by_wheel = false;
    // Use this for initialization
    void Start()
    {
        control_by_wheel = PlayerPrefs.GetInt("control_by_wheel") == 0 ? false : true;
        GameObject.Find("CtrlBtn").transform.FindChild("CtrlArrBtn").GetChild(0).renderer.enabled = !control_by_wheel;
        GameObject.Find("CtrlBtn").transform.FindChild("CtrlRulBtn").GetChild(0).renderer.enabled = control_by_wheel;
        GameObject.Find("CtrlBtn").GetComponent<MButton>().onClick = delegate(MButton a)
        {
            // Flips the static flag, saves it, and swaps which of the two icons under CtrlBtn is
            // visible. InitControl reads the same preference.
            control_by_wheel = !control_by_wheel;
            PlayerPrefs.SetInt("control_by_wheel", control_by_wheel ? 1 : 0);
            GameObject.Find("CtrlBtn").transform.FindChild("CtrlArrBtn").GetChild(0).renderer.enabled = !control_by_wheel;
            GameObject.Find("CtrlBtn").transform.FindChild("CtrlRulBtn").GetChild(0).renderer.enabled = control_by_wheel;
        };
    }

    // Update is called once per frame
    void Update()
    {

    }
}
