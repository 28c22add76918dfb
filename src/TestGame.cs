/*
 * Clicking the button rebuilds a playable test run inside NewScene. It clears the old children,
 * turns off active toggles, spawns a fresh path, resets the player and places it at the drawn
 * path's start. It then clones every saved object with physics, colliders and movement enabled.
 * The player start, each clone, each clone's movement points and the camera rig are all moved 200
 * units left, keeping them lined up with each other.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestGame : MonoBehaviour
{
    public GameObject NewScene;
    public MovePath NewPath;

    /// <summary>
    /// Static, so the one-time camera shift is shared by all instances and persists across clicks.
    /// </summary>
    public static bool isTesting;

    public Toggle[] Toggles;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        // Destroy is deferred to the end of the frame, so childCount stays constant while indexing
        // through the children here.
        for (int i = 0; i < NewScene.transform.childCount; i++)
        {
            Destroy(NewScene.transform.GetChild(i).gameObject);
        }

        foreach (var toggle in Toggles)
        {
            if (toggle.isOn)
            {
                toggle.isOn = false;
                // Listeners are invoked explicitly with false after the state change.
                toggle.onValueChanged.Invoke(false);
            }
        }

        var newPath = Instantiate(NewPath);
        newPath.transform.parent = NewScene.transform;
        newPath.transform.localPosition = Vector3.zero;

        // Restarts the player from the first path index in the default moving state.
        GameManager.Instance.player._currentIndex = 0;
        GameManager.Instance.player.state = Player.State.DefaultMoving;
        GameManager.Instance.player.IsTesting = true;
        GameManager.Instance.player.ResetCoutner();


        // Skipped when no path has been drawn, leaving the player where it is.
        if (DrawHolePathHandler.path.Count > 0)
        {
            GameManager.Instance.player.transform.position = DrawHolePathHandler.path[0] + Vector3.left * 200f;
        }

        for (int i = 0; i < SaveHandler.objects.Count; i++)
        {
            var obj = Instantiate(SaveHandler.objects[i]);
            obj.transform.position += Vector3.left * 200f;
            obj.transform.parent = newPath.transform;
            var rb = obj.GetComponentInChildren<Rigidbody>();
            var mp = obj.GetComponentInChildren<MovingItem>();
            // The returned EnemyTrain is discarded.
            obj.GetComponentInChildren<EnemyTrain>();
            var col = obj.GetComponentInChildren<BoxCollider>();
            if(col != null)
            {
                col.enabled = true;
            }

            if(rb != null)
            {
                rb.isKinematic = false;
            }

            if(mp != null)
            {
                mp.isStopped = false;
                // The item's movement points get the same 200-unit shift as its object, so it
                // keeps moving along its own clone.
                for (int j = 0; j < mp.MovePath.Count; j++)
                {
                    mp.MovePath[j] += Vector3.left * 200f;
                }
            }
        }


        // Guarded by the static flag, the camera rig moves left only on the first test run; later
        // clicks would otherwise push it another 200 units each time.
        if (!isTesting)
        {
            Camera.main.transform.parent.transform.position += Vector3.left * 200f;
            isTesting = true;
        }
    }
}
