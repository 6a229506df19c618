/*
 * Shows a countdown in a text and then starts the game. StartCountDown calls StartGame directly,
 * which cancels any pending OnCountDown invoke, resets count to 3 and starts the game.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

//倒计时处理层
public class CountDownLayer : MonoBehaviour {
	//倒计时文本
	public Text text;

	private int count = 3;

	// Use this for initialization
	void OnEnable () {
		
	}
	
	//开始显示倒计时
	public void StartCountDown()
	{
		Debug.Log("StartCountDown");

		StartGame();
		

	}

	//倒计时
	void OnCountDown()
	{
		Debug.Log("OnCountDown = "+count);
		// Starting at 3, the text shows 3, 2, 1. At 0 the invoke stops, the go text appears and
		// StartGame runs one second later.
		if(count > 0)
		{
			text.text = ""+count;
			count--;
		}else if(count == 0)
		{
			CancelInvoke("OnCountDown");
			text.text = "出发！";
			Invoke("StartGame",1f);
		}
		
	}

	//开始游戏
	void StartGame()
	{	
		CancelInvoke("OnCountDown");

		// Reset so the next countdown starts from 3 again.
		count = 3;
		CarGameManager.instance.StartGame(false);
	}
}
