/*
 * Places a copy of a prefab holding a MovingItem in three stages. After SetPressed the copy
 * follows the cursor until the mouse button is up, which fixes it and seeds MovePath with PointB
 * at item height. Dragging with the button held then appends path points. Once the button is
 * released with more than one point, the next mouse press in OnGUI restores colliders, flips
 * SwitchDebug back and hands the copy to SaveHandler and UndoHandler.
 */
using System.Linq;
using UnityEngine;

public class DragAndDropMoveCubeHandler : MonoBehaviour
{
	public static DragAndDropMoveCubeHandler Instance;

	bool isCubePlaced;
	bool isPosition2Placed;

	private GameObject _prefabCube;
	private GameObject _prefabSaveCube;
	private SwitchDebug _ref;
	private bool _needToEnable;


	// Use this for initialization
	void Awake()
	{
		Instance = this;
	}

	// Update is called once per frame
	void Update()
	{
		if (_needToEnable)
		{
			// set CUBE position
			if (!isCubePlaced)
			{
				RaycastHit info;
				if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out info))
				{
					_prefabCube.transform.position = info.point + _prefabSaveCube.transform.localPosition;
					// The press that started placement is usually still held, so the copy keeps
					// following until that button is released.
					if (!Input.GetMouseButton(0))
					{
						isCubePlaced = true;
						var obj = _prefabCube.GetComponentInChildren<MovingItem>();
						var last = obj.PointB;
						var position = last.position;
						// PointB is flattened to the item's height before it becomes the first
						// path point.
						position.y = obj.transform.position.y;
						last.position = position;
						obj.MovePath.Add(position);
						return;
					}
				}
				return;
			}

			// set pos2
			if (Input.GetMouseButton(0))
			{
				// ON START placing pos2
				RaycastHit info;
				if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out info))
				{
					var pos = info.point;
					pos.y = _prefabCube.transform.position.y;
					// which item we use on last
					var moving = _prefabCube.GetComponentInChildren<MovingItem>();
					// Points closer than 0.5 units to the last one are skipped, so holding the
					// cursor still adds nothing.
					if (Vector3.Distance(moving.MovePath.Last(), pos) > 0.5f)
					{
						moving.MovePath.Add(pos);
					}
				} 
			}
			else if (_prefabCube.GetComponentInChildren<MovingItem>().MovePath.Count > 1)
			{
				// Releasing the button after a path was dragged ends the path, and the next mouse
				// press commits.
				isPosition2Placed = true;
			}

		}
	}

	public void SetPressed(SwitchDebug obj, GameObject prefabCube)
	{
		_ref = obj;
		_needToEnable = true;
		_prefabSaveCube = prefabCube;
		_prefabCube = Instantiate(prefabCube);
		// With colliders off, the cursor raycasts in Update do not land on the copy itself.
		_prefabCube.GetComponentInChildren<Rigidbody>().isKinematic = true;
		BoxCollider col = _prefabCube.GetComponentInChildren<BoxCollider>();
		if (col != null)
		{
			col.enabled = false;
		}
		SphereCollider sec = _prefabCube.GetComponentInChildren<SphereCollider>();
		if (sec != null)
		{
			sec.enabled = false;
		}
		// Both flags are reset so every placement starts at the follow stage.
		isCubePlaced = false;
		isPosition2Placed = false;
	}

	void OnGUI()
	{
		Event e = Event.current;
		if (e.type == EventType.MouseDown)
		{
			if (_needToEnable && isPosition2Placed && isCubePlaced)
			{
				_ref.SwitchBool();
				_needToEnable = false;
				BoxCollider col = _prefabCube.GetComponentInChildren<BoxCollider>();
				if (col != null)
				{
					col.enabled = true;
				}
				SphereCollider sec = _prefabCube.GetComponentInChildren<SphereCollider>();
				if (sec != null)
				{
					sec.enabled = true;
				}
				SaveHandler.Instance.AddObject(_prefabCube);
				UndoHandler.Instance.RegisterEvent(_prefabCube);
			}
		}
	}
}
