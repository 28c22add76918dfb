using UnityEngine;

/// <summary>
/// Marks the object whose swallowing wins the level.
/// </summary>
public class WinObject : MonoBehaviour
{
}
