/*
 * On-screen brake pedal drawn with IMGUI and driven by EasyTouch gestures. setRect lays out the
 * texture rect from dpi-based offsets and a 1.2x touch rect around it. A touch that starts in the
 * touch rect claims its finger. Each held frame shrinks the texture toward
 * PlayerControlConfig.minScale and brightens it, and LateUpdate eases both back once the finger
 * lifts. OutputValue maps the current scale to 0 at full size and 1 when fully pressed.
 */
using UnityEngine;

public class MyCarBrake : MonoBehaviour
{
	/// <summary>
	/// The events are static, so one subscription hears every brake instance.
	/// </summary>
	public delegate void ChangeBrakeHandler();
	public static event ChangeBrakeHandler OnTouchStart;
	public static event ChangeBrakeHandler OnTouchDown;
	public static event ChangeBrakeHandler OnTouchUp;
	
	private bool isEnable = true;
	public bool IsEnable
	{
		get { return isEnable;}
		set { isEnable = value;}
	}
	
	private float outputValue;
	public float OutputValue
	{
		get {  return outputValue;}
		set {  outputValue = value; }
	}
    public bool isDraged;
    //———————输入参数——————

    public float pointx = 0f;
    public float pointy = 0f;
    public float brakeWidth = 0f;
    public float brakeHeight = 0f;
    public Texture2D brakeCurrentTexture;
    public int guiDepth = 0;

    public bool showDebugArea = true;
    public bool isActivated = true;

    /// <summary>
    /// Finger currently holding the brake, or -1 when free; On_TouchDown and On_TouchUp act only on
    /// this finger.
    /// </summary>
    public int brakeFingerIndex = -1;
    Color texColor;

    public float textureScale = 1;
	/// <summary>
	/// Bottom edge of the full-size texture. It stays fixed, so pressing lowers the top edge while
	/// the bottom stays put.
	/// </summary>
	private float MaxY;//最高点
	private float fullHeight;
    private float currentScale;//当前大小
    private float texAlpha = 1f;//当前透明度

    public Rect texRect = new Rect(0, 0, 0, 0);
    private Rect brakeRect = new Rect(0, 0, 0, 0);

	/// <summary>
	/// textureScale is the texture's width/height ratio, so brakeCurrentTexture must be assigned
	/// before Awake. texAlpha starts at the idle alpha.
	/// </summary>
	void Awake ()
	{
		textureScale = (float)brakeCurrentTexture.width / (float)brakeCurrentTexture.height;
		texAlpha = PlayerControlConfig.minAlpha;
		setRect();
    }
	
