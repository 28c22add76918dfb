/*
 * Drives the level editor through its panels and then checks the scene and SaveHandler.objects.
 * Each test hands Run a sequence of text commands, then inspects objects found by Shown or
 * AllShown. The commands include clicks, presses and releases of named controls, pointer moves
 * built by MouseAt, down and up, typed values, slider settings and frame counts. Placed, drawn and
 * deleted objects are checked for where they land and for whether they are in the saved list. The
 * undo test chains edits so that each undo must reverse only the latest one.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class EditorTests : SceneTest
{
    /// <summary>
    /// The check passes when the points are closer than the tolerance in straight-line distance, so
    /// an error in one axis can use the whole allowance; the message shows both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f) =>
        Assert.True(Vector3.Distance(expected, actual) < tolerance, expected + " != " + actual);

    /// <summary>
    /// Draws one straight stroke of cubes along x at depth z with cube drawing on; after the drag
    /// the toggle and then the button are clicked again.
    /// </summary>
    static void DrawStroke(float fromX, float toX, float z) =>
        Run("click DrawButton", "click DrawCubesToggle", MouseAt(fromX, z), "down", MouseAt(toX, z), "up", "click DrawCubesToggle", "click DrawButton");

    [Fact]
    public void TheDebugPanelAppliesTypedValuesAndPresetsAndIgnoresBadInput()
    {
        // 5x is malformed, so DefaultSpeed must keep the 5 typed just before it.
        Run("click DebugButton", "type DefaultSpeed 5", "type DefaultSpeed 5x", "type EnemySpeed 4", "type EnemyTrainSize 2");
        Assert.Equal(5, Player.DefaultSpeed);
        Assert.Equal(4, Object.FindObjectOfType<MovingItem>().Speed);
        var train = Object.FindObjectOfType<EnemyTrain>();
        Assert.Equal(2, train.TrainSize);
        // The preset's invariant text is read the same under a comma-decimal locale.
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        Run("click PresetFast");
        // The culture is restored before the asserts, so a failing check cannot leave the
        // comma-decimal culture set for later tests.
        System.Globalization.CultureInfo.CurrentCulture = culture;
        Assert.Equal((4f, 10f, 1.2f, 0.2f), (Player.DefaultSpeed, Player.BoostSpeed, Player.DefaultSize, Player.TransitionInTime));
        Assert.Equal((3f, 3f), (train.Speed, train.TrainTrashHold));
        Assert.Equal("4", Shown("DefaultSpeed").GetComponent<UnityEngine.UI.InputField>().text);

        Run("click PlaceButton");
        Assert.Null(Shown("DebugPanel"));
        Assert.NotNull(Shown("PlacePanel"));
    }

    [Fact]
    public void TheCameraMovesRotatesResetsAndZooms()
    {
        var camera = Camera.main.transform;
        Run("click CameraButton", "click MoveToggle", "mouse 500 500", "down", "mouse 520 500", "up");
        // A 20-pixel drag along x moves the camera's parent 20 units along x, with y and z left at
        // 0 and 12.
        Near(new Vector3(20, 0, 12), camera.parent.position);
        Run("click MoveReset");
        Near(new Vector3(0, 24, 12), camera.position);

        var start = camera.rotation;
        Run("press RotateLeft", "frames 8", "release RotateLeft");
        // Eight held frames turn the camera 10 degrees about world up, 1.25 degrees per frame;
        // only the direction of the camera's up axis is compared.
        Near(Quaternion.AngleAxis(10, Vector3.up) * start * Vector3.up, camera.rotation * Vector3.up, 0.001f);
        Run("click RotateReset");
        Near(start * Vector3.up, camera.rotation * Vector3.up, 0.001f);
        Run("slider Zoom 15");
        Assert.Equal(75, Camera.main.fieldOfView);
    }

    [Fact]
    public void ACubeIsDraggedFromItsButtonAndCommitted()
    {
        Run("click PlaceButton", "press CubeButton");
        Assert.Null(Shown("PlacePanel"));
        Assert.Empty(SaveHandler.objects);
        // Releasing over (-4, 4) drops the cube. The down and up that follow confirm it, and only
        // then is it saved with its collider on.
        Run(MouseAt(-4, 4), "release CubeButton", "down", "up");
        var placed = Shown("PlacedBlock");
        Near(new Vector3(-4, 0.15f, 4), placed.transform.position);
        Assert.Contains(placed, SaveHandler.objects);
        Assert.True(placed.GetComponentInChildren<BoxCollider>().enabled);
        Assert.NotNull(Shown("PlacePanel"));
    }

    [Fact]
    public void AMovingCubeIsPlacedWithItsPath()
    {
        // The drag from z 7 to z 9 lays the path, but the item is saved only after the further
        // down and up below.
        Run("click PlaceButton", "press MovingCubeButton", MouseAt(-4, 4), "release MovingCubeButton", MouseAt(-4, 7), "down", MouseAt(-4, 9), "up");
        var item = Shown("MovingBlock").GetComponentInChildren<MovingItem>();
        Assert.Empty(SaveHandler.objects);
        Run("down", "up");
        Assert.True(item.MovePath.Count > 3);
        // The path starts at x -1, not at the drop point x -4; its second point is where the drag
        // began.
        Near(new Vector3(-1, 0.3f, 4), item.MovePath[0]);
        Near(new Vector3(-4, 0.3f, 7), item.MovePath[1]);
        Near(new Vector3(-4, 0.3f, 9), item.MovePath.Last(), 0.5f);
        Assert.True(item.isStopped);
        Assert.Contains(item.transform.parent.gameObject, SaveHandler.objects);
        Assert.NotNull(Shown("PlacePanel"));
    }

    [Fact]
    public void ATrainIsPlacedAndItsPathDrawn()
    {
        Run("click PlaceButton", "press TrainButton", MouseAt(-4, 10), "release TrainButton", "down", MouseAt(-4, 14));
        var spot = Shown("TrainSpot");
        Assert.DoesNotContain(spot, SaveHandler.objects);
        Run("up");
        var path = spot.GetComponentInChildren<MovePathEditor>();
        Near(new Vector3(-4, 0.46f, 10), path.GetStartPosition());
        Assert.True(path.Positions.Count > 3);
        Near(new Vector3(-4, 0.46f, 14), path.Positions.Last().EndPoint);
        Assert.Contains(spot, SaveHandler.objects);
        Assert.All(spot.GetComponentsInChildren<BoxCollider>(), c => Assert.True(c.enabled));
        Assert.NotNull(Shown("PlacePanel"));
    }

    [Fact]
    public void AStrokeLaysCubesApartAndClickAndDragDeleteRemoveThem()
    {
        DrawStroke(-6, -2, 2);
        var blocks = AllShown("Block");
        // The 4-unit stroke gives five blocks with four gaps of 0.8 to 0.9 each, spanning 3.2 to
        // 3.6 units.
        Assert.Equal(5, blocks.Length);
        for (int i = 1; i < blocks.Length; i++)
            Assert.InRange(Vector3.Distance(blocks[i - 1].transform.position, blocks[i].transform.position), 0.8f, 0.9f);
        Assert.All(blocks, b => Assert.True(b.GetComponentInChildren<BoxCollider>().enabled && SaveHandler.objects.Contains(b)));

        Run("click DrawButton", "click DeleteToggle", MouseAt(-6, 2), "down", "up", MouseAt(8, 8), "down", "up", "click DeleteToggle");
        // This is compared with == rather than Assert.Null, since the array keeps the reference
        // after the block is destroyed.
        Assert.True(blocks[0] == null);
        // The click at (8, 8) must delete nothing: four blocks stay saved and the Train is still
        // shown.
        Assert.Equal(4, SaveHandler.objects.Count);
        Assert.NotNull(Shown("Train"));

        Run("click DrawDeleteToggle", MouseAt(-5.5f, 2), "down", MouseAt(-1.5f, 2), "up");
        Assert.All(blocks, b => Assert.True(b == null));
        Assert.Empty(SaveHandler.objects);
    }

    [Fact]
    public void TheHolePathIsDrawnAsTheLine()
    {
        Run("click DrawButton", "click DrawPathButton");
        Assert.Null(Shown("DrawPanel"));
        Run(MouseAt(-3, 2), "down", MouseAt(-3, 20), "up");
        var path = DrawHolePathHandler.path;
        Near(new Vector3(-3, 0, 2), path[0]);
        Near(new Vector3(-3, 0, 20), path.Last(), 0.2f);
        Assert.Equal(path.Count, Object.FindObjectOfType<LineRenderer>().positions.Length);
        Assert.NotNull(Shown("DrawPanel"));
    }

    [Fact]
    public void UndoReversesEachEditInTurn()
    {
        Run("click PlaceButton", "press CubeButton", MouseAt(-4, 4), "release CubeButton", "down", "up", "click PlaceButton", "click UndoButton");
        Assert.Null(Shown("PlacedBlock"));
        Assert.Empty(SaveHandler.objects);

        DrawStroke(-6, -2, 2);
        // One undo takes away the whole five-block stroke, not only its last block.
        Run("click UndoButton");
        Assert.Empty(AllShown("Block"));

        DrawStroke(-6, -2, 2);
        Run("click DrawButton", "click DeleteToggle", MouseAt(-6, 2), "down", "up", "click DeleteToggle", "click UndoButton");
        Assert.Equal(5, SaveHandler.objects.Count);
        Near(new Vector3(-6, 0.147f, 2), SaveHandler.objects.Last().transform.position);

        Run("click DrawDeleteToggle", MouseAt(-6.5f, 2), "down", MouseAt(-1.5f, 2), "up", "click DrawDeleteToggle", "click UndoButton");
        Assert.Equal(5, SaveHandler.objects.Count);

        // A drag-delete superseded by another undone event is not brought back with the next one.
        Run("click DrawDeleteToggle", MouseAt(-6.5f, 2), "down", MouseAt(-5, 2), "up", "click DrawDeleteToggle");
        Run("click DrawPathButton", MouseAt(3, 2), "down", MouseAt(3, 6), "up", "click UndoButton");
        Run("click DrawDeleteToggle", MouseAt(-2, 2), "down", "up", "click DrawDeleteToggle", "click UndoButton");
        Assert.Equal(2, SaveHandler.objects.Count);

        Run("click DrawPathButton", MouseAt(-3, 2), "down", MouseAt(-3, 6), "up");
        // The path is copied by ToList, so later edits to the shared path list cannot change the
        // expected value.
        var first = DrawHolePathHandler.path.ToList();
        Run("click DrawPathButton", MouseAt(3, 2), "down", MouseAt(3, 6), "up", "click UndoButton");
        Assert.Equal(first, DrawHolePathHandler.path);
    }

    [Fact]
    public void TestingCopiesTheLevelAsideAndBackToEditorReturns()
    {
        Run("click PlaceButton", "press CubeButton", MouseAt(-3.5f, 4), "release CubeButton", "down", "up", "click PlaceButton");
        Run("click DrawButton", "click DrawPathButton", MouseAt(-4, 2), "down", MouseAt(-4, 8), "up", "click DrawCubesToggle", "click TestButton");
        var copy = Shown("TestPath").transform.GetChild(0);
        // The level is copied 200 units to the left under TestPath, so the cube at x -3.5 becomes
        // -203.5.
        Near(new Vector3(-203.5f, 0.15f, 4), copy.position);
        Assert.True(Player.IsTesting);
        Near(DrawHolePathHandler.path[0] + Vector3.left * 200, Player.transform.position);
        Assert.False(Shown("DrawCubesToggle").GetComponent<UnityEngine.UI.Toggle>().isOn);
        Near(new Vector3(-200, 0, 12), Camera.main.transform.parent.position);
        Run("frames 60");
        Assert.Equal(0, copy.childCount);
        // The path starts at z 2, shifted to (-204, 0, 2); after 60 frames, one second, the hole
        // has gone 3.05 along z.
        Near(new Vector3(-204, 0, 5.05f), Player.transform.position);

        Run("click BackButton");
        Near(new Vector3(0, 0, 12), Camera.main.transform.parent.position);
    }

    [Fact]
    public void TheStartRefusesHiddenControlsUnknownCommandsAndBadNumbers()
    {
        // Run carries on after each refused or unknown command, so all five messages reach the
        // log; the Zoom slider is only shown once the camera panel is opened, as in the camera
        // test.
        Run("press CubeButton", "release CubeButton", "jump", "frames x", "slider Zoom");
        Assert.Contains("refused: no Transform shown under the name CubeButton", Log);
        Assert.Contains("refused: CubeButton is not pressed", Log);
        Assert.Contains("unknown command: jump", Log);
        Assert.Contains("refused: frames x (a number is missing or malformed)", Log);
        Assert.Contains("refused: no Slider shown under the name Zoom", Log);
    }
}
