namespace JalveTix.VisualEvolutionLibrary.Editor
{
    using System;
    using System.Windows.Forms;

    using I18n;

    public partial class FolderProjectDialog : Form
    {
        private readonly string folderKind;

        private EnvDTE.Project project;

        private string fullPath;

        private System.ComponentModel.IContainer components;

        private TreeView treeView;

        private Button ok;

        private Button cancel;

        private void cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;

            this.Close();
        }

        public string FolderName
        {
            get
            {
                return this.fullPath ?? string.Empty;
            }

            set
            {
                this.fullPath = value;
            }
        }

        public string RelativeUrlFolderName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.FolderName))
                {
                    return this.FolderName;
                }

                var destinationString = string.Empty;

                var destinationFolders = this.FolderName.Split('/');

                if (destinationFolders.Length > 0)
                {
                    if (destinationFolders[0].Equals(this.project.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        destinationFolders[0] = "~";
                    }

                    foreach (var folder in destinationFolders)
                    {
                        destinationString = string.Concat(destinationString, folder, "/");
                    }
                }

                return destinationString;
            }

            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    return;
                }

                this.FolderName = value.Replace("~", this.project.Name);

                if (this.FolderName.EndsWith("/"))
                {
                    if (this.FolderName.Length > 1)
                    {
                        this.FolderName = this.FolderName.Substring(0, this.FolderName.Length - 1);
                    }
                }
            }
        }

        public void LoadProjectNodes()
        {
            var imageList = new ImageList()
                                {
                                    ImageSize = new System.Drawing.Size(15, 15),
                                    ColorDepth = ColorDepth.Depth32Bit
                                };
            imageList.Images.Add(IconResources.GetFolderIcon());
            imageList.Images.Add(IconResources.GetProjectIcon());

            this.treeView.ImageList = imageList;

            if (this.project != null)
            {
                var rootNode = new TreeNode(this.project.Name);

                this.LoadTreeNode(ref rootNode, this.project.ProjectItems);

                rootNode.SelectedImageIndex = 1;
                rootNode.ImageIndex = 1;

                this.treeView.Nodes.Add(rootNode);
            }
        }

        private void LoadTreeNode(ref TreeNode treeNode, EnvDTE.ProjectItems items)
        {
            foreach (EnvDTE.ProjectItem item in items)
            {
                if (!item.Kind.Equals(this.folderKind, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var node = new TreeNode(item.Name);

                this.LoadTreeNode(ref node, item.ProjectItems);

                treeNode.Nodes.Add(node);
            }
        }

        private void GetSelectedPath()
        {
            var selectedNode = this.treeView.SelectedNode;

            if (selectedNode != null)
            {
                this.FolderName = selectedNode.FullPath;
            }
        }

        private TreeNode GetNodeByPath(TreeNode parentNode)
        {
            if (string.IsNullOrWhiteSpace(this.FolderName))
            {
                return null;
            }

            if (this.FolderName.Equals(parentNode.FullPath, StringComparison.OrdinalIgnoreCase))
            {
                return parentNode;
            }

            foreach (TreeNode childNode in parentNode.Nodes)
            {
                TreeNode nodeByPath = this.GetNodeByPath(childNode);

                if (nodeByPath != null)
                {
                    return nodeByPath;
                }
            }

            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.treeView = new System.Windows.Forms.TreeView();
            this.ok = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.treeView.Location = new System.Drawing.Point(12, 12);
            this.treeView.Name = "treeView";
            this.treeView.PathSeparator = "/";
            this.treeView.ShowLines = false;
            this.treeView.Size = new System.Drawing.Size(253, 274);
            this.treeView.TabIndex = 0;
            this.ok.Location = new System.Drawing.Point(109, 292);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(75, 23);
            this.ok.TabIndex = 1;
            this.ok.Text = Localizer.GetString("OK");
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += (sender, e) =>
                                 {
                                     this.DialogResult = DialogResult.OK;

                                     this.GetSelectedPath();

                                     this.Close();
                                 };
            this.cancel.Location = new System.Drawing.Point(190, 292);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(75, 23);
            this.cancel.TabIndex = 2;
            this.cancel.Text = Localizer.GetString("Cancel");
            this.cancel.UseVisualStyleBackColor = true;
            this.cancel.Click += this.cancel_Click;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(277, 319);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.treeView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FolderProjectDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Localizer.GetString("Explore folder");
            this.ResumeLayout(false);
        }
    }
}
