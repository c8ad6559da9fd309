/*
 * Renders a list of key/value pairs as a repeated layout in columns, rows or flow. Render hands
 * this control to RepeatInfo as the IRepeatInfoUser, and RepeatInfo calls RenderItem once for each
 * index below RepeatedItemCount. Each call builds a labeled child for Items[index], merges the
 * panel's label and value styles into it, adds it to Controls and renders it straight away. The
 * repeat settings and styles are plain fields that only take effect at render time.
 */
using System.Collections.Generic;

sealed class EmailHeaderPanel : System.Web.UI.WebControls.CompositeControl,
 System.Web.UI.WebControls.IRepeatInfoUser
{
	int repeatColumns;
	System.Web.UI.WebControls.RepeatDirection repeatDirection;
	System.Web.UI.WebControls.RepeatLayout repeatLayout;
	public List<KeyValuePair<string, string>> Items = new List<KeyValuePair<string, string>>();
	KeyValueLabelControl itemControl = new KeyValueLabelControl();
	System.Web.UI.WebControls.Style labelStyle = new System.Web.UI.WebControls.Style();
	System.Web.UI.WebControls.Style valueStyle = new System.Web.UI.WebControls.Style();
	public EmailHeaderPanel()
	{
	}

	public int GetRepeatColumns()
	{
		return repeatColumns;
	}

	public void SetRepeatColumns(int columns)
	{
		repeatColumns = columns;
	}

	public System.Web.UI.WebControls.RepeatDirection GetRepeatDirection()
	{
		return repeatDirection;
	}

	public void SetRepeatDirection(System.Web.UI.WebControls.RepeatDirection direction)
	{
		repeatDirection = direction;
	}

	public System.Web.UI.WebControls.RepeatLayout GetRepeatLayout()
	{
		return repeatLayout;
	}

	public void SetRepeatLayout(System.Web.UI.WebControls.RepeatLayout layout)
	{
		repeatLayout = layout;
	}

	public System.Web.UI.WebControls.Style GetLabelStyle()
	{
		return labelStyle;
	}

	public void SetLabelStyle(System.Web.UI.WebControls.Style style)
	{
		labelStyle = style;
	}

	public System.Web.UI.WebControls.Style GetValueStyle()
	{
		return valueStyle;
	}

	public void SetValueStyle(System.Web.UI.WebControls.Style style)
	{
		valueStyle = style;
	}

	public override System.Web.UI.ControlCollection Controls
	{
		get
		{
			EnsureChildControls();
			return base.Controls;
		}
	}

	public System.Web.UI.WebControls.Style GetItemStyle(System.Web.UI.WebControls.ListItemType itemType,
	 int repeatIndex)
	{
		// Null means RepeatInfo applies no per-item style; styling comes only from the merged
		// label and value styles.
		return null;
	}

	public bool HasHeader
	{
		get
		{
			return false;
		}
	}

	public bool HasFooter
	{
		get
		{
			return false;
		}
	}

	public bool HasSeparators
	{
		get
		{
			return false;
		}
	}

	public int RepeatedItemCount
	{
		get
		{
			if (Items != null)
			{
				if (Items.Count >= 0)
				{
					return Items.Count;
				}
			}
			return 0;
		}
	}

	protected override System.Web.UI.WebControls.Style CreateControlStyle()
	{
		// Table layout gets a TableStyle kept in ViewState, so table-only attributes of the outer
		// element persist across postbacks.
		if (GetRepeatLayout() == System.Web.UI.WebControls.RepeatLayout.Table)
		{
			return new System.Web.UI.WebControls.TableStyle(ViewState);
		}
		return base.CreateControlStyle();
	}

	protected override void Render(System.Web.UI.HtmlTextWriter writer)
	{
		// An empty or null list renders nothing, not even the outer element.
		if (RepeatedItemCount > 0)
		{
			System.Web.UI.WebControls.RepeatInfo repeatInfo = new System.Web.UI.WebControls.RepeatInfo();
			// Passing null when no style was ever created avoids creating one just to render.
			System.Web.UI.WebControls.Style controlStyle = ControlStyleCreated ? ControlStyle : null;
			repeatInfo.RepeatColumns = GetRepeatColumns();
			repeatInfo.RepeatDirection = GetRepeatDirection();
			repeatInfo.RepeatLayout = GetRepeatLayout();
			repeatInfo.RenderRepeater(writer, this, controlStyle, this);
			if (Page != null)
			{
				// Registers this control's UniqueID so that postbacks naming it pass event
				// validation.
				Page.ClientScript.RegisterForEventValidation(UniqueID);
			}

		}
	}

	public void RenderItem(System.Web.UI.WebControls.ListItemType
	 itemType,
	 int repeatIndex,
	 System.Web.UI.WebControls.RepeatInfo repeatInfo,
	 System.Web.UI.HtmlTextWriter writer)
	{
		var item = Items[repeatIndex];
		// The ID is a fixed prefix plus the index, so index 2 gives the prefix followed by 2,
		// which keeps child IDs distinct within the panel.
		KeyValueLabelControl control = new KeyValueLabelControl
		{
		 ID = ResourceDecoder.DecodeString(-507863453) + repeatIndex.ToString(), Width = new System.Web.UI.WebControls.Unit(100,
		  System.Web.UI.WebControls.UnitType.Percentage)
		};
		control.SetKey(item.Key);
		control.SetValue(item.Value);
		// MergeWith fills only the properties not already set on the child's style.
		control.LabelStyle.MergeWith(GetLabelStyle());
		control.ValueStyle.MergeWith(GetValueStyle());
		// The child is added before rendering so that it has a parent and naming container when it
		// writes its markup.
		Controls.Add(control);
		control.RenderControl(writer);
	}
}
