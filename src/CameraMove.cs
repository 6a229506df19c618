/*
 * Scrolls the infinite world at 20 units per second by asking the generator each LateUpdate to
 * move its objects by that frame's distance, about 0.33 at 60 fps. Awake publishes the component
 * as a static instance.
 */
using UnityEngine;
using InfiniteRunner.InfiniteGenerator;

public class CameraMove : MonoBehaviour
{
	public static CameraMove instance;
	private InfiniteObjectGenerator infiniteObjectGenerator;
    #region Unity_Event_Method
	public void Awake()
	{
		instance = this;
	}
    // Use this for initialization
    void Start ()
	{
		infiniteObjectGenerator = InfiniteObjectGenerator.instance;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void LateUpdate()
	{
		float moveDistance = 20f*Time.deltaTime;
		infiniteObjectGenerator.MoveObjects(moveDistance);
	}
    

    #endregion
}
