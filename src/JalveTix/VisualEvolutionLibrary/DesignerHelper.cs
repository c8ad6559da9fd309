using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Reflection;
using System.Web.UI.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JalveTix.VisualEvolutionLibrary.Properties;
using ControlDesigner = System.Web.UI.Design.ControlDesigner;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Lets the action lists run, from a smart-tag item, what the property grid would run: the
    /// editor of a property of the designed control, inside a designer transaction, so that the
    /// change is written to the page and can be undone.
    /// </summary>
    public static class DesignerHelper
    {
        /// <summary>
        /// Opens the UITypeEditor of the named property of the component and stores what it
        /// returns. Returns the property's value after the edit.
        /// </summary>
        public static object EditValue(ControlDesigner designer, object component, string propertyName)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(component)[propertyName];
            if (property == null)
                throw new ArgumentException(Settings.Default.WC_MSG_PROP_NOT_FOUND, propertyName);

            UITypeEditor editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));
            EditorContext context = new EditorContext(designer.Component.Site, component, property);
            object value = property.GetValue(component);

            ControlDesigner.InvokeTransactedChange((IComponent)component, delegate
            {
                if (editor == null)
                    return false;

                object edited = editor.EditValue(context, context, value);
                // Collection editors change the list in place and hand back the same instance.
                if (!property.IsReadOnly && !object.Equals(edited, value))
                    property.SetValue(component, edited);
                value = edited;
                return true;
            }, null, propertyName, property);

            return value;
        }

        public static object EditTemplates(ControlDesigner designer, object component, string propertyName)
        {
            return EditValue(designer, component, propertyName);
        }

        public static object InvokeExtendedDesigner(ControlDesigner designer, object component, string propertyName)
        {
            return EditValue(designer, component, propertyName);
        }

        /// <summary>
        /// Opens the editor dialog of the named property of the component.
        /// </summary>
        public static object ShowToolWindowDialog(this ControlDesigner designer, object component, string propertyName)
        {
            return EditValue(designer, component, propertyName);
        }

        /// <summary>
        /// Selects the component and opens the Properties window on it, where the named setting is
        /// edited.
        /// </summary>
        public static void DisplayDesignerProperties(this ControlDesigner designer, IComponent component, string propertyName)
        {
            ISite site = designer.Component.Site;
            ISelectionService selection = (ISelectionService)site.GetService(typeof(ISelectionService));
            if (selection != null)
                selection.SetSelectedComponents(new object[] { component });

            IMenuCommandService commands = (IMenuCommandService)site.GetService(typeof(IMenuCommandService));
            if (commands != null)
                commands.GlobalInvoke(StandardCommands.PropertiesWindow);
        }

        /// <summary>
        /// Runs the designer's method of that name, a TransactedChangeCallback, inside a designer
        /// transaction on the component.
        /// </summary>
        public static void InvokeTransactedChange(this ControlDesigner designer, IComponent component, string callbackName)
        {
            MethodInfo method = designer.GetType().GetMethod(callbackName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            TransactedChangeCallback callback = (TransactedChangeCallback)Delegate.CreateDelegate(typeof(TransactedChangeCallback), designer, method);
            ControlDesigner.InvokeTransactedChange(component, callback, null, callbackName);
        }

        /// <summary>
        /// What a UITypeEditor asks for: the edited instance and property, the designer's services,
        /// and a way to show its dialog.
        /// </summary>
        private sealed class EditorContext : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            private readonly IServiceProvider services;
            private readonly object instance;
            private readonly PropertyDescriptor property;

            internal EditorContext(IServiceProvider services, object instance, PropertyDescriptor property)
            {
                this.services = services;
                this.instance = instance;
                this.property = property;
            }

            public IContainer Container { get { return (IContainer)GetService(typeof(IContainer)); } }

            public object Instance { get { return instance; } }

            public PropertyDescriptor PropertyDescriptor { get { return property; } }

            public object GetService(Type serviceType)
            {
                if (serviceType == typeof(IWindowsFormsEditorService) || serviceType == typeof(ITypeDescriptorContext))
                    return this;
                return services == null ? null : services.GetService(serviceType);
            }

            public bool OnComponentChanging()
            {
                IComponentChangeService changes = (IComponentChangeService)GetService(typeof(IComponentChangeService));
                if (changes != null)
                    changes.OnComponentChanging(instance, property);
                return true;
            }

            public void OnComponentChanged()
            {
                IComponentChangeService changes = (IComponentChangeService)GetService(typeof(IComponentChangeService));
                if (changes != null)
                    changes.OnComponentChanged(instance, property, null, null);
            }

            public DialogResult ShowDialog(Form dialog)
            {
                IUIService ui = (IUIService)GetService(typeof(IUIService));
                return ui != null ? ui.ShowDialog(dialog) : dialog.ShowDialog();
            }

            public void DropDownControl(Control control)
            {
                throw new NotSupportedException();
            }

            public void CloseDropDown()
            {
            }
        }
    }
}
