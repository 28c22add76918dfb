/*
 * Displays the current and next level numbers and drives a progress image's fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIProgression : MonoBehaviour
{
    public Text CurrentLevel;
    public Text NextLevel;
    public Image ProgressionImage;

    public void SetUp(int current)
    {
        CurrentLevel.text = current.ToString();
        // For current 3 the labels read "3" and "4".
        NextLevel.text = (current + 1).ToString();
    }

    public void UpdateFillAmount(float progress)
    {
        // Image.fillAmount clamps to the 0–1 range.
        ProgressionImage.fillAmount = progress;
    }
}
