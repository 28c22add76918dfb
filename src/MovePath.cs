using UnityEngine;

/// <summary>
/// The root of the test level that TestGame builds.
/// </summary>
public class MovePath : MonoBehaviour
{
}
