/*
 * Clicking the rate button calls RateInsideAppiOS.DisplayReviewDialog and shows its boolean result
 * in InfoText.
 */
using LorriTro;
using UnityEngine;
using UnityEngine.UI;

public class RateTest : MonoBehaviour
{
    public Text InfoText;

    public void RateButtonClicked()
    {
        bool result = RateInsideAppiOS.DisplayReviewDialog();
        // The bool is concatenated as "True" or "False", so the label reads, for example, "Result:
        // True".
        InfoText.text = "Result: " + result;
    }
}