	/// <summary>
	/// Centers texRect pointx and pointy dpi units from the right and bottom edges, in GUI
	/// coordinates with y down; the big-screen branch doubles each offset and the height. E.g. dpi
	/// 160, brakeHeight 0.5, pointx = pointy = 1 and a 1:2 texture on 1920x1080 give height 80,
	/// width 40, x = 1920 - 160 - 20 = 1740 and y = 1080 - 160 - 40 = 880.
	/// </summary>
	public void setRect(){
#region

        float dpi = MathTools.dpi;
        if (MathTools.IsBigScreen())
        {
             
            texRect.height =brakeHeight * dpi*2;
            texRect.width = textureScale * texRect.height;
            texRect.x = (Screen.width) - pointx * dpi*2 - texRect.width * 0.5f;
            texRect.y = (Screen.height) - pointy * dpi*2 - texRect.height / 2;
        }
        else
        {
			texRect.height =brakeHeight * dpi;
            texRect.width = textureScale * texRect.height;
			Debug.Log("pointx = "+ pointx + "   pointy = " + pointy);
            texRect.x = (Screen.width) - pointx * dpi - texRect.width * 0.5f;
            texRect.y = (Screen.height) - pointy * dpi - texRect.height / 2;
        }
        // brakeRect is texRect grown by 1.2 about the same center, giving a larger touch target: a
        // 40 wide rect becomes 48 wide and is shifted 4 left.
        brakeRect.width = texRect.width * 1.2f;
        brakeRect.height = texRect.height * 1.2f;
        brakeRect.x = texRect.x + (texRect.width - brakeRect.width) * 0.5f;
        brakeRect.y = texRect.y + (texRect.height - brakeRect.height) * 0.5f;
        // Restores the press animation to full size, which Reset relies on.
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

    /// <summary>
    /// Removing a handler that is not subscribed does nothing for a C# event, so the second call
    /// from OnDestroy leaves the subscriptions unchanged.
    /// </summary>
    void UnsubscribeEvent()
    {
#region
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
        if (Application.isPlaying)
        {
            EasyTouch.RemoveReservedArea(brakeRect);
        }
#endregion
    }

    void On_TouchStart(Gesture gesture)
    {
#region
        // Only a touch that starts inside the enlarged brakeRect claims the brake. Listeners run
        // before brakeFingerIndex and isDraged are set.
        if (gesture.IsInRect(brakeRect, true) && isEnable && isActivated)
        {
            if(OnTouchStart != null)
                OnTouchStart();
            brakeFingerIndex = gesture.fingerIndex;
            isDraged = true;
        }
#endregion
    }

    void On_TouchDown(Gesture gesture)
    {
#region
        if (isEnable && isActivated && gesture.fingerIndex == brakeFingerIndex)
        {
            if(OnTouchDown != null)
            	OnTouchDown();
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
            // Only height and y change. y = MaxY - height pins the bottom edge, and brakeRect
            // stays as setRect left it.
            texRect.y = MaxY - texRect.height;
        }
#endregion
	}

    void On_TouchUp(Gesture gesture)
    {
#region
        // Matched by finger only, so a release frees the brake even if it was deactivated
        // meanwhile. The zero output lasts until LateUpdate recomputes it from currentScale: at
        // scale 0.8 and deltaTime 0.02 it becomes 1 - (0.82 - 0.8) / 0.2 = 0.9, then eases to 0.
        if (gesture.fingerIndex == brakeFingerIndex)
        {
            if(OnTouchUp != null)
            	OnTouchUp();
            brakeFingerIndex = -1;
            outputValue = 0;
            isDraged = false;
        }
#endregion
    }
	
	void LateUpdate()
	{
#region

        // While released, alpha eases down to minAlpha and scale rises to maxScale, so output
        // returns to 0 over about 0.2 s with the defaults.
        if (!IsEnable) return;
        //没按下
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
            // GUI.depth orders this control among other OnGUI scripts.
            GUI.depth = guiDepth;
            if (showDebugArea && Application.isEditor)
            {
                GUI.Box(brakeRect, string.Empty);
            }
            if (isActivated)
            {
                if (IsEnable &&  Application.isPlaying)
                {
                    // An alpha equal to the greyed-out value means the brake was just reactivated,
                    // so it returns to the idle alpha.
                    if (texAlpha == PlayerControlConfig.NotActivatedAlpha)
                    {
                        texAlpha = PlayerControlConfig.minAlpha;
                    }
                    // Removing before adding keeps a single reserved entry for brakeRect instead
                    // of adding another on each GUI call.
                    EasyTouch.RemoveReservedArea(brakeRect);
                    EasyTouch.AddReservedArea(brakeRect);
                }
            }
            else
            {
                if (Application.isPlaying)
                {
                    texAlpha = PlayerControlConfig.NotActivatedAlpha;
                    EasyTouch.RemoveReservedArea(brakeRect);
                }
            }

            if (brakeCurrentTexture)
            {
                // GUI.color is saved and restored so the alpha applies only to this texture.
                texColor = GUI.color;
                GUI.color = new Color(texColor.r, texColor.g, texColor.b, texAlpha);
                GUI.DrawTexture(texRect, brakeCurrentTexture);
                GUI.color = texColor;
            }
        }
#endregion
    }

    /// <summary>
    /// setRect restores the layout and full-size scale, and the output is cleared; alpha and finger
    /// ownership are left as they are.
    /// </summary>
    public void Reset()
    {
#region
		setRect();
        outputValue = 0f;
#endregion
    }
}
