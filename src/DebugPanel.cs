/*
 * Singleton panel that turns its DebugField and slider values into live game settings. ApplyValues
 * reads the fields and pushes the results onto the player, onto each MovingItem and EnemyTrain
 * present at that moment, and into the panel's own colour and rotation fields. It runs on Awake,
 * on Start and whenever a child field reports an edit. ApplyConfig writes a preset into the
 * fields, each SetValue of which can already trigger ApplyValues, then applies once more.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class DebugPanel : MonoBehaviour
{
    public DebugField DefaultSpeed;
    public DebugField DefaultSize;
    public DebugField TransitionInTime;
    public DebugField HoldSpeed;

    public DebugField EnemySpeed;
    public DebugField EnemyTrainSpeed;
    public DebugField EnemyTrainFreq;
    public DebugField EnemyTrainSize;

    public DebugField HoleRotationItSelf;

    public Slider FirstRSlider;
    public Slider FirstGSlider;
    public Slider FirstBSlider;

    public Slider SecondRSlider;
    public Slider SecondGSlider;
    public Slider SecondBSlider;

    public static DebugPanel Instance;

    public Color FirstColor;
    public Color SecondColor;

    public float RotationSpeed;

    void Awake()
    {
        Instance = this;
        ApplyValues();
    }

    void Start()
	{
		// Running again in Start reapplies the values after every object's Awake has run.
		ApplyValues();
	    FindObjectOfType<SwitchDebug>().UpdatePanel();
    }

	public void OnValueChange()
	{
		ApplyValues();
	}

	void ApplyValues()
	{
	    Player player = GameManager.Instance.player;
	    player.DefaultSpeed = DefaultSpeed.GetValue();
	    player.BoostSpeed = HoldSpeed.GetValue();
	    player.TransitionInTime = TransitionInTime.GetValue();
	    // TransitionOutTime is fixed at 0.1 instead of being read from a field.
	    player.TransitionOutTime = 0.1f;
	    player.DefaultSize = DefaultSize.GetValue();
	    player.BoostSize = DefaultSize.GetValue();


		// Objects spawned after this call keep their own speeds until the next apply.
		foreach (var item in FindObjectsOfType<MovingItem>())
		{
			item.Speed = EnemySpeed.GetValue();
		}

		foreach (var train in FindObjectsOfType<EnemyTrain>())
		{
			train.Speed = EnemyTrainSpeed.GetValue();
			train.TrainTrashHold = EnemyTrainFreq.GetValue();
			// Train size is truncated toward zero, for example 3.9 becomes 3.
			train.TrainSize = (int)EnemyTrainSize.GetValue();
        }

        // Only r, g and b come from the sliders, so alpha keeps its previous value.
        FirstColor.r = FirstRSlider.value;
	    FirstColor.g = FirstGSlider.value;
	    FirstColor.b = FirstBSlider.value;

	    SecondColor.r = SecondRSlider.value;
	    SecondColor.g = SecondGSlider.value;
	    SecondColor.b = SecondBSlider.value;

        RotationSpeed = HoleRotationItSelf.GetValue();
    }

	public void ApplyConfig(GameDebugConfig config)
	{
		DefaultSpeed.SetValue(config.DefaultSpeed);
		DefaultSize.SetValue(config.DefaultSize);
		TransitionInTime.SetValue(config.TransitionInTime);
		HoldSpeed.SetValue(config.HoldSpeed);
		EnemySpeed.SetValue(config.EnemySpeed);
		EnemyTrainSpeed.SetValue(config.EnemyTrainSpeed);
		EnemyTrainFreq.SetValue(config.EnemyTrainFreq);
		ApplyValues();
	}
}
