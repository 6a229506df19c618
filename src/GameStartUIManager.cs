/*
 * Starts a run from the start screen: it hides itself, starts the game without the countdown flag,
 * initialises the game UI and plays the click sound.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 开始游戏界面管理器
/// </summary>
public class GameStartUIManager : MonoBehaviour
{

	/// <summary>
	/// 开始游戏
	/// </summary>
	public void OnStartGame()
	{
		gameObject.SetActive(false);

		CarGameManager.instance.StartGame(false);
		GameUIManager.instance.StartInit();

		ButtonAudioManager.instance.PlayButtonSoundEffect();

	}
}
