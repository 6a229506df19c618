/*
 * On-screen pedal that EasyTouch gestures press, drawn as an IMGUI texture. A touch that starts
 * inside texRect claims its finger. Each held frame shrinks the texture toward
 * PlayerControlConfig.minScale, brightens it and sets OutputValue from 0 at full size to 1 at
 * minimum; LateUpdate reverses this once the finger lifts. OnGUI keeps one EasyTouch reserved area
 * matching the current texRect, and static events report press, hold and release.
 */
using UnityEngine;
public class MyPadelDrag : MonoBehaviour
{
	public delegate void ChangePadelHandler();
	public static event ChangePadelHandler OnTouchStart;
	public static event ChangePadelHandler OnTouchDown;
	public static event ChangePadelHandler OnTouchUp;
	
	private bool isEnable = true;
	public bool IsEnable
	{
		get { return isEnable;}
		set { isEnable = value;}
	}
	
	private float outputValue;
	public float OutputValue
	{
		get{ return outputValue;}
		set{ outputValue = value;}
	}
    public bool resetFingerExit = false;

    public bool showDebugArea = true;
    public bool isActivated = true;
    public int guiDepth = 0;

    /// <summary>
    /// Finger currently holding the pedal, or -1 when free.
    /// </summary>
    public int padelFingerIndex = -1;

    public float pointx = 0.5f;
    public float pointy = 0.5f;
    public float width = 1;
    public float height =1;
    public Texture2D padelTexture;
    private float textureScale = 1;
    private float texAlpha = 1f;//当前透明度
    public Rect texRect;
    /// <summary>
    /// Only drawn as the editor debug box; touches are tested against texRect.
    /// </summary>
    public Rect padelDragRect;
    Rect reservedRect;//当前保留的区域
    public bool isDraged = false;//当前手柄是否被拖动
    Color texColor;



	private float MaxY;//最高点

	private float fullHeight;
    private float currentScale;//当前大小
    void Awake()
    {
#region
		// textureScale is the width/height ratio of padelTexture, which must be assigned before
		// Awake.
		textureScale = (float)padelTexture.width / (float)padelTexture.height;
		texAlpha = PlayerControlConfig.minAlpha;
		setRect();//根据输入比例参数求得绘制最终区域
#endregion
	}
	/// <summary>
	/// Method form of the IsEnable setter.
	/// </summary>
	public void setEnable(bool b)
	{
		IsEnable = b;
	}
	
