/*
 * Loading screen that loads the scene named in the static currentSceneName in the background.
 * Activation is held back until a displayed progress value reaches 100. That value rises by at
 * most one percent per frame toward the real progress. A pointer dial turns to a random angle
 * every two seconds, and a text image cycles through four fill levels, one per second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using DG.Tweening;



public class LoadingSceneManager : MonoBehaviour {

    public Image loadingTextImage;
    public Slider loadingSlider;
    public RectTransform pointerRoot;

    private float[] textFillValues;
    private AsyncOperation async;
    private int shownProgress=0;
    /// <summary>
    /// Must be set before the loading scene starts; callers set it and then load "LoadingScene".
    /// </summary>
    public static string currentSceneName=string.Empty;
    
    private float textInterval=1;
    private float textTimer;
    private int textIndex = 0;
	// Use this for initialization
	void Start () {
        textFillValues = new float[4];
        textFillValues[0] = 0.75f;
        textFillValues[1] = 0.83f;
        textFillValues[2] = 0.92f;
        textFillValues[3] = 1.0f;

        SetSchedule(0);
        StartCoroutine(loadScene());

        InvokeRepeating("PointerRootUpdate", 0.1f, 2f);
	}
	
	// Update is called once per frame
	void Update () {
        TextUpdate();

        if(async == null)
            return;
        
        int progress;
        // While activation is held, Unity's async.progress stops at 0.9, so that value is treated
        // as complete. For example, progress 0.45 gives a target of 45, and the bar needs at least
        // 100 frames to reach activation.
        if (async.progress < 0.9f) {
            progress = (int)(async.progress * 100);
        } else {
            progress = 100;
        }

        if (shownProgress < progress) {
            shownProgress++;
        }

        SetSchedule(shownProgress / 100f);
        // Activation is allowed only once the bar shows 100, and the dial's repeating rotation
        // stops at the same moment.
        if (shownProgress == 100) {
            CancelInvoke("PointerRootUpdate");
            async.allowSceneActivation = true;
        }
	}

    void PointerRootUpdate() {

        // With int arguments, Random.Range excludes the maximum, so the angle is an integer from
        // -200 to -101.
        float nextAngle = UnityEngine.Random.Range(-200,-100);

        pointerRoot.DOLocalRotate(new Vector3(0, 0, nextAngle), 5f, RotateMode.Fast);
    }

    void TextUpdate() {
        textTimer += Time.deltaTime;

        if (textTimer >= textInterval) {
            textTimer = 0;
            textIndex++;
            // The index wraps after the fourth entry, so the fill cycles through 0.75, 0.83, 0.92
            // and 1.0.
            if (textIndex >= textFillValues.Length) {
                textIndex = 0;
            }
        }

        loadingTextImage.fillAmount = textFillValues[textIndex];
    }
    IEnumerator loadScene()
    {
        async = SceneManager.LoadSceneAsync(currentSceneName);
        async.allowSceneActivation = false;

        yield return async;

    }

    public void SetSchedule(float progress)
    {
        loadingSlider.value = progress;
    }
}
