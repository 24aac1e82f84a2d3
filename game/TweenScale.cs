using UnityEngine;

/// <summary>
/// tween scale.
/// </summary>
public class TweenScale : MonoBehaviour, ITweens 
{
	/// <summary>
	/// The speed.
	/// Speed of tween
	/// </summary>
	public float speed = 10f;
	
	/// <summary>
	/// The from.
	/// Source 
	/// </summary>
	public Vector3 from = Vector3.one;
	/// <summary>
	/// The to.
	/// Destination
	/// </summary>
	public Vector3 to = Vector3.one;
	
	/// <summary>
	/// The curve type.
	/// </summary>
	public TweenMode mode = TweenMode.pingpong;
	
	/// <summary>
	/// The transform space.
	/// Rect or trans
	/// </summary>
	public TransformMode transform_space = TransformMode.rect;
	
	private Vector3 cachedScale = Vector3.zero;
	// interrnally calculated
	private Vector3 scl_from;
	private Vector3 scl_to;
	public float delay_from_start = 0f;
	public float delay_from_end = 0f;
	private bool is_delay_end_executed;
	private bool is_pingpong_at_end = false;
	
	#region SWAP_PARAMETRES
	private float ft_temp_delay_from_end = 0;
	private float ft_temp_delay_from_start = 0;
	private float ft_speed_multiplier;
	private bool is_swap_funcion_called = false;
	private bool is_swap_functon_executed = false;
	
	private bool is_first_move = true;
	private bool is_movement_done = false;
	#endregion
	
