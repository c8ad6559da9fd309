/*
 * Supplies design-time support for Document_TreatedButton. Document_TreatedButtonDesigner builds
 * its action lists once: the inherited button lists followed by a Document_TreatedButtonActions
 * panel. That panel exposes the two captions. Edits go through TypeDescriptor property descriptors
 * rather than direct assignment, so the designer host can track them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.Xml.XPath;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Smart-tag panel editing the treated and untreated captions of one button.
    /// </summary>
    public class Document_TreatedButtonActions : DesignerActionList
    {

        Document_TreatedButton _control;

        public Document_TreatedButtonActions(Document_TreatedButton component)
            : base(component)
        {
            _control = component;
        }

        /// <summary>
        /// One header and two caption items. The items use the raw property names as display text,
        /// while their descriptions are localized.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();
            items.Add(new DesignerActionHeaderItem(JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("DesignerActionList_CommonTasks"), JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("DesignerActionList_MyProperties")));
            items.Add(new DesignerActionPropertyItem("TextTreated", "TextTreated", JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("DesignerActionList_MyProperties"), JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("Document_TreatButton_Document_TreatedButtonActions_TextTreatedDesc")));
            items.Add(new DesignerActionPropertyItem("TextUntreated", "TextUntreated", JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("DesignerActionList_MyProperties"), JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("Document_TreatButton_Document_TreatedButtonActions_TextUntreatedDesc")));
            return items;
        }

        public string TextTreated
        {
            get
            {
                return _control.TextTreated;
            }
            set
            {
                // The value goes through unchanged, so the button's own setter applies its
                // design-mode rule and rejects an empty caption.
                GetProperty("TextTreated").SetValue(_control, value);
            }
        }

        public string TextUntreated
        {
            get
            {
                return _control.TextUntreated;
            }
            set
            {
                GetProperty("TextUntreated").SetValue(_control, value);
            }
        }

        /// <summary>
        /// Finds the named property in the button's runtime property collection; an unknown name
        /// raises ArgumentException with that name as the parameter name.
        /// </summary>
        PropertyDescriptor GetProperty(string name)
        {

            PropertyDescriptor property = TypeDescriptor.GetProperties(_control)[name];
            if (property != null)
            {
                return property;
            }
            throw new ArgumentException("name", name);
        }
    }

    public class Document_TreatedButtonDesigner : ButtonDesigner
    {

        DesignerActionListCollection _actionLists;

        #region DesignTime


        /// <summary>
        /// Built once and cached. The first time it is built, a button with no CssClass gets "btn";
        /// a class already set, such as "btn document_TreatedButton" from the toolbox markup, stays.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (_actionLists == null)
                {
                    _actionLists = new DesignerActionListCollection();
                    _actionLists.AddRange(base.ActionLists);
                    // The CSS default is applied here rather than in the action list's
                    // constructor; it runs only on the first build because the collection is
                    // cached.
                    Document_TreatedButton control = ((Document_TreatedButton)(this.Component));
                    
                    if (string.IsNullOrEmpty(control.CssClass))
                        control.CssClass = "btn";
                    _actionLists.Add(new Document_TreatedButtonActions(control));
                }
                return _actionLists;
            }
        }

        #endregion
    }
}
