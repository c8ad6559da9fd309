/*
 * Adds a smart-tag task to the time-zone drop-down at design time so its catalog name can be
 * edited. On first access the designer builds its action-list collection, appending the base lists
 * and then one list of its own. That list shows a header and a CatalogoTimeZones item. It reads
 * the value straight from the control and writes it through the control's property descriptor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace JalveTix.VisualEvolutionLibrary
{
    public class DatosCliente_TZDropDownListDesigner : Base.ControlDatosClienteDesigner
    {
        /// <summary>
        /// Built on first access and reused afterwards, so the lists are created once per designer
        /// instance.
        /// </summary>
        private DesignerActionListCollection actionLists;

        #region Override - DesignerActionList

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    // The base lists are added before this control's own list.
                    actionLists.AddRange(base.ActionLists);

                    // Add custom DesignerActionList object here.
                    actionLists.Add(
                        new DatosCliente_TZDropDownListActions(this)
                    );
                }
                return actionLists;
            }
        }
        #endregion
    }

    /// <summary>
    /// Defines action list items for a custom DesignerActionList.
    /// </summary>
    public class DatosCliente_TZDropDownListActions : DesignerActionList
    {
        DatosCliente_TZDropDownList cControl;
        DatosCliente_TZDropDownListDesigner cDesigner;

        public DatosCliente_TZDropDownListActions(DatosCliente_TZDropDownListDesigner controlDesigner)
            : base(controlDesigner.Component)
        {
            // The designer's component is cast to the drop-down type; any other component type
            // fails here with an InvalidCastException.
            cControl = (DatosCliente_TZDropDownList)controlDesigner.Component;
            cDesigner = controlDesigner;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();
            // The header and the property use the same category string, two sheet names joined by
            // a colon, which keeps them in one group.
            items.Add(new DesignerActionHeaderItem(I18n.Localizer.GetString("ctlDatosCliente_TZDropDownList_Tareas_Header"), AspNetHelper.SettingsControls.sSheetCustomControls + ":" + AspNetHelper.SettingsControls.sSheetGrupoConfigControles));
            items.Add(new DesignerActionPropertyItem("CatalogoTimeZones", I18n.Localizer.GetString("ctlControlDatosCliente_ZoneNameClass"), AspNetHelper.SettingsControls.sSheetCustomControls + ":" + AspNetHelper.SettingsControls.sSheetGrupoConfigControles, I18n.Localizer.GetString("ctlControlDatosCliente_ZoneNameClass_Desc")));

            return items;
        }

        public String CatalogoTimeZones
        {
            get { return cControl.CatalogoTimeZones; }
            // Writes go through the property descriptor so the change passes through the
            // component's change notifications; reads come directly from the control.
            set { GetProperty("CatalogoTimeZones").SetValue(cControl, value); }
        }

        private PropertyDescriptor GetProperty(String propertyName)
        {
            // Throws ArgumentException with the property name when the control has no property of
            // that name.
            PropertyDescriptor property = TypeDescriptor.GetProperties(cControl)[propertyName];
            if (property == null)
                throw new ArgumentException(AspNetHelper.SettingsControls.PROP_NAME_DOES_NOT_EXIST, propertyName);

            return property;
        }
    }
}
