/*
 * On-screen steering wheel drawn with IMGUI and turned by an EasyTouch drag. A touch that starts
 * inside both the 1.5x DragRect and the circle around the wheel center claims its finger. Each
 * held frame measures the unsigned angle the finger swept around that center and its direction,
 * accumulates it into wheelAngle clamped to ±wheelRotate, mirrors it onto the optional SteerWheel
 * transform and raises On_ChangeWheelAngle. Once the finger lifts, LateUpdate turns the wheel back
 * to zero. OnGUI both draws the rotated texture and computes the center point the touch handlers
 * use, so until the first GUI pass that center is (0, 0).
 */
using UnityEngine;
public class MyCarWheel : MonoBehaviour
{
	/// <summary>
	/// The second argument receives outputValue, a fraction in [-1, 1], not degrees.
	/// </summary>
	public delegate void ChangeGearHandler(RotateDirection rotateDirection, float angle);
	public static event ChangeGearHandler On_ChangeWheelAngle;

    private bool isEnable = true;
	public bool IsEnable
	{
		get { return isEnable;}
		set { 
				isEnable = value;
				// Disabling centers the angle, the 3D wheel and the output at once.
				if(value == false)
				{
					if (SteerWheel)
					{
						SteerWheel.Rotate(0, 0, -wheelAngle);
					}
					wheelAngle = 0;
					outputValue=0;
				}
		}
	}
	
	private float outputValue;
	public float OutputValue
    {
        get { return outputValue; }
        set { outputValue = value; }
    }
    public bool showDebugArea = true;
    public bool isActivated = true;
    public bool autoMaticRotary = true;
    public RotateDirection m_RotateDirection;
    /// <summary>
    /// Finger currently steering, or -1 when free.
    /// </summary>
    public int wheelIndex = -1;
    public float pointx = 1;
    public float pointy = 1;
    public float wheelRadius = 1;
    /// <summary>
    /// When true, drag frames count only while the finger stays inside the circle around the
    /// center; outside it the wheel holds still.
    /// </summary>
    public bool resetFingerExit = false;
    /// <summary>
    /// Maximum turn each way in degrees. outputValue is wheelAngle / wheelRotate, so 270 gives 0.5.
    /// </summary>
    public float wheelRotate = 540;

    private float texScale = 1;

    public int guiDepth = 0;

    Rect wheelRect = new Rect(0, 0, 0, 0);
    Rect DragRect = new Rect(0, 0, 0, 0);

    public Texture2D currentTexture;
    /// <summary>
    /// Center of DragRect in GUI coordinates (y down), written on each OnGUI. The handlers flip its
    /// y to compare it with gesture positions.
    /// </summary>
    private Vector2 wheelPivotPoint = Vector2.zero;
    /// <summary>
    /// Accumulated turn in degrees, negative when turned counterclockwise, kept within
    /// ±wheelRotate.
    /// </summary>
    private float wheelAngle = 0.0f;

    public bool isDraged;
    /// <summary>
    /// Finger position from the last processed frame; the next frame's swept angle is measured from
    /// it.
    /// </summary>
    private Vector2 prevPosition;

    public Transform SteerWheel;

    private float alpha = 0.6f;

    Color color;
    private float eachFrameRegenerationRate = 10;//每帧的转动角度值
    /// <summary>
    /// texScale is the texture's width/height ratio, so currentTexture must be assigned before
    /// Awake.
    /// </summary>
    void Awake()
    {
        texScale = (float)currentTexture.width / (float)currentTexture.height;
        setRect();
    }

    void Start()
    {
#region
#endregion
    }

