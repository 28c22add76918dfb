/*
 * When the delete toggle is on, a left click raycasts from the camera and deletes the parent of
 * the hit collider, or the parent above it when that parent carries an EnemyTrain, but only if
 * SaveHandler tracks it. The object is removed from SaveHandler and recorded with UndoHandler
 * before being destroyed.
 */
using UnityEngine;

public class DeliteHandler : MonoBehaviour
{
    public static DeliteHandler Instance;

    private bool isEnabled;
	// Use this for initialization
	void Awake ()
	{
	    Instance = this;
    }

    public void SetEnabled(bool arg0)
    {
        isEnabled = arg0;
    }

	// Update is called once per frame
	void Update () {
	    if (isEnabled && Input.GetMouseButtonDown(0))
	    {
	        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit info;
	        if (Physics.Raycast(ray, out info))
	        {
	            // Colliders with no parent are ignored.
	            if (info.collider.gameObject.transform.parent != null)
	            {
	                GameObject parent = info.collider.gameObject.transform.parent.gameObject;
                    // if this train, take a parent
                    if (parent.GetComponent<EnemyTrain>() != null)
                    {
                        parent = parent.transform.parent.gameObject;
                    } 
                
                    if (SaveHandler.Instance.Contains(parent))
                    {
                        SaveHandler.Instance.RemoveObject(parent);
                        // The undo event is added while the object still exists, before Destroy.
                        UndoHandler.Instance.AddDeliteEvent(parent);
                        Destroy(parent);
                    }
                }
            }
	    }
	}
}
