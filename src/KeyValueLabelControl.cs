/*
 * Labeled control that shows its key as the automatic label text and its value in one child Label.
 */
using System.Collections.Generic;

sealed class KeyValueLabelControl : JalveTix.VisualEvolutionLibrary.Base.ControlEtiquetado
{
	string keyText, valueText;
	/// <summary>
	/// One Label instance is reused by every read of wcValue.
	/// </summary>
	System.Web.UI.WebControls.Label valueLabel = new System.Web.UI.WebControls.Label {ID = ResourceDecoder.DecodeString(-507869690)};
	public KeyValueLabelControl()
	{
		SetKey(string.Empty);
		SetValue(string.Empty);
	}

	public KeyValueLabelControl(KeyValuePair<string, string> pair)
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

	public void SetValue(string value)
	{
		valueText = value;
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
			// The value is converted through ToHtml on every read, so a SetValue after
			// construction still shows.
			valueLabel.Text = ZALTEVAN.Comun.StringExtensionMethods.ToHtml(GetValue());
			return valueLabel;
		}
	}
}
