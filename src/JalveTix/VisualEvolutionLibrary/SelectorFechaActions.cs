/*
 * Supplies the smart-tag panel for a SelectorFecha in the designer, with one "Formato" header and
 * one editable FormatoFecha entry. Reads go straight to the control. Writes go through the
 * component's PropertyDescriptor, the route by which designer-aware property changes are made.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace JalveTix.VisualEvolutionLibrary
{
    public class SelectorFechaActions : DesignerActionList
    {
        private SelectorFecha control;
        public SelectorFechaActions(SelectorFecha component)
            :base (component)
        {
            control = component;
        }

        public string FormatoFecha
        {
            get
            {
                return control.FormatoFecha;
            }
            set
            {
                // A missing descriptor makes GetProperty throw ArgumentException, so the value is
                // not set.
                GetProperty("FormatoFecha").SetValue(control, value);
            }
        }
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection acciones = new DesignerActionItemCollection();
            string sHeader = "Formato";
            acciones.Add(new DesignerActionHeaderItem(sHeader));
            // The first argument must equal this class's property name, FormatoFecha. The category
            // string places the item under the header added above.
            acciones.Add(new DesignerActionPropertyItem("FormatoFecha", "Formato Fecha", sHeader, "Especifica el formato de presentación de la fecha"));
            return acciones;
        }
        private System.ComponentModel.PropertyDescriptor GetProperty(string propertyName)
        {
            // The property is looked up by name on every call, and nothing is cached.
            System.ComponentModel.PropertyDescriptor property = System.ComponentModel.TypeDescriptor.GetProperties(control)[propertyName];

            if (property != null)
                return property;
            else
                throw new ArgumentException("Parameter Not Found", propertyName);
        }
    }
}
