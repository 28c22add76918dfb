/*
 * Runs a level's flow from a scene-wide singleton. Awake sets up analytics, frame rate and the
 * level generator, and Start hands the current level to the player. Pointer input starts the game
 * on the first press, then switches the player between hold and default moving. Fail and win show
 * their screens and reload the scene after a tween-based delay. Both are guarded by the player's
 * Failed state, which a win also sets.
 */
using System.Text;
using UnityEngine;
using DG.Tweening;
using System;
using GameAnalyticsSDK;
using Random = UnityEngine.Random;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SimpleJSON;
using ObjectType = GameManager.ObjectType;

public class GameManager : MonoBehaviour
{
    public enum ObjectType
    {
        Cube,
        MovingCube,
        Enemy,
        MovingEnemy,
        Train,
        None
    }
    
    /// <summary>
    /// Assigned in Awake; if several managers exist, the last to wake wins.
    /// </summary>
    public static GameManager Instance;
    
    public GameObject failed;
    public GameObject Win;
    public VibrationManager vibration;
    public Player player;
    public LevelGenerator LevelGenerator;

    [Header("Other")]
    public bool IsEditor;
    public bool IsVeldalioLevels;

    private bool _isGameStarted;
    
    public Sprites Sprites;
    
    public ParticleSystem[] WinEffect;

    private void Awake()
    {
        Instance = this;
        GameAnalytics.Initialize();
        Sprites = GetComponent<Sprites>();
        Application.targetFrameRate = 60;
        // Prepared in Awake so CurrentLevel is ready when Start hands it to the player.
        LevelGenerator.OnStart();
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            IronSource.Agent.init("YOUR_IRONSOURCE_APP_KEY", new string[] { IronSourceAdUnits.INTERSTITIAL });
    }

    private void Start()
    {
        player.InitLevel(LevelGenerator.CurrentLevel);
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            IronSource.Agent.loadInterstitial();
    }

    /// <summary>
    /// Runs once, from the first input: opens the in-game menu if a UI exists, sets the player
    /// moving and releases every MovingItem in the scene.
    /// </summary>
    private void StartGame()
    {
        if(UI.Instance != null)
            UI.Instance.OpenUI(UI.UiType.InGameMenu);
        
        player.state = Player.State.DefaultMoving;

        var objs = FindObjectsOfType<MovingItem>();
        foreach (var obj in objs)
        {
            obj.isStopped = false;
        }
    }

    public void HandleInputDown()
    {
        // After a fail, any tap reloads the active scene at once instead of waiting for the
        // delayed reload.
        if (player.state == Player.State.Failed)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            return;
        }
        if (!_isGameStarted)
        {
            StartGame();
            _isGameStarted = true;
        }

        if (player.state == Player.State.Failed)
            return;
        // Held while pressed; HandleInputUp returns the player to DefaultMoving.
        player.state = Player.State.HoldMoving;
    }
    
    public void HandleInputUp()
    {
        if (player.state == Player.State.Failed)
            return;
        player.state = Player.State.DefaultMoving;
    }

    public void HandleCollect(Collectable.ItemType itemType)
    {
        vibration.HandleCollect();
        player.AnimateCollect();
        if (itemType == Collectable.ItemType.Invincible)
            player.SetInvincible();
    }

    public void HandleFail()
    {
        if (player.state == Player.State.Failed)
            return;
        
        // Only test runs and IsVeldalioLevels mark the player failed and show the fail screen. The
        // reload below happens in every case.
        if (TestGame.isTesting || IsVeldalioLevels)
        {
            player.state = Player.State.Failed;
            vibration.HandleFail();
            failed.SetActive(true);
        }

        // Tweening this object's own transform serves as a 1 s timer before the reload.
        transform.DOMove(Vector3.zero, 1f).onComplete += () =>
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        };
    }

    public void HandleWin()
    {
        if (player.state == Player.State.Failed)
            return;
        
        // A win reuses the Failed state, so later HandleFail and HandleWin calls return early and
        // the next tap reloads the scene.
        player.state = Player.State.Failed;
        vibration.HandleFail();
        Win.SetActive(true);
        LevelGenerator.OnLevelComplete();
        
        // The progress bar is filled completely, whatever the measured progress.
        UI.Instance.Progression.UpdateFillAmount(1);

        transform.DOMove(Vector3.zero, 2f).onComplete += () =>
        {

            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        };

        // Each win effect spawns one unit higher than the one before, starting at the player's
        // position.
        int q = 0;
        foreach (var effect in WinEffect)
        {
            var eff = Instantiate(effect);
            eff.transform.position = player.transform.position + Vector3.up * q;
            q++;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
            IronSource.Agent.showInterstitial("Level_Complete");
    }
    
    /// <summary>
    /// Inspector context action: gathers every MonoBehaviour implementing IJsonSerializable into
    /// one JSON array and logs it, then its Base64 form.
    /// </summary>
    [ContextMenu("Debug Save")]
    public void DebugSave()
    {
        var json = new JSONArray();
        
        foreach (var saver in FindObjectsOfType<MonoBehaviour>())
        {
            var s = saver as IJsonSerializable;
            if (s != null)
            {
                json.Add(s.SerializeClass());
            }
        }
        var finalJson = json.ToString();
        Debug.Log(finalJson);
        Debug.Log(Base64Encode(finalJson));
    }
    
    /// <summary>
    /// UTF-8 bytes to Base64. Base64Decode reverses this and throws FormatException on malformed
    /// input.
    /// </summary>
    public string Base64Encode(string plainText)
    {
        var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
        return System.Convert.ToBase64String(plainTextBytes);
    }
    
    public string Base64Decode(string base64EncodedData)
    {
        var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
        return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
    }

    public void TriggerNoInputFail()
    {
        HandleFail();
    }

    public void UpdateUI()
    {
        // The player's progress along its path, measured as DrawPlayerMovePath measures it.
        var path = player.MovePath;
        UI.Instance.Progression.UpdateFillAmount(path.GetDistanceFromPoint(player._currentIndex, player.transform.position) / path.GetPathDistance());
    }
}