    /// <summary>
    /// wheelRect is wheelRadius * dpi * 2 tall (4 on big screens). It is placed pointx dpi units
    /// from the left edge when the control direction is LEFT and from the right edge otherwise, and
    /// pointy units above the bottom. E.g. dpi 160, wheelRadius 1, a square texture, pointx =
    /// pointy = 1.5 and LEFT give a 320 x 320 rect at x = 240 - 160 = 80.
    /// </summary>
    public void setRect()
    {
        #region
        float dpi = MathTools.dpi;
        if (MathTools.IsBigScreen())
        {
            wheelRect.height = wheelRadius * dpi * 4;
            wheelRect.width = texScale * wheelRect.height;
            if (PlayerControlConfig.playerControlDirection == PlayerControlDirection.LEFT)
            {
                wheelRect.x = pointx * dpi * 2 - wheelRect.width * 0.5f;
            }
            else
            {
                wheelRect.x = Screen.width - pointx * dpi * 2 - wheelRect.width * 0.5f;
            }
            wheelRect.y = Screen.height - pointy * dpi * 2 - wheelRect.width * 0.5f;
        }
        else
        {
            wheelRect.height = wheelRadius * dpi * 2;
            wheelRect.width = texScale * wheelRect.height;
            if (PlayerControlConfig.playerControlDirection == PlayerControlDirection.LEFT)
            {
                wheelRect.x = pointx * dpi - wheelRect.width * 0.5f;
            }
            else
            {
                wheelRect.x = Screen.width - pointx * dpi - wheelRect.width * 0.5f;
            }
            wheelRect.y = Screen.height - pointy * dpi - wheelRect.width * 0.5f;
        }
        // DragRect is wheelRect grown by 1.5 about the same center: a 320 wide wheel gets 480,
        // shifted 80 left and up.
        DragRect.width = wheelRect.width * 1.5f;
        DragRect.height = wheelRect.height * 1.5f;
        DragRect.x = wheelRect.x + (wheelRect.width - DragRect.width) * 0.5f;
        DragRect.y = wheelRect.y + (wheelRect.height - DragRect.height) * 0.5f;

        #endregion
    }

    void OnEnable()
    {
        #region
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
        #endregion
    }

    void OnDisable()
    {
        #region
        UnsubscribeEvent();
        #endregion
    }

    void OnDestroy()
    {
        #region
        UnsubscribeEvent();
        #endregion
    }

    void UnsubscribeEvent()
    {
        #region
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
        if (Application.isPlaying)
        {
            EasyTouch.RemoveReservedArea(DragRect);
        }
        #endregion
    }

    void On_TouchStart(Gesture gesture)
    {
    #region
        // IsInRect checks the square DragRect, and the circle test then drops its corners. o is
        // the center flipped from GUI y-down into gesture coordinates, and r is half the DragRect
        // width, floored. With width 480, r = 240, so a touch 150 right and 150 up of center
        // (squared distance 45000 < 57600) is accepted.
        if (gesture.IsInRect(DragRect, true) && IsEnable && isActivated)
        {
        	//以方向盘为圆心，以拖动区域宽度的一半为半径构造一个圆方便判断某个区域是否落在这个圆上
			Vector2 o = new Vector2(wheelPivotPoint.x, Screen.height - wheelPivotPoint.y);
			float r = Mathf.Floor(DragRect.width/2);
			
			if ((gesture.position - o).sqrMagnitude < r * r)
			{			
				wheelIndex = gesture.fingerIndex;
				isDraged = true;
				prevPosition = gesture.position; //记录手指按下时的位置
			}
        }
    #endregion
    }

    void On_TouchDown(Gesture gesture)
    {
    #region
        if (IsEnable  && isActivated) 
        {
        	//以方向盘为圆心，以拖动区域宽度的一半为半径构造一个圆方便判断某个区域是否落在这个圆上
			Vector2 o = new Vector2(wheelPivotPoint.x, Screen.height - wheelPivotPoint.y);
			float r = Mathf.Floor(DragRect.width/2);
            // Only the claiming finger steers; down events from other fingers are ignored.
            if (gesture.fingerIndex == wheelIndex)
            {
                // This means: inside the circle, or resetFingerExit off. When the finger is
                // outside with resetFingerExit on, prevPosition is not updated, so the next inside
                // frame measures from the last inside point.
                if ((((gesture.position - o).sqrMagnitude < r * r) && resetFingerExit) || !resetFingerExit)
                {
                    //透明度设置
                    float delta = (PlayerControlConfig.maxAlpha - PlayerControlConfig.minAlpha) * Time.deltaTime * 5f;
                    alpha += delta;
                    if (alpha > PlayerControlConfig.maxAlpha)
                    {
                        alpha = PlayerControlConfig.maxAlpha;
                    }

                    // angle is unsigned, from 0 to 180; the cross-product test supplies its sign.
                    angle = getAngleByPt(prevPosition, gesture.position);
                    isCounterClockwise = judgeConterClockWise(wheelPivotPoint, prevPosition, gesture.position);
                    // Transform.Rotate is relative, so the old wheelAngle is undone first and the
                    // new one applied after. This leaves SteerWheel's z turn equal to wheelAngle
                    // from its rest pose.
                    if (SteerWheel)
                    {
                        SteerWheel.Rotate(0, 0, -wheelAngle);
                    }
                    if (isCounterClockwise)
                    {
                        //逆时针转动
                        //转动角度为负
                        if (wheelAngle - angle >= -wheelRotate)
                        {
                            wheelAngle = wheelAngle - angle;
                        }
                        else
                        {
                            wheelAngle = -wheelRotate;
                        }
                    }
                    else
                    {
                        //顺时针转动
                        if (wheelAngle + angle <= wheelRotate)
                        {
                            wheelAngle = wheelAngle + angle;
                        }
                        else
                        {
                            wheelAngle = wheelRotate;
                        }
                    }
                    if (SteerWheel)
                    {
                        SteerWheel.Rotate(0, 0, wheelAngle);
                    }

                    // Direction updates only for sweeps above 0.1 degrees, so a finger held nearly
                    // still keeps the last direction.
                    if (angle > 0.1f)
                    {
                        if (isCounterClockwise)
                        {
                            m_RotateDirection = RotateDirection.Left;
                        }
                        else
                        {
                            m_RotateDirection = RotateDirection.Right;
                        }
                    }
                    //安装当前角度换算
                    outputValue = wheelAngle / wheelRotate;

					// Raised on every processed drag frame, even when the clamp left the value
					// unchanged.
					if(On_ChangeWheelAngle != null)
						On_ChangeWheelAngle(m_RotateDirection,outputValue);
                    prevPosition = gesture.position; //更新上一个手指记录
                }
            }
        }
    #endregion
    }

