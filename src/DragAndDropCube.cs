/*
 * Pressing this element starts placement of a copy of its prefab through DragAndDropHandler and
 * flips the linked SwitchDebug.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragAndDropCube : MonoBehaviour, IPointerDownHandler
{
    public SwitchDebug SwitchDebug;
    public GameObject prefab;
	// Use this for initialization
	void Start () {
		
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        DragAndDropHandler.Instance.SetPressed(SwitchDebug, prefab);
        this.SwitchDebug.SwitchBool();
    }
}
