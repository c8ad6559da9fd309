/*
 * Design-time support for an editor control in the visual designer. It blocks resizing and appends
 * the editor's own action list to the inherited actions. Before each design-time render, it opens
 * the hosting project's web.config through a virtual-directory map. It then sets httpRuntime
 * requestValidationMode to 2.0, adding the system.web group and httpRuntime section when they are
 * absent.
 */
using System;
using System.Configuration;
using System.ComponentModel.Design;
using System.Web.Configuration;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;

namespace JalveTix.VisualEvolutionLibrary
{
    [SupportsPreviewControl(true)]
    public class Email_EditorDesigner : CompositeControlDesigner
    {
        /// <summary>
        /// Cached action lists, built on first read of ActionLists and reused after that.
        /// </summary>
        private DesignerActionListCollection _actionLists;

        public override bool AllowResize
        {
            get
            {
                return false;
            }
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built only once: the inherited actions come first, followed by an
                // Email_EditorActions bound to this designer.
                if (_actionLists == null)
                {
                    _actionLists = new DesignerActionListCollection();
                    _actionLists.AddRange(base.ActionLists);
                    _actionLists.Add(new Email_EditorActions(this));
                }
                return _actionLists;
            }
        }

        /// <summary>
        /// The regions argument is not used. The config adjustment runs on every design-time
        /// render, before the base HTML is produced.
        /// </summary>
        public override string GetDesignTimeHtml(DesignerRegionCollection regions)
        {
            // The service can be null outside a web project, in which case
            // SetRequestValidationMode leaves everything unchanged.
            IWebApplication webapp = (IWebApplication)GetService(typeof(IWebApplication));
            SetRequestValidationMode(webapp);
            return base.GetDesignTimeHtml();
        }

        private void SetRequestValidationMode(IWebApplication webapp)
        {
            if (webapp != null)
            {
                WebConfigurationFileMap fileMap = new WebConfigurationFileMap();

                // Modify the web configuration file's virtual directory mappings
                string physicalpath = webapp.RootProjectItem.PhysicalPath;
                // Both "/" and "/bin" map to the project root's physical path, so the mapped
                // configuration reads the web.config in that folder.
                VirtualDirectoryMapping rootMapping = new VirtualDirectoryMapping(physicalpath, true);
                VirtualDirectoryMapping binMapping = new VirtualDirectoryMapping(physicalpath, true, "/bin");
                fileMap.VirtualDirectories.Add("/", rootMapping);
                fileMap.VirtualDirectories.Add("/bin", binMapping);

                // Open the modified configuration
                System.Configuration.Configuration webConfig = WebConfigurationManager.OpenMappedWebConfiguration(fileMap, "/");

                // Request validation stays on for the site; a page that holds the editor turns it off for itself
                if (webConfig.HasFile)
                {
                    // Locate the system.web section group
                    ConfigurationSectionGroup rootSystemWebSectionGroup = webConfig.GetSectionGroup("system.web");

                    // If the sections are not there, create them.
                    if (rootSystemWebSectionGroup == null)
                    {
                        webConfig.SectionGroups.Add("system.web", new ConfigurationSectionGroup());
                        // Re-read after Add, so later section additions go to the group that the
                        // configuration itself holds.
                        rootSystemWebSectionGroup = webConfig.GetSectionGroup("system.web");
                    }

                    if (rootSystemWebSectionGroup != null)
                    {
                        // Set the request validation mode to 2.0, where a page's own ValidateRequest setting applies
                        HttpRuntimeSection runtimeSection = (HttpRuntimeSection)webConfig.GetSection("system.web/httpRuntime");
                        if (runtimeSection == null)
                        {
                            runtimeSection = new HttpRuntimeSection();
                            rootSystemWebSectionGroup.Sections.Add("httpRuntime", runtimeSection);
                        }

                        // Compares the version's text: a mode of "4.0" is replaced with 2.0, while
                        // "2.0" is left as is. The save that follows runs in either case.
                        if (!runtimeSection.RequestValidationMode.ToString().Equals("2.0"))
                        {
                            runtimeSection.RequestValidationMode = new Version("2.0");
                        }

                        // Save the configuration file
                        webConfig.Save(ConfigurationSaveMode.Modified);
                    }
                }
            }
        }
    }
}
