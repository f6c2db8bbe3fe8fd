/*
 * Wires the four on-screen drive buttons to public press flags. onDown sets a flag and onClick
 * clears it, so each flag stays true between those two events.
 */
using UnityEngine;

public class CarUI : MScene
{
    public bool is_btn_right_pressed = false;
    public bool is_btn_left_pressed = false;
    public bool is_btn_forward_pressed = false;
    public bool is_btn_back_pressed = false;
    // Use this for initialization
    void Start()
    {
        getButton("MoveForward").onDown = delegate(MButton a)
        {
            is_btn_forward_pressed = true;
        };
        getButton("MoveForward").onClick = delegate(MButton a)
        {
            is_btn_forward_pressed = false;
        };

        getButton("MoveBack").onDown = delegate(MButton a)
        {
            is_btn_back_pressed = true;
        };
        // Releasing the back button also zeroes the MoveCar throttle on this same GameObject, so
        // the last reverse input is dropped. A MoveCar component must be present there.
        getButton("MoveBack").onClick = delegate(MButton a)
        {
            is_btn_back_pressed = false;
            transform.GetComponent<MoveCar>().vertical_axis = 0;
        };
        getButton("MoveRight").onDown = delegate(MButton a)
        {
            is_btn_right_pressed = true;
        };
        getButton("MoveRight").onClick = delegate(MButton a)
        {
            is_btn_right_pressed = false;
        };

        getButton("MoveLeft").onDown = delegate(MButton a)
        {
            is_btn_left_pressed = true;
        };
        getButton("MoveLeft").onClick = delegate(MButton a)
        {
            is_btn_left_pressed = false;
        };

    }

    // Update is called once per frame
    void Update()
    {

    }
}
