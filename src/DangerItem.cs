using UnityEngine;

public class DangerItem : MonoBehaviour
{

    public bool HideItem;
	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update () {
	    // Wakes a sleeping Rigidbody every frame so it keeps reacting to physics.
	    Rigidbody rb = GetComponent<Rigidbody>();
        if(rb != null && rb.IsSleeping())
            rb.WakeUp();
	}
}
