/*
 * Level item that serializes as its position and can either slide along a straight line or be
 * pulled into the player. MoveTo runs a constant-speed tween and destroys the object on arrival.
 * ForceToHole stops tweens, makes the body kinematic and sets a flag so Update steers it toward
 * the player's x and z while it sinks; after a two-second hold tween it shrinks to zero over 2.2
 * seconds and is destroyed.
 */
using DG.Tweening;
using SimpleJSON;
using UnityEngine;

public class CollectableV2 : MonoBehaviour, IJsonSerializable
{
    private Rigidbody _rigidbody;
    public Tween _moveTween;
    public GameManager.ObjectType Type;

    public bool Tween;
    private bool _followPlayer;

    void Start ()
	{
	    _rigidbody = GetComponent<Rigidbody>();
	}

	void Update () {
	    // Tween reports whether MoveTo has started a tween on this object.
	    Tween = _moveTween != null;

	    Player player = GameManager.Instance.player;
	    if (_followPlayer)
	    {
            Vector3 dir = transform.position;
            dir.x = player.transform.position.x;
            dir.z = player.transform.position.z;
            dir.y = dir.y;
            Vector3 direction = dir - transform.position;
            direction.y = 0;

	        // The sideways pull grows with distance: 2 units from the player gives 12 units per
	        // second, plus a constant 10 units per second downward.
	        transform.position =
	            transform.position + (direction * 6 + Vector3.down * 10) * Time.deltaTime;
        }
	}

    public void MoveTo(Vector3 pos, float speed)
    {
        // Duration is distance over speed, for example 10 units at speed 5 takes 2 seconds, and
        // linear easing keeps the speed constant.
        _moveTween = GetComponent<Rigidbody>().transform
            .DOMove(pos, (transform.position - pos).magnitude / speed).SetEase(Ease.Linear);
        _moveTween.onComplete += () =>
        {
            Destroy(gameObject);
        };
    }

    public void ForceToHole(Player player)
    {
        GetComponent<Rigidbody>().transform.DOKill();
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;
        GetComponent<Rigidbody>().isKinematic = true;
        _followPlayer = true;
        // Tweening the scale to its current value does nothing visible and serves as a two-second
        // wait before the shrink starts.
        _rigidbody.transform.DOScale(transform.localScale, 2).onComplete += () =>
        {
            _rigidbody.transform.DOScale(Vector3.zero, 2.2f).onComplete += () =>
            {
                Destroy(gameObject);
            };
        };
    }
    
    public JSONNode SerializeClass()
    {
        JSONObject json = new JSONObject();
        // Only the position is stored, under the keys x, y and z, which DeSerializaClass reads
        // back.
        json.WriteVector3(transform.position, "x", "y", "z");
        return json;
    }

    public void DeSerializaClass(JSONNode node)
    {
        transform.position = node.ReadVector3();
    }
}
