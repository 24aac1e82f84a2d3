/*
 * Fades the RGB of a UI graphic between two colors while holding alpha at the from color's alpha.
 * OnEnable and StartTween paint from and arm a start delay. Update counts that delay down, moves
 * the color toward vto, and on arrival calls swapFromTwo to arm an end delay. Once that delay runs
 * out, swap either snaps back (loop) or exchanges the endpoints (pingpong modes), and the is_swap
 * flags keep one swap pending at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class TweenColor : MonoBehaviour, ITweens{

    /// <summary>
    /// Endpoint copies taken in Start and StartTween; swapFromTwo compares against clr_to because
    /// from and to themselves are exchanged by each pingpong swap.
    /// </summary>
    Color clr_from;
    Color clr_to;
    Vector3 vfrom;
    Vector3 vto;

    float ft_speed_multiplier;
    Vector3 vtCurrent;

    public float speed = 10f, delay_from_start = 0f, delay_from_end = 0f;
    public Color from = Color.white, to = Color.white;
    public TweenMode mode = TweenMode.pingpong;
    public TransformMode transform_space = TransformMode.rect;
    bool is_delay_end_executed = false, is_pingpong_at_end = false;
    float ft_temp_delay_from_end = 0f, ft_temp_delay_from_start = 0f;
    bool is_swap_funcion_called = false, is_swap_functon_executed= false;
    [HideInInspector]
    public bool is_movement_done = false;
    [HideInInspector]
    public bool is_first_move = true;
    
    MaskableGraphic uiElem;


    private Color cachedColor = Color.white;

    void Awake()
    {

        // Read before OnEnable paints the from color, so StopTween can restore the graphic's
        // authored color.
        cachedColor = GetComponent<MaskableGraphic>().color;

    }
    void OnEnable()
    {
        uiElem = GetComponent<MaskableGraphic>();

        uiElem.color = new Color(from.r, from.g, from.b, from.a);

        vfrom = new Vector3(from.r, from.g, from.b);
        vto = new Vector3(to.r, to.g, to.b);

        ft_speed_multiplier = 0.1f;
        SetupDelayEnd();
        is_pingpong_at_end = false;

        StartTween();
    }

    /// <summary>
    /// Alpha comes from from.a, so after a pingpong swap it follows the new start endpoint, which
    /// is the former to.
    /// </summary>
    void setTrans(Vector3 value)
    {
        uiElem.color = new Color(value.x, value.y, value.z, from.a);
    }

    Vector3 getTrans()
    {
        Color current = uiElem.color;
        Vector3 vcolor = new Vector3(current.r, current.g, current.b);

        return  vcolor;
    }

    void OnDisable()
    {
       
        uiElem = GetComponent<MaskableGraphic>();
        // StopTween runs right after and overwrites this with the Awake color, which is what the
        // graphic shows once disabled.
        uiElem.color =  new Color( from.r,from.g,from.b,from.a);
        StopTween();
    }


    // Use this for initialization
    void Start()
    {

        clr_from = from;
        clr_to = to;

    }
    public bool V3Equal(Vector3 a, Vector3 b)
    {
        float distance_from_start_to_end = GetV3Distance(a, b);
        // GetV3Distance returns the squared distance, so this threshold means an RGB gap under
        // 0.01.
        return distance_from_start_to_end < 0.0001f;
    }

    public float GetV3Distance(Vector3 a, Vector3 b)
    {
        return Vector3.SqrMagnitude(a - b);

    }

    public bool V4Equal(Vector4 a, Vector4 b)
    {
        return Vector4.SqrMagnitude(a - b) < 0.01;
    }

    public bool IsHalfWayDone4D(Vector4 a, Vector4 b, Vector4 c)
    {
        return (Vector4.SqrMagnitude(a - c) * 0.5 > Vector4.SqrMagnitude(b - c));
    }

    /// <summary>
    /// True once b is nearer c than half the squared span from a: a=(0,0,0), c=(1,0,0), b=(0.9,0,0)
    /// gives 0.5 &gt; 0.01. Equal endpoints give 0 &gt; 0, so matching colors never swap.
    /// </summary>
    public bool IsHalfWayDone(Vector3 a, Vector3 b, Vector3 c)
    {
        return (Vector3.SqrMagnitude(a - c) * 0.5 > Vector3.SqrMagnitude(b - c));
    }

    void swapFromTwo()
    {

        // Arrival frames that follow while a swap is pending return here and leave the running end
        // delay alone.
        if (is_swap_funcion_called)
            return;

        ft_temp_delay_from_end = delay_from_end;
        is_swap_funcion_called = true;
        is_swap_functon_executed = false;
        if (mode == TweenMode.pingpong || mode == TweenMode.pingpongOnce)
        {
            Vector3 vec = new Vector3(clr_to.r,clr_to.g,clr_to.b);
            // At the original to color the delay is cleared, so pingpong turns there at once and
            // spends delay_from_end only at the original from.
            if (V3Equal(vtCurrent, vec))
            {
                ft_temp_delay_from_end = 0f;
            }
        }

    }

    void swap()
    {
        if (mode == TweenMode.loop)
        {
           setTrans(vfrom);
            SetupDelayEnd();
        }
        else
        {
            // Exchanges from and to in place by sum and difference, alpha included; vfrom and vto
            // are rebuilt because Update steers toward vto.
            from = (from + to) ;
            to = (from - to);
            from = (from - to);
            vfrom = new Vector3(from.r, from.g, from.b);
            vto = new Vector3(to.r, to.g, to.b);
        }
        resetSwapCallFunc();
    }

    void resetSwapCallFunc()
    {
        is_swap_functon_executed = true;
        is_swap_funcion_called = false;
        ft_temp_delay_from_end = 0f;
    }


    public Color convertToColor(Vector4 v)
    {
        Color c = new Color(v.x,v.y,v.z,v.w);
        return c;
    }

    public Vector4 convertToVector4(Color c)
    {
        Vector4 vec = new Vector4(c.r, c.g, c.b, c.a);
        return vec;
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

                vtCurrent = new Vector3(uiElem.color.r,uiElem.color.g, uiElem.color.b);
                if (mode == TweenMode.once)
                {
                    // Lerp takes a fraction of the remaining gap, so the fade slows near vto:
                    // speed 10 and a 0.016 s frame give 10*0.1*0.016 = 0.016 of the gap per frame.
                    Vector3 vectorToReturn = Vector3.Lerp(vtCurrent, vto, speed * ft_speed_multiplier * Time.deltaTime);
                    uiElem.color = new Color(vectorToReturn.x, vectorToReturn.y, vectorToReturn.z,from.a);
                    // Tested on the color from before this frame's step; once set, Update stops
                    // changing the color.
                    if (V3Equal(vtCurrent, vto))
                    {
                        is_movement_done = true;
                    }
                }
                else if (mode == TweenMode.loop)
                {
                    Vector3 vectorToReturn = Vector3.Lerp(vtCurrent, vto, speed * ft_speed_multiplier * Time.deltaTime);
                    uiElem.color = new Color(vectorToReturn.x, vectorToReturn.y, vectorToReturn.z,  from.a);
                    // Both checks stay true while near the end, so swapFromTwo is called on
                    // several frames and its guard keeps only the first.
                    if (V3Equal(vtCurrent, vto) && IsHalfWayDone(vfrom, vtCurrent, vto))
                    {
                        swapFromTwo();
                    }
                }
                else if (mode == TweenMode.pingpong)
                {
                    Vector3 vectorToReturn = Vector3.Lerp(vtCurrent, vto, speed * ft_speed_multiplier * Time.deltaTime);
                    uiElem.color = new Color(vectorToReturn.x, vectorToReturn.y, vectorToReturn.z, from.a);
                    if (V3Equal(vtCurrent, vto) && IsHalfWayDone(vfrom, vtCurrent, vto))
                    {
                        swapFromTwo();
                    }
                }
                else if (mode == TweenMode.pingpongOnce)
                {
                    Vector3 vectorToReturn = Vector3.Lerp(vtCurrent, vto, speed * ft_speed_multiplier * Time.deltaTime);
                    uiElem.color = new Color(vectorToReturn.x, vectorToReturn.y, vectorToReturn.z, from.a);
                    // After the first turn is_first_move is false, so the return leg fades to the
                    // start color and stays there.
                    if (V3Equal(vtCurrent, vto) && IsHalfWayDone(vfrom, vtCurrent, vto) && is_first_move)
                    {
                        is_first_move = false;

                        swapFromTwo();
                    }
                }
            }

        }
    }
    /// <summary>
    /// Repaints from and rearms the start delay; the swap, movement and first-move flags keep their
    /// current values.
    /// </summary>
    public void StartTween()
    {
        uiElem = GetComponent<MaskableGraphic>();

        uiElem.color = new Color(from.r, from.g, from.b, from.a);

        vfrom = new Vector3(from.r, from.g, from.b);
        vto = new Vector3(to.r, to.g, to.b);

        ft_speed_multiplier = 0.1f;
        SetupDelayEnd();
        is_pingpong_at_end = false;


        clr_from = from;
        clr_to = to;

    }
    public void StopTween()
    {
        GetComponent<MaskableGraphic>().color = cachedColor;
    }

}
