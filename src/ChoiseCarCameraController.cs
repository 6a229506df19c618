/*
 * Slides the camera holder along its local X axis in a one-second DOTween move: to 0 for the
 * Carport state and to OnChoiseCarPosition's local x for every other state. Start first places the
 * holder at the local origin.
 */
using UnityEngine;
using DG.Tweening;

public class ChoiseCarCameraController : MonoBehaviour
{
    public static ChoiseCarCameraController instance;

    public Transform cameraTran;
    public Transform OnChoiseCarPosition;
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        cameraTran.localPosition = Vector3.zero;
    }

    public void SetCameraState(MainSceneUIState state)
    {
        float duration = 1f;
        switch (state)
        {
            case MainSceneUIState.Carport:
                cameraTran.DOLocalMoveX(0,duration);
                break;
            default:
                cameraTran.DOLocalMoveX(OnChoiseCarPosition.localPosition.x,duration);
                break;
        }
    }
}
