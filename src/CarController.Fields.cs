using UnityEngine;

/// <summary>
/// The positions and rotations CarController keeps between Init, ResetValues and its turns.
/// </summary>
public partial class CarController
{
    // received in inspector: added to the road height when the car is put on the road
    public Vector3 pivotOffset;

    Vector3 startPosition;
    Quaternion startRotation;
    Vector3 targetPosition;
    Quaternion targetRotation;

    // last road direction under the tyres, reused when a tyre ray misses
    Vector3 CarDirection;
}
