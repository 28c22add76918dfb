using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A moving enemy: once released it goes from where it stood at Start through MovePath and back,
/// over and over.
/// </summary>
public class MovingItem : MonoBehaviour
{
    public float Speed;
    public bool isStopped = true;
    public bool TotalStatic;

    public Transform PointB;
    public List<Vector3> MovePath = new List<Vector3>();

    private Vector3 _startPosition;
    private int _target = 1;
    private int _direction = 1;

    private void Start()
    {
        _startPosition = transform.position;
    }

    private void Update()
    {
        if (isStopped || TotalStatic)
            return;

        // Point 0 is the start position, the others are MovePath; the ends turn it around.
        var target = _target == 0 ? _startPosition : MovePath[_target - 1];
        transform.position = Vector3.MoveTowards(transform.position, target, Speed * Time.deltaTime);
        if (transform.position == target)
        {
            if (_target + _direction < 0 || _target + _direction > MovePath.Count)
                _direction = -_direction;
            _target += _direction;
        }
    }

    public void StopMoving()
    {
        isStopped = true;
    }

    public void StartMoving()
    {
        isStopped = false;
    }

    public void ForceToHole(Vector3 point)
    {
        transform.position = Vector3.MoveTowards(transform.position, point, 5 * Time.fixedDeltaTime);
    }
}
