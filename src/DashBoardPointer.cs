using UnityEngine;

/// <summary>
/// 仪表盘指针
/// </summary>
public class DashBoardPointer : MonoBehaviour
{

	public float startValue;

	public bool testMode;
	public float testValue;

	public float startRotate = 90;
	public float endRotate = -90;
	
	public float endValue = 240;
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (testMode)
		{
			setValue(testValue);
		}
	}

	/// <summary>
	/// 设置参数
	/// </summary>
	public void setValue(float value)
	{
		// Values outside startValue..endValue pin the needle at its end stop.
		var v = Mathf.Clamp(value, startValue, endValue);
		// With the defaults, 120 gives 90 + (-180)*120/240 = 0 degrees, upright; the formula
		// assumes startValue is 0.
		var targetRotate = startRotate + (endRotate - startRotate) * v / (endValue - startValue);
		transform.rotation = Quaternion.Euler(0,0,targetRotate);
	}
}
