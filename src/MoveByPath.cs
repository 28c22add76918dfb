/*
 * Moves a car from point to point along a MovePathEditor's EndPoints at Speed, once SetPath and
 * then StartMoving have been called; PauseMoving and StopMoving both only clear the moving flag.
 * Callback must be set before NeedCallback is.
 */
using System;
using UnityEngine;

/// <summary>
/// A train car: moves along the path it was given while started.
/// </summary>
public class MoveByPath : MonoBehaviour
{
    public float Speed;

    /// <summary>
    /// While set, Callback is called every frame.
    /// </summary>
    public bool NeedCallback;
    public Action Callback;

    private MovePathEditor _path;
    private int _index;
    private bool _isMoving;
    private bool _deathOnComplitePath;

    public void SetPath(MovePathEditor path)
    {
        _path = path;
        _index = 0;
    }

    public void PauseMoving()
    {
        _isMoving = false;
    }

    public void StartMoving()
    {
        _isMoving = true;
    }

    public void StopMoving()
    {
        _isMoving = false;
    }

    public void SetDeathOnComplitePath()
    {
        _deathOnComplitePath = true;
    }

    public void ForceToHole(Vector3 point)
    {
        transform.position = Vector3.MoveTowards(transform.position, point, 5 * Time.fixedDeltaTime);
    }

    private void Update()
    {
        if (NeedCallback)
            Callback();

        // The path is read only while moving, so SetPath must come before StartMoving.
        if (!_isMoving || _index >= _path.Positions.Count)
            return;

        var target = _path.Positions[_index].EndPoint;
        transform.position = Vector3.MoveTowards(transform.position, target, Speed * Time.deltaTime);
        // _index advances only on arrival, and only the arrival at the last point can destroy the
        // car.
        if (transform.position == target && ++_index == _path.Positions.Count && _deathOnComplitePath)
            Destroy(gameObject);
    }
}
