using UnityEngine;

/// <summary>
/// Freezes the object's Rigidbody while paused: its velocity is kept and zeroed and the body made
/// kinematic. Unpausing gives both back.
/// </summary>
public class RigidbodyPause : MonoBehaviour
{
    Rigidbody m_rigidbody;
    bool isPaused;
    Vector3 pausedVelocity;
    bool pausedKinematic;

    void Awake()
    {
        m_rigidbody = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Setting the state it already has does nothing, so a second pause keeps the first velocity.
    /// </summary>
    public bool Pause
    {
        get
        {
            return isPaused;
        }
        set
        {
            if (isPaused == value)
            {
                return;
            }
            isPaused = value;
            if (isPaused)
            {
                pausedVelocity = m_rigidbody.velocity;
                pausedKinematic = m_rigidbody.isKinematic;
                m_rigidbody.velocity = Vector3.zero;
                m_rigidbody.isKinematic = true;
            }
            else
            {
                m_rigidbody.isKinematic = pausedKinematic;
                m_rigidbody.velocity = pausedVelocity;
            }
        }
    }

    /// <summary>
    /// Drops the kept velocity. With start the body is unfrozen (at rest if it was paused);
    /// without it the body is stopped where it is and stays paused or running as it was.
    /// </summary>
    public void ResetValues(bool start)
    {
        pausedVelocity = Vector3.zero;
        if (start)
        {
            Pause = false;
        }
        else
        {
            m_rigidbody.velocity = Vector3.zero;
        }
    }
}
