/*
 * Grants a fixed amount of gold on each click of the attached button. It then updates the main
 * screen's gold counter and closes the store window. Start wires the click handler and adds a
 * Button component if the object has none.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBuyGold : MonoBehaviour {
    public int buyGoldNumber = 40000;
	// Use this for initialization
	void Start () {
        Debug.Log("start ??");

        Button btn = this.GetComponent<Button>();

        if (btn == null)
        {
            Debug.Log("bt = null");
            btn = this.gameObject.AddComponent<Button>();
        }
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() => { OnClick(); });
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();
        Debug.Log("OnClick ~~!!!11");

        GameData.Instance().goldSystem.AddGold(buyGoldNumber);

        // The counter climbs gradually, because RefrashGoldNumber tweens from its cached value
        // toward the new total.
        MainPlaneUIManager.Instance.RefrashGoldNumber();
        MainPlaneUIManager.Instance.gameStoreUIManager.Hide();
    }
}
