using UnityEngine;

//AICar的容器（，负责保存所有AICarCreate
public class AICarContainer : MonoBehaviour {

    //AI车辆类型数组
    public AICarCreatePoint[] aiCars;
}
