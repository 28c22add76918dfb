using UnityEngine;
using UnityEngine.UI;

public class DebugConfigButton : MonoBehaviour
{
	public DebugPanel.GameDebugConfig config;

	// Use this for initialization
	void Start () {
		GetComponent<Button>().onClick.AddListener(ApplyConfig);
	}

	void ApplyConfig()
	{
		// Pushes this button's preset into the first DebugPanel found in the scene.
		FindObjectOfType<DebugPanel>().ApplyConfig(config);
	}
}
