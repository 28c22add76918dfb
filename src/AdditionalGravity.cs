using UnityEngine;

/// <summary>
/// Exposes FixedImpulse in the Inspector; its Start and FixedUpdate bodies are empty.
/// </summary>
public class AdditionalGravity : MonoBehaviour
{
    public Vector3 FixedImpulse;

    // Use this for initialization

    void Start()
    {
    }

    void FixedUpdate()
    {
    }
}
