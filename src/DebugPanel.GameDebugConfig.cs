/*
 * Serializable preset of tuning values; DebugPanel.ApplyConfig copies its speed, size, timing and
 * enemy train speed and frequency values into the panel's fields.
 */
using UnityEngine;

public partial class DebugPanel : MonoBehaviour
{
	[System.Serializable]
	public struct GameDebugConfig
	{
		public float DefaultSpeed;
		public float DefaultSize;
		public float TransitionInTime;
		public float HoldSpeed;
		public float HoldSize;
		public float EnemySpeed;
        public float EnemyTrainSpeed;
        public float EnemyTrainFreq;
		public float EnemyTrainSize;

	    public Color FirstColor;
	    public Color SecondColor;
	    public float RotationSpeed;
	}
}
