/*
 * Loops a tap-and-hold hint. The hand squashes, then the ring fades in and grows to 1.1 over 2 s
 * with TapAndHold highlighted. Next the hand resets and the ring drops to zero with Release
 * highlighted. After a 2 s zero-to-zero scale tween, Start runs again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HandAnimation : MonoBehaviour
{
    private Color _whiteAlpha = new Color(1, 1, 1, 0);
    private Color _whiteAlphe2 = new Color(1, 1, 1, 0.7f);

    public Image ImageHand;
    public Image ImageRound;

    public Text TapAndHold;
    public Text Release;

    public Color ColorTextEnabled;
    public Color ColorTextDisabled;

    /// <summary>
    /// Restarted from the last callback, so each pass first resets the ring to invisible and zero
    /// scale.
    /// </summary>
    void Start()
    {
        ImageRound.transform.localScale = Vector3.zero;
        ImageRound.color = _whiteAlpha;
        ImageHand.transform.DOScale(new Vector3(1f, 0.85f, 1), 0.01f).onComplete += () =>
        {
            ImageRound.DOColor(_whiteAlphe2, 2.3f);
            TapAndHold.color = ColorTextEnabled;
            Release.color = ColorTextDisabled;
            ImageRound.transform.DOScale(new Vector3(1.1f,1.1f,1.1f), 2f).onComplete += () =>
            {
                ImageHand.transform.localScale = Vector3.one;
                ImageRound.transform.localScale = Vector3.zero;
                TapAndHold.color = ColorTextDisabled;
                Release.color = ColorTextEnabled;
                ImageRound.transform.DOScale(Vector3.zero, 2f).onComplete += () =>
                {
                    Start();
                };
            };
        };
    }

}
