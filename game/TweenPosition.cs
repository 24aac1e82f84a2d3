/*
 * Moves a transform in a straight line between two points, in localPosition or
 * RectTransform.anchoredPosition according to transform_space. Update counts down the start delay,
 * steps toward to at a constant speed, and on arrival calls swapFromTwo to arm an end delay. When
 * that delay runs out, swap either snaps back to from (loop, which also fires OnFinishOnceCycle)
 * or exchanges the endpoints (pingpong modes). pos_from and pos_to keep the endpoints as they were
 * at StartTween so OnDisable can undo the exchanges.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class TweenPosition : MonoBehaviour, ITweens {

    [Serializable]
    public class TweenPositionEvent : UnityEvent {};

    public TweenPositionEvent OnFinishOnceCycle;

    Vector3 pos_from;
    Vector3 pos_to;
    public TransformMode transform_space;
    public float speed = 10f, delay_from_start = 1f, delay_from_end = 1f;
    public Vector3 from = new Vector3(0,0,0), to = new Vector3(0,0,0);
    public TweenMode mode = TweenMode.loop;

    bool is_delay_end_executed = false, is_pingpong_at_end = false;
    float ft_temp_delay_from_end = 0f, ft_temp_delay_from_start = 0f;
    bool is_swap_funcion_called = false, is_swap_functon_executed = false;
    bool is_movement_done = false;
    float ft_speed_multiplier;
    bool is_first_move = true;
    /// <summary>
    /// Read in Awake, before OnEnable moves the object to from, so StopTween can put it back.
    /// </summary>
    private Vector3 cachedPosition = new Vector3();

    void Awake()
    {
        if (transform_space == TransformMode.normalLocal)
        {
            cachedPosition = transform.localPosition;
        }
        else
        {
            cachedPosition = GetComponent<RectTransform>().anchoredPosition;
        }
    }

    void setTrans(Vector3 value)
    {
        // Only normalLocal and rect are handled; for another value setTrans writes nothing and
        // getTrans returns zero.
        if (transform_space == TransformMode.normalLocal)
        {
            transform.localPosition = value;
        }
        else if (transform_space == TransformMode.rect)
        {
            GetComponent<RectTransform>().anchoredPosition = value;
        }
    }

    Vector3 getTrans()
    {
        Vector3 v = new Vector3(0, 0, 0);
        if (transform_space == TransformMode.normalLocal)
        {
            v = transform.localPosition;
        }
        else if (transform_space == TransformMode.rect)
        {
            v = GetComponent<RectTransform>().anchoredPosition;
        }

        return v;
    }
    void OnEnable()
    {
        setTrans(from);

        ft_speed_multiplier = 5f;
        SetupDelayEnd();
        is_pingpong_at_end = false;

        StartTween();
    }

    /// <summary>
    ///  called when the object is not in use. so i resetting the position 
    /// </summary>
    void OnDisable()
    {
        // Pingpong turns swap the endpoints; the next enable starts from those set at the start.
        from = pos_from; to = pos_to;
        // StopTween then overwrites this with the Awake position, which is where the object rests
        // while disabled.
        setTrans(from);
        StopTween();
    }


    // Use this for initialization
    void Start()
    {

        // Clears the swap flags before the first Update; pos_from and pos_to get the values
        // StartTween already recorded in OnEnable.
        resetSwapCallFunc();
        pos_from = from;
        pos_to = to;

    }

    public bool V3Equal(Vector3 a, Vector3 b)
    {
        // Squared distance, so points within about 1.005 units count as equal; the arrival test
        // can pass that far short of to, and movement keeps going during the end delay.
        return Vector3.SqrMagnitude((a - b)) < 1.01;
    }

    public bool IsHalfWayDone(Vector3 a, Vector3 b, Vector3 c)
    {
        // True when b is nearer c than half the squared span from a: a=(0,0,0), c=(10,0,0),
        // b=(9,0,0) gives 50 > 1. Equal endpoints give 0 > 0, so no swap happens.
        return (Vector3.SqrMagnitude(a - c) * 0.5 > Vector3.SqrMagnitude(b - c));
    }

    void swapFromTwo()
    {

        if (is_swap_funcion_called)
            return;

        ft_temp_delay_from_end = delay_from_end;
        is_swap_funcion_called = true;
        is_swap_functon_executed = false;
        if (mode == TweenMode.pingpong || mode == TweenMode.pingpongOnce)
        {
            // Arriving at the original to clears the delay, so pingpong turns there at once and
            // waits delay_from_end only at the original from.
            if (V3Equal(getTrans(), pos_to))
            {
                ft_temp_delay_from_end = 0f;
            }

        }

    }

    void resetPositionCall()
    {
    }

    void resetToStartPos()
    {
    }
    void swap()
    {
        if (mode == TweenMode.loop)
        {
            // Loop jumps back to from and reruns the start delay, so each cycle pauses
            // delay_from_end at to and then delay_from_start at from.
            setTrans(from);
            SetupDelayEnd();
        }
        else
        {
            // Swaps the public endpoints in place, so the inspector values change direction after
            // each pingpong turn until OnDisable puts them back.
            from = from + to;
            to = from - to;
            from = from - to;
        }
        resetSwapCallFunc();
    }

    void resetSwapCallFunc()
    {
        is_swap_functon_executed = true;
        is_swap_funcion_called = false;
        ft_temp_delay_from_end = 0f;
    }

    public void setTransformWIthMode()
    {
    }

    void SetupDelayEnd()
    {
        is_delay_end_executed = false;
        ft_temp_delay_from_start = delay_from_start;

    }
    void Update()
    {

        if (!is_delay_end_executed)
        {
            ft_temp_delay_from_start -= Time.deltaTime;
            if (ft_temp_delay_from_start < 0)
            {
                is_delay_end_executed = true;
            }
        }
        else
        {

            if (is_swap_funcion_called && !is_swap_functon_executed)
            {
                ft_temp_delay_from_end -= Time.deltaTime;
                if (ft_temp_delay_from_end < 0)
                {
                    swap();
                }
            }

            if (!is_movement_done)
            {
                if (mode == TweenMode.once)
                {
                    // MoveTowards steps a fixed distance and never overshoots: speed 10,
                    // multiplier 5 and a 0.016 s frame move 0.8 units per frame.
                    setTrans(Vector3.MoveTowards(getTrans(), to, speed * ft_speed_multiplier * Time.deltaTime));
                    if (V3Equal(getTrans(), to))
                    {
                        is_movement_done = true;
                    }
                }
                else if (mode == TweenMode.loop)
                {
                    setTrans(Vector3.MoveTowards(getTrans(), to, speed * ft_speed_multiplier * Time.deltaTime));
                    // The pending-swap check stops the frames inside the end delay from firing the
                    // event again.
                    if (V3Equal(getTrans(), to) && IsHalfWayDone(from, getTrans(), to) && !is_swap_funcion_called)
                    {
                        // Invoked once a cycle, with no null check; the event field must be assigned.
                        OnFinishOnceCycle.Invoke();
                        swapFromTwo();
                    }
                }
                else if (mode == TweenMode.pingpong)
                {
                    setTrans(Vector3.MoveTowards(getTrans(), to, speed * ft_speed_multiplier * Time.deltaTime));
                    if (V3Equal(getTrans(), to) && IsHalfWayDone(from, getTrans(), to))
                    {
                        swapFromTwo();
                    }
                }
                else if (mode == TweenMode.pingpongOnce)
                {
                    setTrans(Vector3.MoveTowards(getTrans(), to, speed * ft_speed_multiplier * Time.deltaTime));
                    // With is_first_move false after the first turn, the return leg ends at the
                    // start point and stays.
                    if (V3Equal(getTrans(), to) && IsHalfWayDone(from, getTrans(), to) && is_first_move)
                    {
                        is_first_move = false;
                        swapFromTwo();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Restarts any mode from from by resetting the movement, first-move and swap flags. pos_from
    /// and pos_to take the current from and to, which are the swapped ones if called mid-pingpong.
    /// </summary>
    public void StartTween()
    {
        setTrans(from);

        ft_speed_multiplier = 5f;
        SetupDelayEnd();
        is_pingpong_at_end = false;
        resetSwapCallFunc();
        is_movement_done = false;
        is_first_move = true;

        pos_from = from;
        pos_to = to;

    }
    public void StopTween()
    {
        // Same split as Awake, so the cached value goes back to the property it was read from.
        if (transform_space == TransformMode.normalLocal)
        {
            transform.localPosition = cachedPosition;
        }
        else
        {
            GetComponent<RectTransform>().anchoredPosition = cachedPosition;
        }
    }
}
