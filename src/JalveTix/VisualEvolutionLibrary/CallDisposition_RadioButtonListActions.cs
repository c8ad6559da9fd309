/*
 * Exposes two properties of the radio-button-list control in the designer's task panel. Getters
 * read the control directly, while setters go through the property descriptor that TypeDescriptor
 * returns, so each change passes through the component model rather than a plain assignment.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using JalveTix.VisualEvolutionLibrary;
using JalveTix.VisualEvolutionLibrary.I18n;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Accions dins del disseny per agilitzar les accions comuns
    /// </summary>
    public class CallDisposition_RadioButtonListActions : DesignerActionList
    {
        CallDisposition_RadioButtonList ctlInner;

        public CallDisposition_RadioButtonListActions(CallDisposition_RadioButtonList ctlInner) : base(ctlInner) { this.ctlInner = ctlInner;}

        public string CallDispositionCodes
        {
            get {return ctlInner.CallDispositionCodes; }
            // Setting through GetProperty throws ArgumentException if the control has no property
            // of that name.
            set {         GetProperty("CallDispositionCodes").SetValue(ctlInner, value);
            }
        }

        public string Text
        {
            get { return ctlInner.Text; }
            set {         GetProperty("Text").SetValue(ctlInner, value);
            }
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // The same localized string serves as the header text and as the category of both
            // property items, which groups them under that header.
            string catAction = Localizer.GetString("ctlCallDisposition_Actions_Header"); // o Tasks
            DesignerActionItemCollection colAction = new DesignerActionItemCollection();

            colAction.Add(new DesignerActionHeaderItem(catAction));
            // The first argument must match the name of a property declared on this action list,
            // here CallDispositionCodes.
            colAction.Add(new DesignerActionPropertyItem("CallDispositionCodes", Localizer.GetString("ctlCallDisposition_Finales_DisplayName"), catAction, Localizer.GetString("ctlCallDisposition_Finales_EditDescription")));
            colAction.Add(new DesignerActionPropertyItem("Text", Localizer.GetString("ctlCallDisposition_DisplayName"), catAction, Localizer.GetString("ctlCallDisposition_EditDescription")));
            return colAction;
        }

        private PropertyDescriptor GetProperty(string propName)
        {
            PropertyDescriptor prop = TypeDescriptor.GetProperties(ctlInner)[propName];
            if (null != prop)
                return prop;
            else
                throw new ArgumentException("Property not found", propName);
        }
    }
}
