using UnityEngine;
using UnityEngine.UI;

public class GameUITest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Requires a Text on this object, or the next line throws.
        Text txt = GetComponent<Text>();
        txt.text = "当前为游戏版本";
    }

    // Update is called once per frame
    void Update()
    {

    }
}
