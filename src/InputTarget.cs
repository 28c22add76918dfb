/*
 * Forwards pointer down and up on this UI element to GameManager, which starts the game and
 * switches the player between hold and default moving.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputTarget : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        GameManager.Instance.HandleInputDown();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        GameManager.Instance.HandleInputUp();
    }
}
