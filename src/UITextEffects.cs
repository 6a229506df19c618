using UnityEngine;

/// <summary>
/// A component with empty Start and Update.
/// </summary>
public class UITextEffects : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
