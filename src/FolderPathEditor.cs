/*
 * Lets a designer pick a project folder for a string property through a modal dialog. GetEditStyle
 * shows the edit button only when an instance exists. EditValue then takes the first project of
 * the open Visual Studio solution and opens FolderProjectDialog on it with the current value. It
 * returns the chosen relative folder only when the dialog ends with OK.
 */
using System;
using System.Drawing.Design;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using EnvDTE80;
using System.ComponentModel;
using JalveTix.EvolutionLibrary.ExtensionMethods;
using JalveTix.VisualEvolutionLibrary.I18n;
using EnvDTE;
using System.ComponentModel.Design;
using JalveTix.VisualEvolutionLibrary.Editor;

internal sealed class FolderPathEditor : UITypeEditor
{
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
        if (context != null && context.Instance != null)
        {
            return UITypeEditorEditStyle.Modal;
        }
        return UITypeEditorEditStyle.None;
    }
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
        // With no instance, the base editor hands the value back unchanged.
        if (context == null || context.Instance == null)
            return base.EditValue(context, provider, value);

        Project project = ((DTE)provider.GetService(typeof(DTE))).Solution.Projects.Cast<Project>().FirstOrDefault();
        if (project != null)
        {
            FolderProjectDialog dialog = new FolderProjectDialog(project, (string)value);
            // Cancel, or a solution with no project, leaves the original value as the result.
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                value = dialog.RelativeUrlFolderName;
            }
            dialog.Dispose();
        }
        return value;
    }
}
