/*
 * At Start, copies the road type from the parent RoadPlatform and collects every TextMesh in its
 * children.
 */
using UnityEngine;

public class GuideManager : MonoBehaviour
{
    //road的类型
    public RoadType roadType;

    //道路上的导向牌子的textMesh
    public TextMesh[] guideTextMesh;

    // Use this for initialization
    void Start()
    {
        roadType = GetComponentInParent<RoadPlatform>().roadType;
        guideTextMesh = GetComponentsInChildren<TextMesh>();
    }
}
