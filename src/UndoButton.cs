/*
 * Empty component; its Start and Update have no effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class UndoButton : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
