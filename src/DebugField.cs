/*
 * Labelled numeric input whose value is cached in a static dictionary keyed by the title text, so
 * fields with the same title share one value and the value outlives any single field. Edits that
 * parse as invariant-culture floats update the cache and make a parent DebugPanel reapply its
 * settings; text that fails to parse leaves the cached value unchanged.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class DebugField : MonoBehaviour
{
	public Text TitleText;
	public InputField ValueText;

	static Dictionary<string, float> values = new Dictionary<string, float>();

	void Awake () {
		ValueText.text = GetValue().ToString(CultureInfo.InvariantCulture);
		ValueText.onValueChanged.AddListener(SaveChanged);
	}

	void SaveChanged(string arg0)
	{
		string title = TitleText.text;
		float value;
		if (!float.TryParse(ValueText.text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
		{
			return;
		}
		values[title] = value;
		DebugPanel parent = GetComponentInParent<DebugPanel>();
		if (parent != null)
		{
			parent.OnValueChange();
		}
	}

	public void SetValue(float value)
	{
		string valueText = value.ToString(CultureInfo.InvariantCulture);
		ValueText.text = valueText;
		SaveChanged(valueText);
	}

	public float GetValue()
	{
		string title = TitleText.text;
		if (!values.ContainsKey(title))
		{
			// On first read the field's current text seeds the cache; float.Parse throws if that
			// text is not a number.
			float value = float.Parse(ValueText.text, CultureInfo.InvariantCulture);
			values.Add(title, value);
		}
		return values[title];
	}
}
