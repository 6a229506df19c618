using UnityEngine;

public class ExitButton : MonoBehaviour
{

    void OnEnable()
    {
        EasyButton.On_ButtonUp += On_ButtonUp;
    }

    void OnDisable()
    {
        EasyButton.On_ButtonUp -= On_ButtonUp;  //this removes the delegate when disabled
    }

    void OnDestroy()
    {
        EasyButton.On_ButtonUp -= On_ButtonUp;  //this removes the delegate when destroyed
    }

    /// <summary>
    /// buttonName is never checked, so releasing any EasyButton returns to StartMenu.
    /// </summary>
    void On_ButtonUp(string buttonName)  //this is your delegate function and is called when a button is clicked
    {
        Application.LoadLevel("StartMenu");  //on release, load the level
    }
}
