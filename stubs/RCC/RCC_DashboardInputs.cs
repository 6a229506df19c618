// Stand-in for Realistic Car Controller's dashboard input holder: the game only shows or hides its object.
using UnityEngine;

public class RCC_DashboardInputs : MonoBehaviour
{
}
