/*
 * Attaches every FixedJoint on this object or its children that has no connected body to this
 * object's Rigidbody, at Start unless ManualConnect leaves it to an explicit Connect call.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class ConnectChildren : MonoBehaviour
{
    public bool ManualConnect;
	// Use this for initialization
	void Start ()
	{
	    if (ManualConnect)
	    {
	        return;
	    }
	    Connect();
    }

    public void Connect()
    {
        var rb = GetComponent<Rigidbody>();
        var joints = GetComponentsInChildren<FixedJoint>();
        foreach (var joint in joints)
        {
            if (joint.connectedBody == null)
                joint.connectedBody = rb;
        }
    }
}
