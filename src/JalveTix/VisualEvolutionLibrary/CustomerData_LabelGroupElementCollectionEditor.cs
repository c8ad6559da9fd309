/*
 * Edits a list of customer-column labels in a modal dialog that uses a different element type:
 * each label is converted to the dialog's element on the way in and back on the way out. The
 * component-change notifications wrap the whole edit so the designer records it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Modal editor of CustomerData_LabelGroup.Labels: the customer columns are chosen and ordered
    /// in the same dialog as DatosCliente_LabelGroup's, and written back into the same list
    /// instance on OK.
    /// </summary>
    public class CustomerData_LabelGroupElementCollectionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Changing and Changed are raised even when no dialog can be shown, so every call
            // reports a change pair.
            context.OnComponentChanging();
            IWindowsFormsEditorService svc = null;
            if (provider != null)
                svc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            // Without the editor service no dialog opens and the list is returned untouched.
            if (svc != null)
            {
                List<CustomerData_LabelGroupElement> labels = (List<CustomerData_LabelGroupElement>)value;
                // The dialog gets new elements that carry only the customer column.
                DatosCliente_LabelGroupElementCollectionDialog dlg = new DatosCliente_LabelGroupElementCollectionDialog(
                    labels.Select(l => new DatosCliente_LabelGroupElement { AtributoCliente = l.CustomerColumn }).ToList());
                // On Cancel the list keeps its old entries.
                if (svc.ShowDialog(dlg) == DialogResult.OK)
                {
                    // The list is cleared and refilled in place. The caller's reference stays
                    // valid and is returned as the same object, in the dialog's order.
                    labels.Clear();
                    labels.AddRange(dlg.seleccionados.Select(e => new CustomerData_LabelGroupElement { CustomerColumn = e.AtributoCliente }));
                }
            }
            context.OnComponentChanged();
            return value;
        }
    }
}
