/*
 * Same key/value display as KeyValueLabelControl, but built on LabeledControl, and its value
 * control can be assigned.
 */
using System.Collections.Generic;

sealed class KeyValueRow : JalveTix.VisualEvolutionLibrary.Base.LabeledControl
{
	string keyText, valueText;
	System.Web.UI.WebControls.Label valueLabel = new System.Web.UI.WebControls.Label {ID = ResourceDecoder.DecodeString(-507869690)};
	public KeyValueRow()
	{
		SetKey(string.Empty);
		SetValue(string.Empty);
	}

	public KeyValueRow(KeyValuePair<string, string> pair)
	{
		SetKey(pair.Key);
		SetValue(pair.Value);
	}

	public string GetKey()
	{
		return keyText;
	}

	public void SetKey(string key)
	{
		keyText = key;
	}

	public string GetValue()
	{
		return valueText;
	}

	public void SetValue(string text)
	{
		valueText = text;
	}

	protected override string sAutoLabelText
	{
		get
		{
			return GetKey();
		}
	}

	protected override System.Web.UI.WebControls.WebControl wcValue
	{
		get
		{
			// The text is recomputed through ToHtml on each read.
			valueLabel.Text = ZALTEVAN.Comun.StringExtensionMethods.ToHtml(GetValue());
			return valueLabel;
		}
		set
		{
			// The assigned value is ignored: this reads the getter, which refreshes the shared
			// label's text, then clears that label's CSS class.
			wcValue.CssClass = string.Empty;
		}
	}
}
