/*
 * A steering-wheel control. While it is pressed it rotates on z by minus the horizontal drag in
 * pixels, clamped to ±90 degrees, and when it is released it eases back to zero. Update hit-tests
 * touches through UICamera against this object's 2D collider, or the left mouse button when there
 * are no touches, and routes each finger through the static mapForTouch so the wheel a finger
 * began on gets its end. onDown fires on press and onClick on release; sliding off onto another
 * collider cancels without onClick and starts a grow-back scale animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class MButtonWheel:MUIComponent
{
	public delegate void Func(MButtonWheel target);
	public Func onClick;
	public Func onDown;
	bool flagCancel=false;
	public Vector2 baseScale;
	/// <summary>
	/// Mouse counterpart of mapForTouch: the wheel the left button went down on, or null once it is
	/// cancelled or released.
	/// </summary>
	public static GameObject button   ;
	public bool flagNoResizeCollider=false;//コリジョンの大きさを変更したくない時にはチェック
	public int indexBtn;
	
	/// <summary>
	/// Static, so every instance shares it: it maps fingerId to the wheel that finger began on.
	/// Each instance loops over all touches, and the first one to see Ended removes the entry, so
	/// the owner gets exactly one OnTouchEnded.
	/// </summary>
	public static Dictionary<int, GameObject> mapForTouch = new Dictionary<int, GameObject> ();
	public virtual void Start()
	{
		// Only baseScale.x is used later, to restore both axes.
		baseScale=transform.localScale;
		// The collider is sized from the MUIComponent width and height; a circle collider gets a
		// radius of half the width.
		if(flagNoResizeCollider==false)
		{
			BoxCollider2D col=GetComponent<BoxCollider2D>();
			if(col!=null) col.size=new Vector2(width,height);
			else
			{
				CircleCollider2D col2=GetComponent<CircleCollider2D>();
				if(col2!=null) col2.radius=width*0.5f;
			}
		}
	}
	Vector2 touch_pos_change;
	bool is_touch = false;
	bool _enable=true;
	/// <summary>
	/// The setter requires a Collider2D. Disabling it makes the raycasts below miss, so a disabled
	/// wheel ignores input and is drawn at half alpha.
	/// </summary>
	public bool enable{set{
			
			_enable=value;
			Collider2D col= this.GetComponent<Collider2D>();
			if(enable)
			{
				alpha=1f;col.enabled=true;
			}else
			{
				alpha=0.5f;col.enabled=false;
			}
		}get
		{
			return _enable;
		}
	}
	
	public virtual void Update()
	{
		if(!is_touch)
		{
			// localEulerAngles.z lies in [0,360), so values below 180 are turned back down and
			// larger ones up toward 360, each by 5·dt of the remaining angle; z=40 at dt=0.02
			// becomes 36.
			if(transform.localEulerAngles.z<180f)
			transform.localEulerAngles-=new Vector3(0f,0f,transform.localEulerAngles.z*Time.deltaTime*5f);
			else transform.localEulerAngles+=new Vector3(0f,0f,(360f-transform.localEulerAngles.z)*Time.deltaTime*5f);
		}
		
		if (Input.touchCount != 0)
		{
			foreach(Touch t in Input.touches)
			{
				Ray ray =GameObject.Find("UICamera").camera.ScreenPointToRay(t.position);//射线
				RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);//碰撞点
				
				//手指触摸
				if(t.phase==TouchPhase.Began && hit.collider!=null
				   && hit.collider.gameObject==this.gameObject)
				{
					Debug.Log("touch");
					mapForTouch.Add(t.fingerId,this.gameObject);
					touch_pos_change=new Vector2(0,0);
					OnTouchBegan();
				}
				
				// A finished touch calls OnTouchEnded, so onClick fires.
				if(t.phase==TouchPhase.Ended)
				{
					GameObject obj;
					mapForTouch.TryGetValue(t.fingerId,out obj);
					mapForTouch.Remove(t.fingerId);
					if(obj!=null)
					{
						obj.GetComponent<MButtonWheel>().OnTouchEnded();
					}
				}
				
				// A system-cancelled touch is handled like a release, so it also fires onClick.
				if(t.phase==TouchPhase.Canceled)
				{
					GameObject obj;
					mapForTouch.TryGetValue(t.fingerId,out obj);
					mapForTouch.Remove(t.fingerId);
					
					if(obj!=null)
					{
						obj.GetComponent<MButtonWheel>().OnTouchEnded();
					}
				}
				
				//又是手指在移动图标的
				if(t.phase==TouchPhase.Moved && hit.collider!=null)
				{
					GameObject obj;
					mapForTouch.TryGetValue(t.fingerId,out obj);
					if(hit.collider.gameObject==obj)
					{
						touch_pos_change+=t.deltaPosition;
						OnTouchMoved();
					}else
					{
						mapForTouch.Remove(t.fingerId);
						//去掉图标动画
						if(obj!=null) obj.GetComponent<MButtonWheel>().OnTouchCanceled();
						
					}
				}
			}
		}else{
			// Buttons when the user taps the left mouse button (as opposed to a touchscreen)
			if(Input.GetMouseButtonDown(0))
			{
				Ray ray =GameObject.Find("UICamera").camera.ScreenPointToRay(Input.mousePosition);//射线
				RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);//碰撞点
				if(hit.collider!=null && hit.collider.gameObject==this.gameObject)
				{
					OnTouchBegan();
					button = this.gameObject;
				}
			}
			if(Input.GetMouseButton(0))
			{
				Ray ray =GameObject.Find("UICamera").camera.ScreenPointToRay(Input.mousePosition);//射线
				RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);//碰撞点
				if(hit.collider!=null && hit.collider.gameObject==button)
				{
					OnTouchMoved();
				}else
				{
                    button = null;
					OnTouchCanceled();
				}
			}
			if(Input.GetMouseButtonUp(0) && button!=null)
			{
				button.GetComponent<MButtonWheel>().OnTouchEnded();
				button = null;
			}

		}
		if(flagCancel)
		{
			// Grows 3% per frame until it reaches baseScale.x, then snaps to it and stops.
			if(scaleX<baseScale.x) scaleX=scaleY*=1.03f;
			else
			{scaleY=scaleX=baseScale.x;flagCancel=false;}
		}
	}
	public void OnTouchMoved(){
		
		// Dragging 30 px right gives z = -30 (read back as 330). Drag beyond ±90 px is clamped to
		// ∓90 degrees.
		transform.localEulerAngles=new Vector3(0f,0f,-touch_pos_change.x);
		
		if(touch_pos_change.x>90f)transform.localEulerAngles=new Vector3(0f,0f,-90f);
		if(touch_pos_change.x<-90f)transform.localEulerAngles=new Vector3(0f,0f,90f);
	}
	
	public void OnTouchEnded()
	{
		is_touch=false;
		scaleX=scaleY=baseScale.x;
		if(onClick!=null)
			onClick(this);
	}
	public void OnTouchCanceled()
	{
		flagCancel=true;
		is_touch=false;
	}
	
	public void OnTouchBegan()
	{
		
		is_touch=true;
		if(onDown!=null)
			onDown(this);
	}
}
