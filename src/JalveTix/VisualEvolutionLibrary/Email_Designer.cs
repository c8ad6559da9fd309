using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.Configuration;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using JalveTix.VisualEvolutionLibrary.HttpHandler;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// The design surface renders a preview copy of the control rather than the live instance.
    /// </summary>
    [SupportsPreviewControl(true)]
    public class Email_Designer : CompositeControlDesigner
    {
        /// <summary>
        /// Sample header values that the Email control shows on the design surface.
        /// </summary>
        public const string FromAddress = "from@example.com";
        public const string ToAddress = "to@example.com";
        public const string CcAddress = "cc@example.com";

        #region public DesignerActionListCollection ActionLists
        /// <summary>
        /// Helper action list for designer editor.
        /// </summary>
        private DesignerActionListCollection actionLists;
        #endregion

        #region public override DesignerActionListCollection ActionLists
        /// <summary>
        /// Returns the list of actions that are supported by your control
        /// in design mode.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (this.actionLists == null)
                {
                    // Create the list of action items if it does not exist.
                    // Use the base Designer action lists plus the email viewer actions.
                    this.actionLists = new DesignerActionListCollection();
                    // The base actions are copied once, on first access, and the cached list is
                    // reused after that.
                    this.actionLists.AddRange(base.ActionLists);
                    this.actionLists.Add(new Email_ViewerActions(this));
                }

                return this.actionLists;
            }
        }
        #endregion

        #region  public override string GetDesignTimeHtml(){
        /// <summary>
        /// Returns a string that represents the design-time HTML for the target control.
        /// </summary>
        public override string GetDesignTimeHtml(DesignerRegionCollection regions)
        {
            //web handler
            DownloadHandler.RegisterHttpHandler((IWebApplication)GetService(typeof(IWebApplication)));

            //request validation
            SetRequestValidationMode((IWebApplication)GetService(typeof(IWebApplication)));

            // This runs on every design-surface refresh, so the handler registration and the
            // web.config check repeat each time. The regions argument is not passed on.
            return base.GetDesignTimeHtml();
        }

        /// <summary>
        /// Sets request validation mode 2.0 in the web config of the parent web application, so that a
        /// page holding the control can turn request validation off for itself; the site keeps it on.
        /// </summary>
        /// <param name="app">the parent web application</param>
        private void SetRequestValidationMode(IWebApplication app)
        {
            // GetService returns null outside a web application project, and then no config is
            // touched.
            if (app != null)
            {
                WebConfigurationFileMap configFileMap = new WebConfigurationFileMap();
                string physPath = app.RootProjectItem.PhysicalPath;
                VirtualDirectoryMapping virtualPathMapDir1 = new VirtualDirectoryMapping(physPath, true);
                configFileMap.VirtualDirectories.Add("/", virtualPathMapDir1);
                // The WebService folder is mapped to its own web.config under the same physical
                // root. Only the "/" level is opened and saved.
                configFileMap.VirtualDirectories.Add("/WebService",
                    new VirtualDirectoryMapping(physPath, true, "WebService\\web.config"));
                System.Configuration.Configuration webConfig =
                    WebConfigurationManager.OpenMappedWebConfiguration(configFileMap, "/");

                //we found a web config file
                if (webConfig.HasFile)
                {
                    //add the system group
                    System.Configuration.ConfigurationSectionGroup sysGroup = webConfig.GetSectionGroup("system.web");
                    if (sysGroup == null)
                    {
                        webConfig.SectionGroups.Add("system.web",
                            new System.Configuration.ConfigurationSectionGroup());
                        // Re-read after adding, so the group bound to the configuration is used.
                        // The null check below still covers a failed add.
                        sysGroup = webConfig.GetSectionGroup("system.web");
                    }
                    if (sysGroup != null)
                    {
                        //set the http runtime settings
                        HttpRuntimeSection httpSection = (HttpRuntimeSection)webConfig.GetSection("system.web/httpRuntime");
                        if (httpSection == null)
                        {
                            httpSection = new HttpRuntimeSection();
                            // Adds the httpRuntime section when the file has none.
                            sysGroup.Sections.Add("httpRuntime", httpSection);
                        }
                        //compare the version as a string
                        if (!httpSection.RequestValidationMode.ToString().Equals("2.0"))
                        {
                            httpSection.RequestValidationMode = new System.Version("2.0");
                        }

                        // Save runs on every call, even when the mode was already 2.0.
                        webConfig.Save(System.Configuration.ConfigurationSaveMode.Modified);
                    }
                }
            }
        }
        #endregion

        #region public override bool AllowResize
        /// <summary>
        /// Returns whether the control can be sized in the designer by dragging 
        /// the sizing handles, or by explicitly setting height and width values 
        /// in the Properties window.
        /// </summary>
        public override bool AllowResize
        {
            get
            {
                // Do not allow resize.
                return false;
            }
        }
        #endregion
    }
}
