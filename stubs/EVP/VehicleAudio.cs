// Stand-in for Edy's Vehicle Physics engine sound: the game only enables and disables it; it plays nothing.
using UnityEngine;

namespace EVP
{
    public class VehicleAudio : MonoBehaviour
    {
    }
}
