using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 颜色选择按钮管理器
/// </summary>
public class ChoiseColorButtonManager : MonoBehaviour
{
	public static ChoiseColorButtonManager instance;

	public ChoiseColorButton[] choiseColorButtons;
	public Image box;
	void Awake()
	{
		instance = this;


	}

	public void Refresh(bool useTween  = true)
	{
		var choiseVehicle = GameData.Instance().vehicleDataManager.GetChoiseVehicleProperty();
		var colorIndex = choiseVehicle.MainColor;

		for (int i = 0; i < choiseColorButtons.Length; i++)
		{
			// Button order in the array must match the vehicle's colour indices.
			choiseColorButtons[i].Refresh(!choiseVehicle.isColorIndexIsLocked(i));
			
			if (i == colorIndex)
			{
				if (useTween)
				{
					SetSelectButton(choiseColorButtons[i].showColorImage.gameObject);
				}
				else
				{
					// Snaps instantly when useTween is false; a running DOMove on the box is killed
					// first so it cannot carry the box back to the old colour.
					box.transform.DOKill();
					box.transform.position =choiseColorButtons[i].showColorImage.transform.position;
				}
			}
		}
	}

	/// <summary>
	/// 设置选择按钮
	/// </summary>
	public void SetSelectButton(GameObject obj)
	{
		float duration = 0.2f;
		box.transform.DOMove(obj.transform.position, duration);
	}

}
