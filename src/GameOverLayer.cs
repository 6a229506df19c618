/*
 * Fills the end-of-run results screen each time it is enabled. Init derives time gold, distance
 * gold and score from the level's total time and mileage, adds the task award when the task
 * succeeded, and credits the total gold at once. The displayed numbers then count up from zero
 * over one second. The success or failure icon scales in after the count-up, and sounds are
 * played.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 游戏结束界面
/// </summary>
public class GameOverLayer : MonoBehaviour
{
    //得分显示Text
    public Text UI_Txt_score;

    //时间金币显示Text
    public Text UI_Txt_timeGold;

    //距离金币
    public Text UI_Txt_distanceGold;

    //任务金钱
	public Text UI_Text_award;

    //任务管理器
    public TaskPanelUIManager taskPanelUIManager;

    //总金币
	public Text UI_Txt_allGold;

    //下一个关卡按钮
	public Button nextTaskButton;

    //记分文本本地化
	public UILocalize accountTextlocalize;

    //显示完成任务状态图片
	public Image taskOverImage;
    //任务的几种状态图标
	public Sprite[] imageState;

    //得分
	private int score;
    
    //时间金币
	private int timeGold;
    
    //距离金币
	private int distanceGold;
    
    //总金币
	private int allGold;
    
    //任务金币
	private int awardGold;

    //单独的分的变量，用于动画的渐变
	private int tempScore;
	/// <summary>
	/// Each temp value is the animated counter a tween drives from 0 to its target; its OnUpdate
	/// writes it to the text.
	/// </summary>
	private int tempTimeGold;
	private int tempDistanceGold;
	private int tempawardGold;
    private int tempAllGold;
    /// <summary>
    /// // Use this for initialization
    /// </summary>
    void OnEnable()
    {
        Debug.Log("GameOverLayer OnEnable ~~!");        
        // Init runs on every enable, so each activation of this layer credits the gold again.
        Init();
    }

    void OnDisable()
    {
        Debug.Log("GameOverLayer OnDisable ~~!");        
    }

    /// <summary>
    /// 修改记分文本
    /// </summary>
    /// <param name="taskOverType"></param>
    public void AccountTextChange(TaskOverType taskOverType)
	{        

        // The localization key is built from the enum name, for example "TaskOverType_" followed
        // by the value's name.
        accountTextlocalize.key = "TaskOverType_" + taskOverType.ToString();
        accountTextlocalize.OnLocalize();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {

        // Scale 0 hides the result icon until ShowTaskOverImageLate scales it up after the
        // count-up.
        taskOverImage.transform.localScale = new Vector3(0f,0f, 0f);
        //reset
        OnTimeGoldTextChange(0);
        // Texts are zeroed before the tweens start, so the previous result is not shown.
        OnDistanceGoldChange(0);
        OnAllGoldChange(0);
        OnScoreChange(0);

        tempScore=0;
		tempTimeGold=0;
		tempDistanceGold=0;
		tempawardGold=0;
		tempAllGold=0;


        float allTime = CarGameManager.instance.levelDataManager.allTime;
		float allMileage = CarGameManager.instance.levelDataManager.allMileage;

		// Worked example: allTime 120 and allMileage 3000 give 25 per unit of time, then kmPerHour
		// = 25 / 50 * 3.6 = 1.8, and aMinutes = 2.
		float allMileagePerTime = allMileage / allTime;

		float kmPerHour = allMileagePerTime / 50f * 3.6f;

		int aMinutes = (int)(allTime / 60f);

        // Continuing the example: timeGold = (int)(3 * 2 * 1.8) = 10, distanceGold = (int)(3 *
        // 1.8) = 5, and score = (int)((12 + 300) * 1.8) = 561. The int casts truncate.
        timeGold = (int)(3 * aMinutes*kmPerHour); //计算
        distanceGold=(int)((allMileage/1000f)* kmPerHour); //计算
        score=(int)(((allTime/10f)+(allMileage/10f))* kmPerHour);

        // The award counts only when the task succeeded; otherwise it adds 0.
        awardGold=taskPanelUIManager.isTaskOK? taskPanelUIManager.task.award:0;

        nextTaskButton.interactable = taskPanelUIManager.isTaskOK?true:false;

        allGold=timeGold+distanceGold+awardGold;
        // The full amount is credited at once, before the count-up animation that only changes the
        // displayed numbers.
        GameData.Instance().goldSystem.AddGold(allGold);
        // Each DOTween.To moves an int counter from 0 to its target over one second, refreshing
        // the text on every update.
        DOTween.To(()=>tempScore,x=>tempScore=x,score,1f).OnUpdate(()=>

            OnScoreChange(tempScore)
            );

         DOTween.To(()=>tempTimeGold,x=>tempTimeGold=x,timeGold,1f).OnUpdate(()=>

            OnTimeGoldTextChange(tempTimeGold) 

            );

        DOTween.To(()=>tempDistanceGold,x=>tempDistanceGold=x,distanceGold,1f).OnUpdate(()=>

            OnDistanceGoldChange(tempDistanceGold)

            );

        // SetUpdate(true) makes the award and total tweens ignore Time.timeScale, unlike the
        // score, time and distance tweens.
        DOTween.To(()=>tempawardGold,x=>tempawardGold=x,awardGold,1f).SetUpdate(true).OnUpdate(()=>

            OnTaskawardGoldChange(tempawardGold)

            );

        DOTween.To(()=>tempAllGold,x=>tempAllGold=x,allGold,1f).SetUpdate(true).OnUpdate(()=>

            OnAllGoldChange(tempAllGold)

        );

        GameAudioManager.instance.PlaySoundEffect(SoundEffects.GameOverSoundEffect);
        GameAudioManager.instance.PlaySoundEffect(SoundEffects.CoinSoundEffect);
       
        // imageState[1] is shown on task success and imageState[0] otherwise.
        taskOverImage.sprite = taskPanelUIManager.isTaskOK? imageState[1]:imageState[0];
        StartCoroutine(ShowTaskOverImageLate());
   
        
    }

    /// <summary>
    /// 设置任务状态图片
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowTaskOverImageLate()
    {
        // Waits one second, the length of the counters, before scaling the icon in.
        yield return new WaitForSeconds(1f);
        // Grows the icon from the zero scale set in Init to full size over half a second.
        taskOverImage.transform.DOScale(1, 0.5f);
    }

    /// <summary>
    /// 普通金币数量改变
    /// </summary>
    /// <param name="amount"></param>
    private void OnTimeGoldTextChange(int amount)
    {
        UI_Txt_timeGold.text = "" + amount;
    }

    /// <summary>
    /// 距离金币数量改变
    /// </summary>
    /// <param name="amount"></param>
    private void OnDistanceGoldChange(int amount)
    {
        UI_Txt_distanceGold.text = "" + amount;
    }

    /// <summary>
    /// 总金币数量改变
    /// </summary>
    /// <param name="amount"></param>
    private void OnAllGoldChange(int amount)
    {
        UI_Txt_allGold.text = "" + amount;
    }

    /// <summary>
    /// 分数数量改变
    /// </summary>
    /// <param name="amount"></param>
    private void OnScoreChange(int amount)
    {
        UI_Txt_score.text = "" + amount;
    }

    /// <summary>
    /// 完成任务后得到的金币改变
    /// </summary>
    /// <param name="amount"></param>
    private void OnTaskawardGoldChange(int amount)
    {
        UI_Text_award.text = "" + amount;
    }

    /// <summary>
    /// 分享按钮
    /// </summary>
	public void onClickShare()
	{
		Debug.Log("onClickShare - GameOver");
		// Opens the share dialog with the localized "ShareMain" text.
		XQPlugins.XQUMengSocial.instance.openShare(Localization.Get("ShareMain"), false);
	}

}
