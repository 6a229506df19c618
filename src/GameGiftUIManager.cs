using UnityEngine;

/// <summary>
/// Popup with no extra behaviour beyond PopUpWindow show and hide.
/// </summary>
public class GameGiftUIManager : PopUpWindow {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