	/// <summary>
	/// Save current scale, so it can be restored when the tween stops.
	/// </summary>
	void Awake()
	{
		/// saving current value 
		if (transform_space == TransformMode.normalLocal) {
			// Awake runs before OnEnable sets the scale to from, so this keeps the pre-tween scale
			// that StopTween restores.
			cachedScale = transform.localScale;		
		} else {
			// Modes other than trans need a RectTransform on this object.
			cachedScale = GetComponent<RectTransform> ().localScale;
		}
	}
	
	
	#region SET_TRANS_RECT_POSITION_GET_SIZE_DELTA
	/// <summary>
	/// Sets the trans.
	/// "from","to" transform applicable to gameobject defined in editor via transformmode.
	/// mostly used in gui 
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	private void setTrans(Vector3 value) 
	{
		if (transform_space == TransformMode.normalLocal) 
		{
			transform.localScale = value;		
		} 
		else if (transform_space == TransformMode.rect) 
		{
			GetComponent<RectTransform> ().localScale = value;
		}
	} // ! send trans To postion
	
	
	/// <summary>
	/// Gets the trans.
	/// "from","to" transform applicable to gameobject defined in editor via transformmode.
	/// mosltly used in gui 
	/// </summary>
	/// <returns>
	/// The trans.
	/// </returns>
	private Vector3 getTrans() 
	{
		Vector3 ret = new Vector3(0,0,0);
		if (transform_space == TransformMode.normalLocal) 
		{
			ret = transform.localScale;		
		} 
		else if (transform_space == TransformMode.rect) 
		{
			ret = GetComponent<RectTransform> ().localScale;
		}
		return ret;
	} // ! get Trans
	
	
	#endregion
	
	
	void OnEnable()
	{
		setTrans (from);
		// Steps move speed × 0.05 units per second. The default 10 gives 0.5, so (1,1,1) to
		// (2,2,2), about 1.73 apart, takes about 3.5 seconds.
		ft_speed_multiplier = 0.05f;
		SetupDelayEnd ();
		is_pingpong_at_end = false;	
		
		StartTween ();
	} // !OnEnable
	
	
	void OnDisable()
	{
		// Pingpong turns swap the endpoints; the next enable starts from those set at the start.
		from = scl_from; to = scl_to;
		setTrans (from);
		
		StopTween ();
	} // ! On Disable
	
	
	void Start() 
	{
		resetSwapCallFunc();
		scl_from = from;
		scl_to = to;
	}
	
	
	public bool V3Equal(Vector3 a, Vector3 b)
	{
		// Counts as equal within 0.1 units, since the squared distance is under 0.01.
		return Vector3.SqrMagnitude(a - b) < 0.01;
	}  // !V3Equal
	
	
	/// <summary>
	/// True once b is within about 0.71 of the a-to-c distance from c. It is never true when a
	/// equals c, so equal from and to never swap.
	/// </summary>
	public bool IsHalfWayDone(Vector3 a, Vector3 b, Vector3 c)
	{
	    return Vector3.SqrMagnitude(a - c) * 0.5 > Vector3.SqrMagnitude(b - c); 
	}
	
	
	#region SWAP_FUNCTIONS
	private void swapFromTwo()
	{
		// Update calls this every frame at the target, and the flag stops the end delay restarting
		// before swap runs.
		if (is_swap_funcion_called == true) 
		{
			return;		
		}
		// saving time in temp var
		ft_temp_delay_from_end = delay_from_end;
		
		is_swap_funcion_called = true;
		is_swap_functon_executed = false;
		
		
		if (mode == TweenMode.pingpong || mode == TweenMode.pingpongOnce) 
		{
			// Arriving at the starting to skips the delay, so ping-pong waits delay_from_end only
			// at the original from end.
			if (V3Equal (getTrans (), scl_to)) 
			{
				ft_temp_delay_from_end = 0;		
			}	
		}
		
		// none := do not swap
		// loop := new == old
		// pingpongOnce
		// pingpong := swap
	} // !swapFromTwo
	
	
	private void swap()
	{ 
		// Other modes exchange the public from and to, so a StartTween while enabled starts at the
		// end last reached; OnDisable puts them back.
		if (mode == TweenMode.loop) 
		{
			 // Loop snaps back and waits delay_from_start again before each pass.
			 setTrans (from);
			SetupDelayEnd ();
		}
		else
		{
			// swap is moving to new 
		    from = from + to;
		    to = from - to;
		    from = from - to;
		}
		
		resetSwapCallFunc ();
		
		// none := do not swap
		// loop := new == old
		// pingpongOnce
		// pingpong := swap
	} // !swap
	
	
	private void resetSwapCallFunc()
	{
		is_swap_functon_executed = true;
		is_swap_funcion_called = false;
		
		ft_temp_delay_from_end =  0f;
	}
	#endregion
	
	
	/// <summary>
	/// Sets the transform with mode.
	/// gui mode is diff then other 2d or 3d objects has thrir on trans comapre to ui element.
	/// </summary>
	public void setTransformWIthMode() 
	{
		/// ! Depricated
		/// currenlty we dont need this function.
	} // !setTransformWIthMode
	
	
	#region UPDATE
	private void SetupDelayEnd()
	{
		is_delay_end_executed = false;
		ft_temp_delay_from_start = delay_from_start;
	}
	
	
	/// <summary>
	/// Update this instance.
	/// lots of switch case here beware!
	/// </summary>
	void Update() 
	{
		if (is_delay_end_executed == false) 
		{
			ft_temp_delay_from_start = ft_temp_delay_from_start - Time.deltaTime;
			if (ft_temp_delay_from_start < 0f) 
			{
				is_delay_end_executed = true;		
			}
			return;		
		}
		
		// all swap function after delay
		if(is_swap_funcion_called == true && is_swap_functon_executed == false) 
		{
			// Counts down while waiting at the target, and swap runs on the first frame below
			// zero.
			ft_temp_delay_from_end = ft_temp_delay_from_end - Time.deltaTime;
			if(ft_temp_delay_from_end < 0f) 
			{
				swap();		
			}
		}
		
		if(is_movement_done == false) 
		{
			switch (mode)
			{
				#region NONE
				case TweenMode.once: 
				{
					// Mode once moves to the to value and stops until StartTween runs again.
					transform.localScale = Vector3.MoveTowards(transform.localScale, to, speed * ft_speed_multiplier * Time.deltaTime);
					if(V3Equal(transform.localScale, to)==true) 
					{
						is_movement_done = true;
					}
				} break;
				#endregion
				
				#region LOOP
				case TweenMode.loop:
				{
					
					transform.localScale = Vector3.MoveTowards(transform.localScale, to, speed * ft_speed_multiplier * Time.deltaTime);
					// IsHalfWayDone stops a close from and to from swapping at the very start.
					if(V3Equal(transform.localScale, to)==true &&
						IsHalfWayDone(from, transform.localScale, to) == true) 
					{
						swapFromTwo();
					}
				} break;
				#endregion
				
				#region PING_PONG_ONCE
				case TweenMode.pingpongOnce: 
				{
					transform.localScale = Vector3.MoveTowards(transform.localScale, to, speed * ft_speed_multiplier * Time.deltaTime);
					if(V3Equal(transform.localScale, to)==true &&
						IsHalfWayDone(from, transform.localScale, to) == true 
						&& is_first_move == true) 
					{
						// Reset by StartTween, so the return trip ends without another swap.
						is_first_move = false;
						swapFromTwo();
					}
				} break;
				#endregion
				
				#region PING_PONG
				case TweenMode.pingpong:
				{
					transform.localScale = Vector3.MoveTowards(transform.localScale, to, speed * ft_speed_multiplier * Time.deltaTime);
					if(V3Equal(transform.localScale, to)==true &&
						IsHalfWayDone(from, transform.localScale, to) == true) 
					{
						is_pingpong_at_end = !is_pingpong_at_end;
						swapFromTwo();
					}
				} break;
				#endregion
			} // !switch
		} // ! if movment is done
	} // ! Update
	#endregion
	
	// Start Tween
	// start tween from now.
	// may or may not need delay
	public void StartTween()
	{
		setTrans (from);
		ft_speed_multiplier = 0.05f;
		SetupDelayEnd ();
		is_pingpong_at_end = false;	
		
		resetSwapCallFunc ();
		is_movement_done = false;
		is_first_move = true;
		
		scl_from = from;
		// swapFromTwo compares against scl_to, the destination at start, not the swapped to.
		scl_to = to;
	}
	
	
	// Stop Tween
	// restore the scale saved on awake.
	public void StopTween()
	{
		if (transform_space == TransformMode.normalLocal) 
		{
			transform.localScale = cachedScale;		
		} 
		else 
		{
			GetComponent<RectTransform>().localScale = cachedScale;
		}
	}
	
} // ! TweenScale
