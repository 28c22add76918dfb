/*
 * Button handler that, only while a test run is active, clears TestGame.isTesting and shifts the
 * camera rig 200 units along positive x.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackToEditor : MonoBehaviour
{  
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        if (TestGame.isTesting)
        {
            TestGame.isTesting = false;
            Camera.main.transform.parent.transform.position -= Vector3.left * 200;
        }
    }
}
