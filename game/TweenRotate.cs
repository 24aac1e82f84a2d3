/*
 * Rotates a transform between two Euler-angle endpoints by spherical interpolation of quaternions.
 * OnEnable and StartTween build qt_from and qt_to from the public vectors, set the rotation to
 * qt_from and record pos_from and pos_to. Update counts down the start delay, slerps localRotation
 * toward qt_to, and tests arrival by comparing range-corrected Euler angles with to. On arrival
 * swapFromTwo arms an end delay. After that delay, swap either snaps back to qt_from (loop) or
 * exchanges both the quaternion and Euler endpoints (pingpong modes).
 */
using UnityEngine;
using UnityEngine.UI;

public class TweenRotate : MonoBehaviour, ITweens {
    Quaternion qt_from;
    Quaternion qt_to;
    public float speed = 10f, delay_from_start = 1f, delay_from_end = 1f;
    public Vector3 from = new Vector3(0, 0, 0), to = new Vector3(0, 0, 0);
    public TweenMode mode = TweenMode.loop;

    float ft_speed_multiplier;
    float ft_temp_delay_from_end =0f, ft_temp_delay_from_start=0f;

    bool is_delay_end_executed = false, is_pingpong_at_end = false;
    
    bool is_swap_funcion_called = false, is_swap_functon_executed = false;
    bool is_first_move = true;

    /// <summary>
    /// Recorded in StartTween; getTransEuler uses them as the angle range, so they are set before
    /// the first Update.
    /// </summary>
    Vector3 pos_from;
    Vector3 pos_to;
    public TransformMode transform_space;



    bool is_movement_done = false;
    private Quaternion cachedRotation;

    void Awake()
    {
        if (transform_space == TransformMode.normalLocal)
        {
            cachedRotation = transform.localRotation;
        }
        else
        {
            // Both branches read the same local rotation, the rect branch through the
            // RectTransform component.
            cachedRotation = GetComponent<RectTransform>().localRotation;
        }
    }


    void setTrans(Quaternion value)
    {
        if (transform_space == TransformMode.normalLocal)
        {
            transform.localRotation = value;
        }
        else if (transform_space == TransformMode.rect)
        {
            GetComponent<RectTransform>().localRotation = value;
        }
    }

    Quaternion getTrans()
    {
        Quaternion v = new Quaternion();
        if (transform_space == TransformMode.normalLocal)
        {
            v = transform.localRotation;
        }
        else if (transform_space == TransformMode.rect)
        {
            v = GetComponent<RectTransform>().localRotation;
        }

        return v;
    }


    Vector3 getTransEuler()
    {
        // eulerAngles reports 0 to 360, so each axis is shifted into the from-to span before it is
        // compared with targets that may be negative.
        Vector3 euler = getTrans().eulerAngles;
        euler = new Vector3(rangeConverter(euler.x, pos_from.x, pos_to.x), rangeConverter(euler.y, pos_from.y, pos_to.y), rangeConverter(euler.z, pos_from.z, pos_to.z));
        return euler;
    }

    /// <summary>
    /// Orders the bounds, then adds or subtracts 360 once: for a range 0 to -90 a reported 300 is
    /// above 0 and becomes -60, while 10 in a range 0 to 270 stays 10.
    /// </summary>
    float rangeConverter(float val, float min, float max)
    {
        if (min > max)
        {
            float temp = min;
            min = max;
            max = temp;
        }
        if (val < min)
        {
            val = val + 360f;
        }

        if (val > max)
        {
            val = val - 360f;
        }

        return val;
    }


    void OnEnable()
    {

        qt_from = Quaternion.Euler(from);
        qt_to = Quaternion.Euler(to);
        setTrans(qt_from);

        ft_speed_multiplier = 0.25f;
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
        // StopTween right after replaces this with the rotation read in Awake, which is what
        // remains while disabled.
        setTrans(qt_from);
        StopTween();
    }


    // Use this for initialization
    void Start()
    {

        resetSwapCallFunc();

        pos_from = from;
        pos_to = to;


    }

    public bool V3Equal(Vector3 a, Vector3 b)
    {
        float distance_from_start_to_end = GetV3Distance(a, b);
        // GetV3Distance here is the true Euclidean length, so Euler vectors within about 5 degrees
        // count as equal.
        return distance_from_start_to_end < 5.01f;
    }

