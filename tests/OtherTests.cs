/*
 * Checks single features outside play and editing: the debug save log, the rate button,
 * multi-display detection, the rising text effect, the train's marker fix and when ads are called.
 * Frames are stepped through Run or directly on Engine, and results are read from the scene and
 * from Log.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class OtherTests : SceneTest
{
    [Fact]
    public void DebugSaveLogsThePickupsAsJsonAndBase64()
    {
        Run("menu GameManager Debug Save");
        // The log is split into lines, so the JSON must match a whole line; the line after it
        // holds its Base64 form.
        var lines = Log.Split('\n');
        var json = Array.IndexOf(lines, "[{\"x\":0,\"y\":0.3,\"z\":8.5}]");
        Assert.True(json >= 0, Log);
        Assert.Equal(lines[json], GameManager.Instance.Base64Decode(lines[json + 1]));
    }

    [Fact]
    public void TheRateButtonShowsThatNoReviewWasShown()
    {
        Run("click RateButton");
        Assert.Equal("Result: False", Shown("RateText").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void OnlyAnActiveSecondDisplayMakesMultiDisplay()
    {
        Assert.False(MultiDisplayUtils.IsMultiDisplay());
        var single = Display.displays;
        Display.displays = new[] { single[0], new Display { active = false } };
        Assert.False(MultiDisplayUtils.IsMultiDisplay());
        Display.displays[1].active = true;
        Assert.True(MultiDisplayUtils.IsMultiDisplay());
        // Display.displays is static, so the original array is put back for later tests.
        Display.displays = single;
    }

    [Fact]
    public void EffectUpRisesFadesAndGoes()
    {
        var effect = new GameObject("Effect").AddComponent<EffectUp>();
        effect.text = effect.gameObject.AddComponent<TextMesh>();
        effect.transform.position = Vector3.up;
        effect.Init("+5");
        Assert.Equal("+5", effect.text.text);
        // Over 44 frames the text rises about 3 units from y 1 and fades out; one frame later the
        // effect is destroyed.
        Run("frames 44");
        Assert.InRange(effect.transform.position.y, 3.9f, 4);
        Assert.InRange(effect.text.color.a, 0, 0.01f);
        Run("frames 1");
        Assert.True(effect == null);
    }

    [Fact]
    public void TrainStartFixAlignsTheMarkersOnlyOutsidePlay()
    {
        var train = Object.FindObjectOfType<EnemyTrain>();
        train.MovePath.Positions[0].EndPoint = new Vector3(-6, 0.46f, 10);
        Engine.Frame();
        // A played frame leaves To in place even though the path's end point changed.
        Assert.Equal(new Vector3(-4, 0, 8), train.To.position);

        train.transform.position = new Vector3(9, 0.46f, 8);
        Engine.EditorUpdate();
        Assert.Equal(new Vector3(9, 0, 8), train.From.position);
        Assert.Equal(new Vector3(9, 0.46f, 8), train.SphereObject.transform.position);
        Assert.Equal(new Vector3(-6, 0, 10), train.To.position);
    }

    [Fact]
    public void AdsAreAskedForOnlyOnIPhone()
    {
        Run("press Input", "frames 240", "release Input");
        Assert.True(GameManager.Instance.Win.activeSelf);
        Assert.DoesNotContain("IronSource", Log);

        Application.platform = RuntimePlatform.IPhonePlayer;
        Engine.LoadScene(Scene.Name);
        Run("press Input", "frames 240", "release Input");
        Assert.Contains("IronSource: init INTERSTITIAL\nIronSource: loadInterstitial\n", Log);
        Assert.Contains("IronSource: showInterstitial Level_Complete", Log);
    }
}
