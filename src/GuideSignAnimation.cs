using UnityEngine;

// 路牌文字滚动
public class GuideSignAnimation : MonoBehaviour {
    public Material mainMaterial;

    public float speed = 2.0f;

    // Use this for initialization
    void Start()
    {
        // .material gives this renderer its own copy, so scrolling doesn't move other signs.
        mainMaterial = GetComponent<Renderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 offset = mainMaterial.mainTextureOffset;
        float x = offset.x;
        float y = offset.y;

        // Adding a whole texture width keeps the offset near [-1, 0] so it doesn't keep growing;
        // at speed 2 and 60 fps it moves about 0.033 per frame.
        if (x < -1)
        {
            x += 1;
        }

        mainMaterial.mainTextureOffset = new Vector2(x - speed * Time.deltaTime, y);
    }
}
