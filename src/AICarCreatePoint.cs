/*
 * Component holding a single integer, indexForAICarIndex, on a placed scene object.
 */
using UnityEngine;

//Car生成位置，车辆的索引
public class AICarCreatePoint : MonoBehaviour
{
    public int indexForAICarIndex;
}