    void On_TouchUp(Gesture gesture)
    {
    #region
        // Release is taken even when deactivated, so the finger is always freed.
        if (gesture.fingerIndex == wheelIndex)
        {
            wheelIndex = -1;
            isDraged = false;
        }
    #endregion
    }
    /// <summary>
    /// Scratch fields shared by On_TouchDown and getAngleByPt; getAngleByPt writes angle itself as
    /// well as returning it.
    /// </summary>
    float angle;
    bool isCounterClockwise;

    #region 顺时针逆时针
    Vector2 pointOA;
    Vector2 pointOB;
    float sqrtOA;
    float sqrtOB;
    float cosAngle;
    float lengthProduct;
    #endregion

    void LateUpdate()
    {
    #region
        // While released, alpha fades toward minAlpha and the wheel turns back to 0.
        if (!IsEnable) return;
        if (!isDraged)
        {
            //透明度设置
            if (alpha > PlayerControlConfig.minAlpha)
            {
                float delta = (PlayerControlConfig.maxAlpha - PlayerControlConfig.minAlpha) * Time.deltaTime * 5f;
                alpha -= delta;
                if (alpha < PlayerControlConfig.minAlpha)
                {
                    alpha = PlayerControlConfig.minAlpha;
                }
            }

            if (SteerWheel)
            {
                SteerWheel.Rotate(0, 0, -wheelAngle);
            }

            // 1080 degrees per second: at deltaTime 0.02 that is 21.6 degrees a frame, so a full
            // 540 turn returns in 0.5 s. A step that would cross zero snaps to 0 instead.
            eachFrameRegenerationRate = 1080 * Time.deltaTime;
            if (wheelAngle < 0)
            {
                if (wheelAngle + eachFrameRegenerationRate > 0)
                {
                    wheelAngle = 0;
                }
                else
                {
                    wheelAngle += eachFrameRegenerationRate;
                    // Returning from a negative angle moves the wheel clockwise, so direction
                    // reports Right; the positive case reports Left.
                    m_RotateDirection = RotateDirection.Right;
                }
            }
            else if (wheelAngle > 0)
            {
                if (wheelAngle - eachFrameRegenerationRate < 0)
                {
                    wheelAngle = 0;
                }
                else
                {
                    wheelAngle -= eachFrameRegenerationRate;
                    m_RotateDirection = RotateDirection.Left;
                }
            }
            if (SteerWheel)
            {
                SteerWheel.Rotate(0, 0, wheelAngle);
            }

            //安装当前角度换算
            outputValue = wheelAngle / wheelRotate;

			// Raised on every released frame, including when the wheel is already at 0.
			if(On_ChangeWheelAngle != null)
				On_ChangeWheelAngle(m_RotateDirection,outputValue);
        }
    #endregion
    }
	
	