	/// <summary>
	/// Places the pedal center pointx dpi units from the right edge when the control direction is
	/// LEFT and from the left edge otherwise, the side opposite the wheel, and pointy units above
	/// the bottom; big screens double each factor. E.g. dpi 160, height 0.5, a square texture,
	/// pointx 1 and not LEFT give an 80 x 80 rect at x = 160 - 40 = 120.
	/// </summary>
	public void setRect(){
#region
	        float dpi = MathTools.dpi;
        if (MathTools.IsBigScreen())
        {
             
            texRect.height = height * dpi*2;
            texRect.width = textureScale * texRect.height;
			Debug.Log("pointx = "+ pointx );
            if (PlayerControlConfig.playerControlDirection == PlayerControlDirection.LEFT)
            {
                texRect.x = (Screen.width) - pointx * dpi*2 - texRect.width * 0.5f;
            }
            else
            {
                texRect.x = (pointx*2 * dpi) - texRect.width / 2;
            }
            texRect.y = (Screen.height) - pointy * dpi*2 - texRect.height * 0.5f;
        }
        else
        {

            texRect.height =height * dpi;
            texRect.width = texRect.height * textureScale;
            if (PlayerControlConfig.playerControlDirection == PlayerControlDirection.LEFT)
            {
                texRect.x = (Screen.width) - pointx * dpi - texRect.width / 2;
            }
            else
            {
                texRect.x = (pointx * dpi) - texRect.width / 2;
            }
            texRect.y = (Screen.height) - pointy * dpi - texRect.height / 2;
        }
        // padelDragRect is texRect grown by 1.2 about its center. MaxY and fullHeight record the
        // full-size bottom edge and height for the press animation.
        padelDragRect.width = texRect.width * 1.2f;
        padelDragRect.height = texRect.height * 1.2f;
        padelDragRect.x = texRect.x + (texRect.width - padelDragRect.width ) * 0.5f;
        padelDragRect.y = texRect.y + (texRect.height - padelDragRect.height) * 0.5f;
        MaxY = texRect.y + texRect.height;
        fullHeight = texRect.height;
        currentScale = 1;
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
            EasyTouch.RemoveReservedArea(reservedRect);
        }
#endregion
    }
	
	void On_TouchStart(Gesture gesture)
	{
	#region
        // texRect shrinks while pressed and regrows afterward, so during that time a touch on the
        // top strip of the full-size pedal misses. Listeners see isDraged already true.
        if (gesture.IsInRect(texRect, true) && IsEnable && isActivated)
        {
            padelFingerIndex = gesture.fingerIndex;
            isDraged = true;
            if(OnTouchStart != null)
            {
            	OnTouchStart();
            }
            
        }
	#endregion
	}
    
    void On_TouchDown(Gesture gesture)
    {
    #region
        if (IsEnable && isActivated && gesture.fingerIndex == padelFingerIndex)
        {
            if(OnTouchDown != null)
            {
            	OnTouchDown();
            }
            //透明度设置
            float delta = (PlayerControlConfig.maxAlpha - PlayerControlConfig.minAlpha) * Time.deltaTime * 5f;
            texAlpha += delta;
            if (texAlpha > PlayerControlConfig.maxAlpha)
            {
                texAlpha = PlayerControlConfig.maxAlpha;
            }
            //局部缩小
            float scaleDelta = (1 - PlayerControlConfig.minScale) * Time.deltaTime * 5f;
            currentScale -= scaleDelta;
            if (currentScale <= PlayerControlConfig.minScale)
            {
                currentScale = PlayerControlConfig.minScale;
            }
            //换算当前值
            outputValue = 1f - ((currentScale - PlayerControlConfig.minScale) / (PlayerControlConfig.maxScale - PlayerControlConfig.minScale));

            //当前比例
            //当前长度
            texRect.height = fullHeight * currentScale;//当前长度
            // With the defaults, output maps scale 1 to 0 and scale 0.8 to 1. y = MaxY - height
            // keeps the bottom edge fixed as the height shrinks.
            texRect.y = MaxY - texRect.height;
        }
    #endregion
    }

    void On_TouchUp(Gesture gesture)
    {
#region
        
        // Release is taken even when deactivated, so the finger is always freed. It zeroes the
        // output at once, and then LateUpdate eases it from the current scale as the pedal regrows.
        if (gesture.fingerIndex == padelFingerIndex)
        {
            if(OnTouchUp != null)
            	OnTouchUp();
            padelFingerIndex = -1;
            isDraged = false;//设置撒手状态
            //退出重置
            outputValue = 0;
        }
#endregion
    }

    void LateUpdate()
    {
#region
        // While released, alpha eases to minAlpha and scale back to maxScale, recomputing the
        // output each frame.
        if (!IsEnable) return;
        if (!isDraged)
        {
            //透明度设置
            if (texAlpha > PlayerControlConfig.minAlpha)
            {
                float delta = (PlayerControlConfig.maxAlpha - PlayerControlConfig.minAlpha) * Time.deltaTime * 5f;
                texAlpha -= delta;
                if (texAlpha < PlayerControlConfig.minAlpha)
                {
                    texAlpha = PlayerControlConfig.minAlpha;
                }
            }
            //局部缩小
            //局部缩小
            float scaleDelta = (1 - PlayerControlConfig.minScale) * Time.deltaTime * 5f;
            // E.g. from scale 0.8 with deltaTime 0.02 the scale becomes 0.82 and the output 0.9.
            currentScale += scaleDelta;
            if (currentScale >= PlayerControlConfig.maxScale)
            {
                currentScale = PlayerControlConfig.maxScale;
            }
            //换算当前值
            outputValue = 1f - ((currentScale - PlayerControlConfig.minScale) / (PlayerControlConfig.maxScale - PlayerControlConfig.minScale));

            //当前比例
            //当前长度
            texRect.height = fullHeight * currentScale;
            texRect.y = MaxY - texRect.height;
        }
#endregion
    }

    void OnGUI()
    {
    #region
        if (IsEnable)
        {
            // GUI.depth orders this control against other OnGUI scripts.
            GUI.depth = guiDepth;
            if (showDebugArea && Application.isEditor)//手柄可处理区域显示
            {
                GUI.Box(padelDragRect, string.Empty);
            }

            if (isActivated)
            {
                if (Application.isPlaying)
                {
                    // After the greyed-out value, reactivation lifts alpha back to at least
                    // minAlpha.
                    if (texAlpha < PlayerControlConfig.minAlpha)
                    {
                        texAlpha = PlayerControlConfig.minAlpha;
                    }
                    // The rect reserved last is removed first, so a single entry follows texRect
                    // as the pedal shrinks and regrows.
                    EasyTouch.RemoveReservedArea(reservedRect);
                    reservedRect = texRect;
                    EasyTouch.AddReservedArea(reservedRect);
                }
            }
            else
            {
                if (Application.isPlaying)
                {
                    // Deactivated: the pedal gets the greyed-out alpha and no reserved area.
                    texAlpha = PlayerControlConfig.NotActivatedAlpha;
                    EasyTouch.RemoveReservedArea(reservedRect);
                }
            }
            if (padelTexture)//在场景中实时绘制布局
            {
                // GUI.color is restored after drawing so the alpha does not tint later GUI.
                texColor = GUI.color;
                GUI.color = new Color(texColor.r, texColor.g, texColor.b, texAlpha);
                GUI.DrawTexture(texRect, padelTexture);
                GUI.color = texColor;
            }

        }
    #endregion
    }
    /// <summary>
    /// setRect restores the full-size rect and scale and the output is cleared, while finger
    /// ownership and alpha are kept.
    /// </summary>
    public void Reset()
    {
#region
        setRect();
        outputValue = 0f;
#endregion
    }

}
