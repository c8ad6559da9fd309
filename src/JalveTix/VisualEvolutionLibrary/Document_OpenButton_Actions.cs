/*
 * Designer and smart-tag task for the open-document button. The first time the action lists are
 * requested, the designer copies the base lists, gives the button a default CSS class if it has
 * none, and adds a list that exposes the button Text. When producing design-time HTML, it first
 * registers the download handler with the web application found through the designer's services,
 * then returns the base button markup.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.Design.WebControls;

namespace JalveTix.VisualEvolutionLibrary
{
    public class Document_OpenButtonDesigner : ButtonDesigner
    {
        /// <summary>
        /// Built once and then reused, so the CssClass default is applied at most once per
        /// designer.
        /// </summary>
        private DesignerActionListCollection actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    actionLists.AddRange(base.ActionLists);

                    Document_OpenButton control = (Document_OpenButton)Component;
                    // Runs when the action list is first built in the designer and gives a control
                    // with no CssClass its default one.
                    if (String.IsNullOrEmpty(control.CssClass))
                        control.CssClass = "btn_fontsize";

                    actionLists.Add(
                        new Document_OpenButtonActions(control));
                }
                return actionLists;
            }
        }

        public override String GetDesignTimeHtml(System.Web.UI.Design.DesignerRegionCollection regions)
        {
            // Registration runs on every design-time render, before the base markup is produced.
            HttpHandler.DownloadHandler.RegisterHttpHandler((System.Web.UI.Design.IWebApplication)GetService(typeof(System.Web.UI.Design.IWebApplication)));
            return base.GetDesignTimeHtml();
        }
    }

    public class Document_OpenButtonActions : DesignerActionList
    {
        Document_OpenButton cControl;

        public Document_OpenButtonActions(Document_OpenButton component)
            : base(component)
        {
            cControl = component;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();
            // The header and the Text item share the localized group name as their category, so
            // they appear together.
            items.Add(new DesignerActionHeaderItem(I18n.Localizer.GetString("ctlDocument_OpenButton_Tareas"), I18n.Localizer.GetString("ctlDocument_OpenButton_Grupo")));
            items.Add(new DesignerActionPropertyItem("Text", "Text", I18n.Localizer.GetString("ctlDocument_OpenButton_Grupo"), I18n.Localizer.GetString("ctlDocument_OpenButton_Text_Desc")));

            return items;
        }

        public String Text
        {
            get { return cControl.Text; }
            // Writes go through the property descriptor so the designer is told of the change;
            // reads come straight from the button.
            set { GetProperty("Text").SetValue(cControl, value); }
        }

        private PropertyDescriptor GetProperty(String propertyName)
        {
            // A missing property name raises ArgumentException naming the property.
            PropertyDescriptor property = TypeDescriptor.GetProperties(cControl)[propertyName];
            if (property == null)
                throw new ArgumentException(AspNetHelper.SettingsControls.PROP_NAME_DOES_NOT_EXIST, propertyName);

            return property;
        }
    }
}
