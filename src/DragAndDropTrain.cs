/*
 * Pressing this element hands its prefab and SwitchDebug to TrainHandler to start train placement,
 * then flips SwitchDebug.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragAndDropTrain : MonoBehaviour, IPointerDownHandler
{
	public SwitchDebug SwitchDebug;
	public GameObject PrefabCube;

	public void OnPointerDown(PointerEventData eventData)
	{
		TrainHandler.Instance.SetPressed(SwitchDebug, PrefabCube);
		this.SwitchDebug.SwitchBool();
	}
}