    void OnGUI()
    {
    #region
        if (IsEnable)
        {
            GUI.depth = guiDepth;
            if (currentTexture != null)
            {
                if (showDebugArea && Application.isEditor)//手柄可处理区域显示
                {
                    GUI.Box(DragRect, string.Empty);
                }

                if (currentTexture != null)
                {
                    if (isActivated)
                    {
                        if (Application.isPlaying)
                        {
                            // While activated, alpha is kept at minAlpha or above; deactivation
                            // forces the greyed-out alpha instead.
                            if (alpha < PlayerControlConfig.minAlpha)
                            {
                                alpha = PlayerControlConfig.minAlpha;
                            }
                        }
                    }
                    else
                    {
                        if (Application.isPlaying)
                        {
                            alpha = PlayerControlConfig.NotActivatedAlpha;
                        }
                    }

                    //以方向盘为中心
                    wheelPivotPoint = new Vector2(DragRect.x + Mathf.Floor(DragRect.width / 2), DragRect.y + Mathf.Floor(DragRect.height / 2));

                    // wheelPivotPoint, just set to the DragRect center with halves floored, is the
                    // same point the touch handlers use. In GUI's y-down space a positive angle
                    // turns the texture clockwise on screen, matching the sign the drag gives. The
                    // inverse call at the end restores the GUI matrix for later drawing.
                    GUIUtility.RotateAroundPivot(wheelAngle, wheelPivotPoint);

                    color = GUI.color;
                    GUI.color = new Color(color.r, color.g, color.b, alpha);
                    GUI.DrawTexture(wheelRect, currentTexture);
                    GUI.color = color;

                    GUIUtility.RotateAroundPivot(-wheelAngle, wheelPivotPoint);
                }
            }
        }
        else
        {
            // While disabled, DragRect is removed from EasyTouch's reserved areas on each GUI
            // call.
            EasyTouch.RemoveReservedArea(DragRect);
        }
    #endregion
    }
    /// <summary>
    /// Builds vectors from the center (y flipped to gesture coordinates) to both points and returns
    /// the angle between them in degrees, 0 to 180, from the acos of the normalized dot product. A
    /// zero-length vector returns 0. The clamp stops rounding from pushing the cosine past ±1,
    /// where Acos gives NaN. E.g. (100, 0) and (0, 100) give cos 0, so the result is 90.
    /// </summary>
    private float getAngleByPt(Vector2 ptCache, Vector2 ptNow)
    {
        #region
        pointOA.x = ptCache.x - wheelPivotPoint.x;
        pointOA.y = ptCache.y - (Screen.height - wheelPivotPoint.y);
        pointOB.x = ptNow.x - wheelPivotPoint.x;
        pointOB.y = ptNow.y - (Screen.height - wheelPivotPoint.y);
        sqrtOA = 0;
        sqrtOB = 0;
        if (pointOA.x != 0 || pointOA.y != 0)
            sqrtOA = Mathf.Sqrt(Mathf.Pow(pointOA.x, 2) + Mathf.Pow(pointOA.y, 2));
        if (pointOB.x != 0 || pointOB.y != 0)
            sqrtOB = Mathf.Sqrt(Mathf.Pow(pointOB.x, 2) + Mathf.Pow(pointOB.y, 2));
        lengthProduct = sqrtOA * sqrtOB;
        if (lengthProduct == 0)
        {
            return 0;
        }
        cosAngle = (pointOA.x * pointOB.x + pointOA.y * pointOB.y) / lengthProduct;
        if (cosAngle > 1)
            cosAngle = 1;
        if (cosAngle < -1) cosAngle = -1;
        angle = Mathf.Acos(cosAngle);
        angle = angle * 180 / Mathf.PI;
        return angle;
        #endregion
    }
    /// <summary>
    /// 顺时针为false
    /// </summary>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <param name="p3"></param>
    /// <returns></returns>
    private bool judgeConterClockWise(Vector2 p1, Vector2 p2, Vector2 p3)
    {
        // p1 is the GUI-space center passed by value, so flipping its y here leaves
        // wheelPivotPoint unchanged. direction is the z of the cross product of (p3 - p2) and (p1
        // - p2): with the center at (0, 0), p2 (100, 0) and p3 (100, 10) it is 0 - 10 * -100 =
        // 1000, positive, so the result is true (counterclockwise). Zero, the collinear case, also
        // returns true.
        p1.y = Screen.height - p1.y;
        float direction = ((p3.x - p2.x) * (p1.y - p2.y)) - ((p3.y - p2.y) * (p1.x - p2.x));
        if (direction < 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// SteerWheel's turn is undone before wheelAngle is zeroed, since the transform only takes
    /// relative rotations. This also frees the finger and recomputes the rects.
    /// </summary>
    public void Reset()
    {
#region
        if (SteerWheel)
		{
			SteerWheel.Rotate(0, 0, -wheelAngle);
		}
        wheelIndex = -1;
        isDraged = false;
        wheelAngle = 0.0f;
        setRect();
        outputValue = 0f;
#endregion
    }
}
