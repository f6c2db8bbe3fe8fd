/*
 * Turns touches, or left mouse clicks when no touch is active, into button events. A press that
 * lands on this object's 2D collider fires onDown and records which finger owns it. Release of
 * that same finger fires onClick.
 */
using UnityEngine;

public class MButton : MUIComponent
{
	public delegate void Func(MButton target);
	public Func onClick;
	public Func onDown;
	/// <summary>
	/// -2 cannot match a real touch fingerId, which is never negative, or the idle value -1.
	/// </summary>
	const int mouse_finger = -2;
	int finger = -1;

	void Update()
	{
		if (Input.touchCount != 0)
		{
			foreach (Touch t in Input.touches)
			{
				if (t.phase == TouchPhase.Began && IsHit(t.position))
					OnTouchBegan(t.fingerId);
				// Only the finger id is checked on release, so onClick fires even if the finger
				// slid off the button.
				if ((t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) && t.fingerId == finger)
					OnTouchEnded();
			}
		}
		else
		{
			if (Input.GetMouseButtonDown(0) && IsHit(Input.mousePosition))
				OnTouchBegan(mouse_finger);
			if (Input.GetMouseButtonUp(0) && finger == mouse_finger)
				OnTouchEnded();
		}
	}

	bool IsHit(Vector3 position)
	{
		Ray ray = GameObject.Find("UICamera").camera.ScreenPointToRay(position);
		RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
		// The first collider hit must belong to this very object, so a collider in front or on a
		// child blocks the press.
		return hit.collider != null && hit.collider.gameObject == gameObject;
	}

	void OnTouchBegan(int finger_id)
	{
		finger = finger_id;
		if (onDown != null)
			onDown(this);
	}

	void OnTouchEnded()
	{
		finger = -1;
		if (onClick != null)
			onClick(this);
	}
}
