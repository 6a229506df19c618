/*
 * Flashes crash images over the UI. Each ShowCrashImg call picks one random main image and one
 * random "other" image, resets each to full opacity with a random rotation and position, and fades
 * it out over durationTime along animationCurve. Each image is hidden when its fade ends. Start
 * hides all the images first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening; 

public class CrashUIManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so callers reach the last instance that woke.
	/// </summary>
	public static CrashUIManager instance = null;

	public Image[] m_CrashMainUIImages;

	public Image[] m_CrashOtherUIImages;

	/// <summary>
	/// Easing curve used for the fade of both image groups.
	/// </summary>
	public AnimationCurve animationCurve;

	public float durationTime = 3f;
	void Awake(){

		instance = this;

	}
	// Use this for initialization
	void Start(){

		for(int k = 0; k < m_CrashMainUIImages.Length; k++){

			m_CrashMainUIImages[k].gameObject.SetActive(false);

		}

		for(int k = 0; k < m_CrashOtherUIImages.Length; k++){

			m_CrashOtherUIImages[k].gameObject.SetActive(false);

		}
	}

	/// <summary>
	/// 展示碰撞UI图片
	/// </summary>
	public void ShowCrashImg () {


		// Random.Range with ints excludes the maximum, so the index covers every image in the
		// array.
		int randIndex = Random.Range(0,m_CrashMainUIImages.Length);

		// Killing the running fade first lets an image that is picked again restart cleanly,
		// without an older tween overwriting its colour.
		m_CrashMainUIImages[randIndex].DOKill();
		m_CrashMainUIImages[randIndex].color = new Color(1f,1,1,1);

		m_CrashMainUIImages[randIndex].transform.localRotation = Quaternion.Euler(0f,0f,(float)Random.Range(0,360));
		// The main image lands within -180 to 179 units of its parent's centre on each axis.
		m_CrashMainUIImages[randIndex].transform.localPosition = new Vector3((float)Random.Range(-180,180),(float)Random.Range(-180,180),0f);
		m_CrashMainUIImages[randIndex].gameObject.SetActive(true);

		// Alpha goes from 1 to 0 while the other colour channels stay at 1. Only then is the image
		// deactivated.
		m_CrashMainUIImages[randIndex].DOColor(new Color(1f,1f,1f,0f),durationTime).SetEase(animationCurve).OnComplete(()=>
		{
			m_CrashMainUIImages[randIndex].gameObject.SetActive(false);
		});

		addOther();

	}

    /// <summary>
    /// 添加其他碰撞UI图片
    /// </summary>
    public void addOther()
    {


        int randIndex1 = Random.Range(0, m_CrashOtherUIImages.Length);

        //Kill all the animations on the image before making everything alpha = 1.
        m_CrashOtherUIImages[randIndex1].DOKill();
        m_CrashOtherUIImages[randIndex1].color = new Color(1f, 1, 1, 1);

        m_CrashOtherUIImages[randIndex1].transform.localRotation = Quaternion.Euler(0f, 0f, (float)Random.Range(0, 360));
        // The range keeps a 100-unit margin from each half of the screen; for example, a 1080-wide
        // screen gives x from -440 to 439.
        m_CrashOtherUIImages[randIndex1].transform.localPosition = new Vector3((float)Random.Range(-(Screen.width / 2 - 100), (Screen.width / 2 - 100)), (float)Random.Range(-(Screen.height / 2 - 100), (Screen.height / 2 - 100)), 0f);
        m_CrashOtherUIImages[randIndex1].gameObject.SetActive(true);

        m_CrashOtherUIImages[randIndex1].DOColor(new Color(1f, 1f, 1f, 0f), durationTime).SetEase(animationCurve).OnComplete(() =>
        {

            m_CrashOtherUIImages[randIndex1].gameObject.SetActive(false);

        });

    }
}
