using UnityEngine;

/// <summary>
/// Awake and Update have empty bodies, so this component adds no behaviour.
/// </summary>
public class Game2AppText : MonoBehaviour
{
    void Awake()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
