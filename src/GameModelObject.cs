using UnityEngine;

/// <summary>
/// 游戏模式类
/// </summary>
public class GameModelObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
