using UnityEngine;

public class Bullet : MonoBehaviour//子弹的移动方式，子弹朝着飞机射击时模型的Z轴方向以一定的速度移动，2秒后撤销
{

    float startTime = 0;

    // Use this for initialization
    void Start()
    {
        startTime = Time.realtimeSinceStartup;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.realtimeSinceStartup - startTime < 2)
        {
            // Moves 0.8 units per second along local Z, about 1.6 units over the two-second life.
            this.transform.Translate(new Vector3(0, 0, 1) * 0.8f * Time.deltaTime);
        }
        else
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
