using DG.Tweening;
using UnityEngine;

/// <summary>
/// The hole. It stands still until the first press, then runs along MovePath, faster while held.
/// </summary>
public class Player : MonoBehaviour
{
    public enum State
    {
        Idle,
        DefaultMoving,
        HoldMoving,
        Failed
    }

    public State state;

    public float DefaultSpeed;
    public float BoostSpeed;
    public float TransitionInTime;
    public float TransitionOutTime;
    public float DefaultSize;
    public float BoostSize;

    public float InvincibleTime = 3;
    public InvincibleBar InvincibleBar;

    public MovePathEditor MovePath;
    public bool IsTesting;

    /// <summary>
    /// The path point the hole heads for; past the last one it keeps its last direction.
    /// </summary>
    public int _currentIndex;
    public Vector3 moveDirection;

    private float _boost;
    private int _eatenBlocks;
    private float _invincibleUntil;

    public void InitLevel(int level)
    {
        UI.Instance.Progression.SetUp(level);
        _currentIndex = 0;
        transform.position = MovePath.GetStartPosition();
        if (MovePath.Positions.Count > 0)
            moveDirection = MovePath.Positions[0].EndPoint - transform.position;
        GetComponent<DrawPlayerMovePath>().OnStart();
    }

    private void Update()
    {
        if (state == State.Idle || state == State.Failed)
            return;

        // Eases between the default and the hold speed and size over the transition times.
        bool hold = state == State.HoldMoving;
        _boost = Mathf.MoveTowards(_boost, hold ? 1 : 0, Time.deltaTime / (hold ? TransitionInTime : TransitionOutTime));
        transform.localScale = Vector3.one * Mathf.Lerp(DefaultSize, BoostSize, _boost);
        float step = Mathf.Lerp(DefaultSpeed, BoostSpeed, _boost) * Time.deltaTime;

        // The test run follows the drawn path, moved to the test copy 200 units to the left.
        int count = IsTesting ? DrawHolePathHandler.path.Count : MovePath.Positions.Count;
        while (_currentIndex < count)
        {
            var point = IsTesting ? DrawHolePathHandler.path[_currentIndex] + Vector3.left * 200f : MovePath.Positions[_currentIndex].EndPoint;
            moveDirection = point - transform.position;
            if (moveDirection.magnitude > step)
                break;
            step -= moveDirection.magnitude;
            transform.position = point;
            _currentIndex++;
        }
        transform.position += moveDirection.normalized * step;
    }

    private void OnTriggerEnter(Collider other)
    {
        // While invincible a danger item that reaches the hole loses its DangerItem, so the
        // shredder eats it like any other block.
        var dangerItem = other.GetComponent<DangerItem>();
        if (dangerItem != null && Time.time < _invincibleUntil)
            Destroy(dangerItem);
    }

    public void OnBlockEaten()
    {
        _eatenBlocks++;
    }

    public void ResetCoutner()
    {
        _eatenBlocks = 0;
    }

    public void AnimateCollect()
    {
        var scale = transform.localScale;
        transform.DOScale(scale * 1.2f, 0.1f).onComplete += () => transform.DOScale(scale, 0.1f);
    }

    public void SetInvincible()
    {
        _invincibleUntil = Time.time + InvincibleTime;
        InvincibleBar.ShowBar(InvincibleTime);
    }
}