    public float GetV3Distance(Vector3 a, Vector3 b)
    {
        return Mathf.Sqrt(((a.x - b.x) * (a.x - b.x)
         + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z)));

    }

    public bool IsHalfWayDone(Vector3 a, Vector3 b, Vector3 c)
    {
       // Always true, so the arrival tests in Update depend on V3Equal alone.
       return true;
    }

    void swapFromTwo()
    {

        // While a swap is pending, repeated arrival frames return here and leave the end delay
        // running.
        if (is_swap_funcion_called)
            return;

        ft_temp_delay_from_end = delay_from_end;
        is_swap_funcion_called = true;
        is_swap_functon_executed = false;
        if (mode == TweenMode.pingpong || mode == TweenMode.pingpongOnce)
        {

            // Compares the range-converted angles, so negative targets match too.
            if (V3Equal(getTransEuler(), pos_to))
            {
                // Near the original to the turn is immediate, so the pause is spent only at the
                // original from.
                ft_temp_delay_from_end = 0;
            }
            else
            {
                // qt_to is the current target here, so the snap completes the slerp before the end
                // delay is counted down.
                if (transform_space == TransformMode.normalLocal)
                {
                    // At the start side, the rotation snaps onto that end.
                    transform.localRotation = qt_to;
                }
                else
                {
                    GetComponent<RectTransform>().localRotation = qt_to;
                }
            }
        }


    }

    void swap()
    {
        if (mode == TweenMode.loop)
        {
            // Loop leaves qt_from unchanged and reruns the start delay before rotating again.
            setTrans(qt_from);
            SetupDelayEnd();
        }
        else
        {
            // Quaternions and Euler vectors are swapped together because the slerp aims at qt_to
            // while the arrival test compares with to.
            Quaternion temp_qt = qt_from;
            qt_from = qt_to;
            qt_to = temp_qt;


            // Exchanges the vectors in place by sum and difference.
            from = (from + to);
            to = (from - to);
            from = (from - to);

    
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
        else {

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

                float dist_ftt = GetV3Distance(from,to);
                float dist_itt = GetV3Distance(getTransEuler(),to);
                float str = 1;
                float val = (((dist_ftt - dist_itt) /dist_ftt)*str);
                val = 1;


                if (mode == TweenMode.once)
                {
                    // Once mode slerps by speed*dt without the 0.25 multiplier: speed 10 and a
                    // 0.016 s frame cover 0.16 of the remaining angle per frame. Every mode writes
                    // transform.localRotation directly, whatever transform_space is.
                    transform.localRotation = Quaternion.Slerp(transform.localRotation, qt_to, (speed * Time.deltaTime*val));

                    if (V3Equal(getTransEuler(), to))
                    {
                        is_movement_done = true;
                    }
                }
                else if (mode == TweenMode.loop)
                {
                    // The other modes use speed*0.25*dt, 0.04 of the remaining angle per frame at
                    // speed 10 and 0.016 s, so the turn slows as it nears qt_to.
                    transform.localRotation = Quaternion.Slerp(transform.localRotation, qt_to, (speed * ft_speed_multiplier * Time.deltaTime * val));
                    if (V3Equal(getTransEuler(), to) && IsHalfWayDone(from, getTransEuler(), to))
                    {
                        swapFromTwo();
                    }
                }

                else if (mode == TweenMode.pingpongOnce)
                {
                    transform.localRotation = Quaternion.Slerp(transform.localRotation, qt_to, (speed * ft_speed_multiplier * Time.deltaTime * val));
                    // After the first turn is_first_move is false, so the return leg ends at the
                    // start rotation and stays.
                    if (V3Equal(getTransEuler(), to) && IsHalfWayDone(from, getTransEuler(), to) && is_first_move)
                    {
                        is_first_move = false;
                        swapFromTwo();
                    }
                }
                else if (mode == TweenMode.pingpong)
                {
                    transform.localRotation = Quaternion.Slerp(transform.localRotation, qt_to, (speed * ft_speed_multiplier * Time.deltaTime * val));

                    if (V3Equal(getTransEuler(), to) && IsHalfWayDone(from, getTransEuler(), to))
                    {
                        swapFromTwo();
                    }
                }
            }

        }
    }

    /// <summary>
    /// Rebuilds both quaternions from the current public vectors and resets all run flags, so it
    /// restarts any mode from from.
    /// </summary>
    public void StartTween()
    {

        qt_from = Quaternion.Euler(from);
        qt_to = Quaternion.Euler(to);
        setTrans(qt_from);

        ft_speed_multiplier = 0.25f;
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
        if (transform_space == TransformMode.normalLocal)
        {
            transform.localRotation = cachedRotation;
        }
        else
        {
            GetComponent<RectTransform>().localRotation = cachedRotation;
        }
    }
}
