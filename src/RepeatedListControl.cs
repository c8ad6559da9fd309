using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// A composite control rendering label/value rows through a repeater layout.
/// </summary>
internal sealed class RepeatedListControl : CompositeControl, IRepeatInfoUser
{
    #region look and feel

    /// <summary>
    /// label/value items to render
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> Items = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();

    /// <summary>
    /// Repeat columns - required to determine how the list value is formatted
    /// </summary>
    private int _repeatColumns;

    /// <summary>
    /// The direction of the columns
    /// </summary>
    private RepeatDirection _repeatDirection;

    /// <summary>
    /// The layout of the list
    /// </summary>
    private RepeatLayout _repeatLayout;

    /// <summary>
    /// The row control of the repeat field
    /// </summary>
    private KeyValueRow _repeaterField = new KeyValueRow();

    /// <summary>
    /// The LabelStyle the fields inside the list control will obey
    /// </summary>
    private Style _labelStyle = new Style();

    /// <summary>
    /// The ValueStyle the fields inside the list control will obey
    /// </summary>
    private Style _valueStyle = new Style();

    /// <summary>
    /// Return the repeat column declaration
    /// </summary>
    public int GetRepeatColumns()
    {
        return _repeatColumns;
    }

    /// <summary>
    /// Set the repeat column declaration
    /// </summary>
    public void SetRepeatColumns(int value)
    {
        _repeatColumns = value;
    }

    /// <summary>
    /// Return the repeat direction declaration
    /// </summary>
    public RepeatDirection GetRepeatDirection()
    {
        return _repeatDirection;
    }

    /// <summary>
    /// Set the repeat direction declaration
    /// </summary>
    public void SetRepeatDirection(RepeatDirection value)
    {
        _repeatDirection = value;
    }

    /// <summary>
    /// Return the repeat layout declaration
    /// </summary>
    public RepeatLayout GetRepeatLayout()
    {
        return _repeatLayout;
    }

    /// <summary>
    /// Set the repeat layout declaration
    /// </summary>
    public void SetRepeatLayout(RepeatLayout value)
    {
        _repeatLayout = value;
    }

    /// <summary>
    /// Return the contained label fields style
    /// </summary>
    public Style GetLabelStyle()
    {
        return _labelStyle;
    }

    /// <summary>
    /// Set the contained label fields style
    /// </summary>
    public void SetLabelStyle(Style value)
    {
        _labelStyle = value;
    }

    /// <summary>
    /// Return the contained value fields style
    /// </summary>
    public Style GetValueStyle()
    {
        return _valueStyle;
    }

    /// <summary>
    /// Set the contained value fields style
    /// </summary>
    public void SetValueStyle(Style value)
    {
        _valueStyle = value;
    }

    #endregion

    #region IRepeatInfoUser
    public override ControlCollection Controls
    {
        get
        {
            // Child rows are created during rendering, so child controls must exist before the
            // collection is used.
            EnsureChildControls();
            return base.Controls;
        }
    }

    public Style GetItemStyle(ListItemType itemType, int repeatIndex)
    {
        // Returning null means items get no extra style from the repeater; each row applies its
        // own label and value styles.
        return null;
    }

    public bool HasHeader
    {
        get { return false; }
    }

    public bool HasFooter
    {
        get { return false; }
    }

    public bool HasSeparators
    {
        get { return false; }
    }

    public int RepeatedItemCount
    {
        // Count is never negative, so this is just Items.Count, or 0 when Items has been set to
        // null.
        get { return (Items != null && Items.Count >= 0) ? Items.Count : 0; }
    }
    #endregion

    /// <summary>
    /// Create the expected control style for the list
    /// </summary>
    /// <returns></returns>
    protected override Style CreateControlStyle()
    {
        // A TableStyle keeps cell padding and spacing only for the table layout; other layouts use
        // the base style.
        if (GetRepeatLayout() != RepeatLayout.Table)
        {
            // TableStyle only applies to the table layout
            return base.CreateControlStyle();
        }
        // The style is backed by the control's ViewState so its settings survive postbacks.
        return new TableStyle(ViewState);
    }

    protected override void Render(HtmlTextWriter writer)
    {
        // Reading ControlStyle would create it, so only an already created style is passed;
        // otherwise null.
        Style controlstyle = (this.ControlStyleCreated) ? this.ControlStyle : null;

        // Only render when there are items
        if (Items.Count != 0)
        {
            RepeatInfo repeater = new RepeatInfo();
            // A column count of 0 lets RepeatInfo put all items in one column or row depending on
            // direction.
            repeater.RepeatColumns = GetRepeatColumns();
            repeater.RepeatDirection = GetRepeatDirection();
            repeater.RepeatLayout = GetRepeatLayout();
            repeater.RenderRepeater(writer, this, controlstyle, this);
            // Registering the UniqueID lets postbacks from this control pass event validation.
            if (Page != null) Page.ClientScript.RegisterForEventValidation(UniqueID);
        }
    }

    /// <summary>
    /// Implement the IRepeatInfoUser control and render one label/value row per item
    /// </summary>
    /// <param name="itemType"></param>
    /// <param name="repeatIndex"></param>
    /// <param name="repeatInfo"></param>
    /// <param name="writer"></param>
    public void RenderItem(ListItemType itemType, int repeatIndex, RepeatInfo repeatInfo, HtmlTextWriter writer)
    {
        // repeatIndex comes from RepeatInfo and ranges from 0 to RepeatedItemCount minus 1, so it
        // is a valid index into Items.
        System.Collections.Generic.KeyValuePair<string, string> pair = Items[repeatIndex];
        // A new row is built for every item; the stored template row is not rendered.
        KeyValueRow item = new KeyValueRow();
        item.SetKey(pair.Key);
        item.SetValue(pair.Value);
        // The index makes each row ID unique, e.g. "label_0", "label_1".
        item.ID = "label_" + repeatIndex.ToString();
        item.Width = new Unit(100, UnitType.Percentage);
        // MergeWith only fills properties not already set on the row's style.
        item.LabelStyle.MergeWith(GetLabelStyle());
        item.ValueStyle.MergeWith(GetValueStyle());

        // The row is added to the tree before rendering so it gets a naming container and unique
        // client ID.
        this.Controls.Add(item);
        item.RenderControl(writer);
    }
}
