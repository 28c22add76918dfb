/*
 * While enabled and the left button is held, each frame raycasts from the cursor and deletes the
 * first object in SaveHandler.objects whose position lies within one unit of the hit point. The
 * object is destroyed only if SaveHandler reports it was removed, and each deletion is recorded as
 * part of a multiple-delete undo event.
 */
using UnityEngine;

public class DrawDeliteHandler : MonoBehaviour
{
    public static DrawDeliteHandler Instance;

    private bool isEnabled;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    public void SetEnabled(bool arg0)
    {
        isEnabled = arg0;
    }

    // Update is called once per frame
    void Update()
    {
        if (isEnabled && Input.GetMouseButton(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit info;
            if (Physics.Raycast(ray, out info))
            {
                GameObject hitObject = null;
                foreach (var o in SaveHandler.objects)
                {
                    // Distance is measured from the object's pivot, not its collider, so a hit far
                    // from a large object's centre finds nothing.
                    if (Vector3.Distance(o.transform.position, info.point) < 1)
                    {
                        hitObject = o;
                        // Only one object is deleted per frame, even when several lie within
                        // range.
                        break;
                    }
                }
                if (hitObject != null)
                {
                    // okay, there is something
                    if (SaveHandler.Instance.RemoveObject(hitObject))
                    {
                        UndoHandler.Instance.AddMultipleDeliteEvent(hitObject);
                        Destroy(hitObject);
                    }
                }
            }
        }
    }
}
