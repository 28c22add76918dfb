/*
 * Each physics step turns the hole about the down axis by the DebugPanel's rotation value. It also
 * copies the panel's two colors onto its renderers' own material instances.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Object = UnityEngine.Object;

public class HoleRotation : MonoBehaviour
{
    public float Speed;
    public Renderer RenderFirst;
    public Renderer RenderSecond;

    private void FixedUpdate()
    {
        transform.Rotate(Vector3.down, DebugPanel.Instance.HoleRotationItSelf.GetValue());
        RenderFirst.material.color = DebugPanel.Instance.FirstColor;
        RenderSecond.material.color = DebugPanel.Instance.SecondColor;
    }
}
