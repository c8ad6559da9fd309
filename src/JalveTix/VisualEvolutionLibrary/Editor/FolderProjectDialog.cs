namespace JalveTix.VisualEvolutionLibrary.Editor
{
    using System.Windows.Forms;

    public partial class FolderProjectDialog : Form
    {
        /// <summary>
        /// Shows the physical folders of the project, with the given app-relative folder
        /// ("~/Resources/templates/") selected.
        /// </summary>
        public FolderProjectDialog(EnvDTE.Project project, string value)
        {
            this.InitializeComponent();

            this.project = project;
            this.folderKind = EnvDTE.Constants.vsProjectItemKindPhysicalFolder;

            this.LoadProjectNodes();

            this.RelativeUrlFolderName = value;

            if (this.treeView.Nodes.Count > 0)
            {
                this.treeView.SelectedNode = this.GetNodeByPath(this.treeView.Nodes[0]);
            }
        }
    }
}
