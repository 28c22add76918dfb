/*
 * Pressing this element starts placing a moving item and its path through
 * DragAndDropMoveCubeHandler, then flips the linked SwitchDebug.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragAndDropMoveCube : MonoBehaviour, IPointerDownHandler
{
	public SwitchDebug SwitchDebug;
	public GameObject PrefabCube;

	public void OnPointerDown(PointerEventData eventData)
	{
		DragAndDropMoveCubeHandler.Instance.SetPressed(SwitchDebug, PrefabCube);
		this.SwitchDebug.SwitchBool();
	}
}
