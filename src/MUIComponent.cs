/*
 * Base for UI sprites: alpha, scaleX and scaleY each change one channel of the sprite color or
 * local scale and leave the others as they are.
 */
using UnityEngine;

public class MUIComponent : MonoBehaviour
{
	public float width;
	public float height;

	public float alpha
	{
		get { return GetComponent<SpriteRenderer>().color.a; }
		set
		{
			// Color is a struct, so it is copied, changed and assigned back.
			Color c = GetComponent<SpriteRenderer>().color;
			c.a = value;
			GetComponent<SpriteRenderer>().color = c;
		}
	}
	public float scaleX
	{
		get { return transform.localScale.x; }
		set { transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z); }
	}
	public float scaleY
	{
		get { return transform.localScale.y; }
		set { transform.localScale = new Vector3(transform.localScale.x, value, transform.localScale.z); }
	}
}
