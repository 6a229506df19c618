/*
 * A colour swatch for the car being browsed. Clicking an unlocked colour applies it and moves the
 * selection box to it. Clicking a locked colour opens a purchase dialog if the player has enough
 * gold. Buying it unlocks the colour, applies it and refreshes the UI.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 选择颜色的按钮
/// </summary>
public class ChoiseColorButton : MonoBehaviour
{
	private ChoiseCarManager choiseCarManager;
	private ChoiseColorButtonManager colorButtonManager;
	public int colorIndex;
	public Color buttonColor;
	public Image showColorImage;
	public GameObject showButImage;
	/// <summary>
	/// False until Refresh is called, which ChoiseColorButtonManager does for each button from the
	/// car's colour lock state.
	/// </summary>
	private bool isUnLock;

	/// <summary>
	/// Colour price; 500 unless it is changed on the component.
	/// </summary>
	public int unLockNeedMoney = 500;
	void Start()
	{
		choiseCarManager = ChoiseCarManager.instance;

		colorButtonManager = ChoiseColorButtonManager.instance;

		var currentVehicle = GameData.Instance().vehicleDataManager.GetChoiseVehicleProperty();

		// The buy marker is shown for colours the browsed car still has locked.
		if (currentVehicle.isColorIndexIsLocked(colorIndex))
		{
			showButImage.SetActive(true);
		}
		else
		{
			showButImage.SetActive(false);
		}

		var button = GetComponent<Button>();
		button.onClick.AddListener
		(
			() =>
			{
				OnClick();
			}
		);
	}

	public void OnClick()
	{
		ButtonAudioManager.instance.PlayButtonSoundEffect();
		var currentVehicle = GameData.Instance().vehicleDataManager.GetChoiseVehicleProperty();
		// Clicks do nothing while the car itself is locked.
		if (currentVehicle.isUnLocked)
		{
			if (isUnLock)
			{
				choiseCarManager.SetColor(colorIndex);
				RefreshSelectedButton();
			}
			else
			{
				// An exact balance counts as enough.
				if (GameData.Instance().goldSystem.AllGoldCount >= unLockNeedMoney)
				{
					MainPlaneUIManager.Instance.ShowConfirmPurchaseUI(unLockNeedMoney, OnBuy, OnCancelBuy);
				}
				else
				{
					//金币不够
					MainPlaneUIManager.Instance.ShowGoldNoticePanel();
				}
			}
		}
	}

	public void RefreshSelectedButton()
	{
		//showBut 动画显示
		colorButtonManager.SetSelectButton(showColorImage.gameObject);

	}

	/// <summary>
	/// 刷新
	/// </summary>
	public void Refresh(bool isUnLooked)
	{
		isUnLock = isUnLooked;
		showButImage.SetActive(!isUnLooked);
	}

	/// <summary>
	/// 购买
	/// </summary>
	void OnBuy()
	{
		// Gold is spent first, then the colour is unlocked on the car, the button is marked
		// unlocked, the box is moved and the colour is applied.
		GameData.Instance().goldSystem.UseGold(unLockNeedMoney);
		var currentVehicle = GameData.Instance().vehicleDataManager.GetChoiseVehicleProperty();

		currentVehicle.UnLockColorByIndex(colorIndex);
		Refresh(true);
		RefreshSelectedButton();
		choiseCarManager.SetColor(colorIndex);

		MainPlaneUIManager.Instance.RefrashUI();
	}

	/// <summary>
	/// 取消购买
	/// </summary>
	void OnCancelBuy()
	{
		Debug.Log("OnCancel Buy OBJ");
	}
}
