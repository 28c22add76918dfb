/*
 * Deactivates its GameObject as soon as play starts, so it is visible only while editing.
 */
using UnityEngine;

public class HideOnPlay : MonoBehaviour
{
    void Start()
    {
        gameObject.SetActive(false);
    }

}
