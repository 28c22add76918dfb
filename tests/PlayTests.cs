/*
 * Plays the level from a fresh scene and checks the hole, the items it meets and the end of the
 * level. Each test advances the scene with Run, pressing, releasing or clicking the Input control
 * and stepping frames. The stub's fixed step is 1/60 s, so 60 frames are one second; this turns
 * the frame counts below into times and the position changes into speeds. Checks read Player,
 * UI.Instance and GameManager.Instance. A reload is detected when GameManager.Instance is no
 * longer the object held before.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PlayTests : SceneTest
{
    [Fact]
    public void LevelStartShowsLevelPathDotsPickupsAndTutorial()
    {
        Run("frames 1");
        Assert.Contains("GameAnalytics: initialised", Log);
        Assert.Equal(("1", "2"), (UI.Instance.Progression.CurrentLevel.text, UI.Instance.Progression.NextLevel.text));
        Assert.Equal(Vector3.zero, Player.transform.position);
        Assert.Equal(16, AllShown("Arrow").Length);
        var dots = AllShown("Dot");
        Assert.Equal(13, dots.Length);
        Assert.All(dots, d => Assert.Equal(GameManager.Instance.LevelGenerator.Shemes[0].EnemyPathColor, d.GetComponent<SpriteRenderer>().color));
        var pickups = Object.FindObjectsOfType<Collectable>();
        Assert.Equal(new[] { 2f, 4f }, pickups.Select(p => p.transform.position.z));
        Assert.Equal(Collectable.ItemType.Invincible, pickups[1].itemType);
        Assert.Null(Shown("EditorHint"));
        var bridge = Shown("Bridge");
        // Every fixed joint under the bridge must link to the bridge's own rigidbody.
        Assert.All(bridge.GetComponentsInChildren<FixedJoint>(), j => Assert.Equal(bridge.GetComponent<Rigidbody>(), j.connectedBody));

        var hand = Object.FindObjectOfType<HandAnimation>();
        Assert.Equal(hand.ColorTextEnabled, hand.TapAndHold.color);
        // The hint texts swap every 125 frames, about two seconds: after one swap Release is lit,
        // and after two TapAndHold is lit again.
        Run("frames 125");
        Assert.Equal((hand.ColorTextDisabled, hand.ColorTextEnabled), (hand.TapAndHold.color, hand.Release.color));
        Run("frames 125");
        Assert.Equal(hand.ColorTextEnabled, hand.TapAndHold.color);

        // A level whose path has no points shows no arrows, and nothing throws.
        Player.MovePath.Positions.Clear();
        Player.InitLevel(1);
        Run("frames 1");
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void HoldingSpeedsTheHoleUpAndReleasingSlowsItDown()
    {
        Run("frames 30");
        Assert.Equal(Vector3.zero, Player.transform.position);
        Run("press Input", "frames 30");
        Assert.Equal(Player.State.HoldMoving, Player.state);
        Assert.True(UI.Instance.InGameMenu.activeSelf && !UI.Instance.MainMenu.activeSelf);
        Assert.False(Object.FindObjectOfType<MovingItem>().isStopped);
        var z = Player.transform.position.z;
        Run("frames 6");
        // Six frames are 0.1 s, so 0.8 units means a holding speed of 8 units per second.
        Assert.Equal(8f / 10, Player.transform.position.z - z, 3);

        Run("release Input", "frames 30");
        Assert.Equal(Player.State.DefaultMoving, Player.state);
        z = Player.transform.position.z;
        Run("frames 6");
        // After release, 0.3 units in 0.1 s is a default speed of 3 units per second, and the
        // arrows are cleared once the hole moves.
        Assert.Equal(3f / 10, Player.transform.position.z - z, 3);
        Assert.Equal(Color.clear, AllShown("Arrow")[0].GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void TheHoleSwallowsCubesAndTheBarFills()
    {
        var cube = Shown("Cube");
        Run("press Input", "frames 41");
        Assert.Equal(9, cube.layer);
        Run("frames 10");
        Assert.True(cube == null);
        Assert.Contains("Handheld.Vibrate", Log);
        // The bar shows the progress when the cube was eaten, 0.7 past it.
        Assert.Equal(5.3f / Player.MovePath.GetPathDistance(), UI.Instance.Progression.ProgressionImage.fillAmount, 1);
    }

    [Fact]
    public void TheHoleHaltsMoversPullsThemInAndGivesBackThoseThatLeave()
    {
        Run("click Input", "frames 10");
        var mover = Object.FindObjectOfType<MovingItem>();
        // Placed 1.2 units to the side of the hole, the mover halts and goes to layer 9; five
        // units further away it resumes on layer 0.
        mover.transform.position = Player.transform.position + new Vector3(1.2f, 0.3f, 0);
        Run("frames 1");
        Assert.True(mover.isStopped);
        Assert.Equal(9, mover.gameObject.layer);
        mover.transform.position += Vector3.right * 5;
        Run("frames 1");
        Assert.False(mover.isStopped);
        Assert.Equal(0, mover.gameObject.layer);

        // With a further 0.5 offset along z, the mover is held for 30 frames, ends up static and
        // is destroyed.
        mover.transform.position = Player.transform.position + new Vector3(1.2f, 0.3f, 0.5f);
        Run("frames 30");
        Assert.True(mover.TotalStatic);
        Assert.True(mover == null);
    }

    [Fact]
    public void PickupsVibratePunchAndMakeTheHoleInvincible()
    {
        Run("press Input", "frames 12");
        Assert.Null(Shown("Coin"));
        Assert.Contains("Handheld.Vibrate", Log);
        // Twelve frames in, the coin is taken and the hole is scaled up; 28 frames later, 40 in
        // all, the scale is back to one.
        Assert.True(Player.transform.localScale.x > 1);
        Run("frames 28");
        Assert.Equal(Vector3.one, Player.transform.localScale);
        var bar = Player.InvincibleBar.transform;
        var full = bar.localScale.x;
        Run("frames 60");
        // After 60 frames, one second, the bar has lost a third of a unit of x scale.
        Assert.Equal(full - 1f / 3, bar.localScale.x, 2);

        // Held, the hole reaches the danger item while still invincible: it is eaten, nothing fails.
        Run("frames 80");
        Assert.Null(Shown("Danger"));
        Assert.Equal(Player.State.HoldMoving, Player.state);
    }

    [Fact]
    public void CollectableV2IsPulledInShrinksAndGoes()
    {
        var other = Object.Instantiate(Shown("Cube")).AddComponent<CollectableV2>();
        other.gameObject.AddComponent<Rigidbody>();
        // MoveTo sends the copy 2 units to the right; 15 frames are a quarter second, and by 31
        // frames in all it is destroyed.
        other.MoveTo(other.transform.position + Vector3.right * 2, 4);
        Run("frames 15");
        Assert.Equal(1, other.transform.position.x, 1);
        Run("frames 16");
        Assert.True(other == null);

        var gem = Object.FindObjectOfType<CollectableV2>();
        Run("press Input", "frames 65");
        // Held for 65 frames, the gem sinks below the ground and lies at z below 8.5; it later
        // shrinks and is destroyed.
        Assert.True(gem.transform.position.y < 0);
        Assert.True(gem.transform.position.z < 8.5f);
        Run("frames 150");
        Assert.True(gem.transform.localScale.x < 1);
        Run("frames 100");
        Assert.True(gem == null);
    }

    [Fact]
    public void TheDangerItemFailsTheRunAndTheSceneReloads()
    {
        var manager = GameManager.Instance;
        Run("click Input", "frames 480");
        Assert.NotSame(manager, GameManager.Instance);
        // Outside testing, the fail reloads the scene within 480 frames without ever showing the
        // old manager's fail screen.
        Assert.False(manager.failed.activeSelf);

        // While testing the fail shows its screen, stops the hole and vibrates.
        Run("click TestButton");
        manager = GameManager.Instance;
        manager.TriggerNoInputFail();
        Assert.True(manager.failed.activeSelf);
        Assert.Equal(Player.State.Failed, Player.state);
        Assert.EndsWith("Handheld.Vibrate\n", Log);
        // The reload lands 60 or 61 frames after the fail, about one second.
        Run("frames 59");
        Assert.Same(manager, GameManager.Instance);
        Run("frames 2");
        Assert.NotSame(manager, GameManager.Instance);
    }

    [Fact]
    public void TheWinObjectWinsKeepsTheNextLevelAndReloads()
    {
        var manager = GameManager.Instance;
        Run("press Input", "frames 240");
        Assert.True(manager.Win.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1, UI.Instance.Progression.ProgressionImage.fillAmount);
        Assert.NotNull(Shown("Confetti"));
        Assert.NotNull(Shown("Stars"));
        var end = Player.transform.position;
        // After release the hole stays where it won. 120 frames, two seconds, after release the
        // scene has reloaded. One frame later the labels read 2 and 3 and the second scheme is
        // current.
        Run("release Input", "frames 5");
        Assert.Equal(end, Player.transform.position);
        Run("frames 115");
        Assert.NotSame(manager, GameManager.Instance);
        Run("frames 1");
        Assert.Equal(("2", "3"), (UI.Instance.Progression.CurrentLevel.text, UI.Instance.Progression.NextLevel.text));
        Assert.Equal(GameManager.Instance.LevelGenerator.Shemes[1], LevelGenerator.CurrentSheme);
    }

    [Fact]
    public void ATapAfterTheEndReloadsAtOnce()
    {
        Run("press Input", "frames 240", "release Input");
        var manager = GameManager.Instance;
        Run("press Input");
        Assert.NotSame(manager, GameManager.Instance);
        Run("release Input");
    }

    [Fact]
    public void MoversGoBackAndForthAndTrainCarsFollowAndDie()
    {
        var mover = Object.FindObjectOfType<MovingItem>();
        Run("frames 30");
        // Before the tap the mover is at x -3. 178 frames after the tap it is at 3, and 30 frames
        // later it is back at 2, so it turns at the end.
        Assert.Equal(-3, mover.transform.position.x);
        Run("click Input", "frames 178");
        Assert.Equal(3, mover.transform.position.x, 1);
        Run("frames 30");
        Assert.Equal(2, mover.transform.position.x, 1);

        Engine.LoadScene(Scene.Name);
        Run("frames 1");
        var cars = Object.FindObjectsOfType<MoveByPath>();
        Assert.Equal(3, cars.Length);
        // Only the first car starts out shown and solid. After 60 frames the second shows but the
        // third does not, and by 360 frames the first is destroyed.
        Assert.Equal(new[] { true, false, false }, cars.Select(c => c.GetComponent<MeshRenderer>().enabled));
        Assert.Equal(new[] { true, false, false }, cars.Select(c => c.GetComponent<MeshCollider>().enabled));
        Run("frames 60");
        Assert.Equal(8 - 2, cars[0].transform.position.x, 1);
        Assert.True(cars[1].GetComponent<MeshRenderer>().enabled);
        Assert.False(cars[2].GetComponent<MeshRenderer>().enabled);
        Run("frames 300");
        Assert.True(cars[0] == null);
    }

    [Fact]
    public void TheRingsTurnAndTakeThePanelsColoursAndTheDangerItemStaysAwake()
    {
        var rings = Object.FindObjectOfType<HoleRotation>();
        Run("frames 1");
        var before = rings.transform.rotation.eulerAngles.y;
        Run("frames 1");
        // Each frame the rings turn 2 degrees back about y; typing 5 makes it 5 degrees.
        Assert.Equal(before - 2, rings.transform.rotation.eulerAngles.y, 1);
        Run("click DebugButton", "slider FirstG 0.1", "type HoleRotation 5");
        Assert.Equal(new Color(1, 0.1f, 0), rings.RenderFirst.material.color);
        before = rings.transform.rotation.eulerAngles.y;
        Run("frames 1");
        Assert.Equal(before - 5, rings.transform.rotation.eulerAngles.y, 1);

        Run("frames 70");
        // The stub puts a body to sleep after more than 60 still steps. After 70 frames the still
        // bridge sleeps, so the danger item must have moved or been woken.
        Assert.False(Shown("Danger").GetComponent<Rigidbody>().IsSleeping());
        Assert.True(Shown("Bridge").GetComponent<Rigidbody>().IsSleeping());
    }
}
