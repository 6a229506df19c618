/*
 * Draws a scaled overlay with a title bar, a label and a button that returns to StartMenu.
 */
using UnityEngine;

public class GuiLayer : MonoBehaviour
{

    void OnGUI()
    {
        // Maps a 1024x768 layout onto the screen; at 2048x1536 every rect doubles.
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(Screen.width / 1024.0f, Screen.height / 768.0f, 1));
        GUI.Box(new Rect(0, -4, 1024, 30), string.Empty);
        GUILayout.Label("Multi layers example");

        if (GUI.Button(new Rect(412, 700, 200, 50), "Main menu"))
        {
            Application.LoadLevel("StartMenu");
        }
    }
}
