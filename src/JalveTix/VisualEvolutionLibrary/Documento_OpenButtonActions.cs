using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Web.UI.Design;


namespace JalveTix.VisualEvolutionLibrary
{
    // Esta clase define los elementos de acción para el control Documento_OpenButton.
    public class Documento_OpenButtonActions : DesignerActionList
    {
        /// <summary>
        /// The button whose Text the smart tag panel edits.
        /// </summary>
        private Documento_OpenButton control;

        // Agregar el componente asociado al constructor de la clase.
        public Documento_OpenButtonActions(Documento_OpenButton component) :
            base(component)
        {
           control = component;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            // Definir un título personalizado estático para el panel de control.
            items.Add(new DesignerActionHeaderItem("Acciones de tareas Documento_OpenButton", "Comandos de texto"));

            // Binds to the Text property of this list; the name must match that property exactly
            // or the panel cannot find it.
            items.Add(new DesignerActionPropertyItem("Text", "Text", "Comandos de texto", "Definir el texto que desee que aparezca en el botón."));

            return items;
        }

        public string Text
        {
            get { return control.Text; }
            set
            {
                // Sets the value through the PropertyDescriptor instead of a direct assignment, so
                // the designer registers the change.
                GetProperty("Text").SetValue(control, value);
            }
        }

        //Metodo interno para ocupar reflection.
        private PropertyDescriptor GetProperty(string propName)
        {
            PropertyDescriptor prop = TypeDescriptor.GetProperties(control)[propName];
            // A missing property throws ArgumentException with the property name, not a null
            // reference later on.
            if (prop != null)
                return prop;
            else
                throw new ArgumentException("Falta propiedad", propName);
        }
    }
}
