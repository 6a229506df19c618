/*
 * Keeps this object under the player car each frame, following its X and Z while holding a fixed
 * height.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class SceneWaterMove:MonoBehaviour
{
    CarPlayerController m_CarPlayerController;
    public float hight = -2f;
    // Use this for initialization
    void Start()
    {
        m_CarPlayerController = CarPlayerController.instance;
    }

    // Update is called once per frame
    void Update()
    {
        // The car instance may not exist yet at Start, so the lookup is retried every frame until
        // it is found.
        if (!m_CarPlayerController)
        {
            m_CarPlayerController = CarPlayerController.instance;
        }
        if (m_CarPlayerController)
        {
            Vector3 cameraPos = m_CarPlayerController.transform.position;
            this.transform.position = new Vector3(cameraPos.x, hight, cameraPos.z);
        }
    }
}
