// Stand-in for the iOS in-app review prompt (LorriTro.RateInsideAppiOS): this platform has none, so
// the dialog is never shown and the call answers false.
namespace LorriTro
{
    public static class RateInsideAppiOS
    {
        public static bool DisplayReviewDialog() => false;
    }
}
