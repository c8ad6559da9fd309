/*
 * Wraps an auto-posting-back DropDownList that lists the resource names found under a configured
 * location, and keeps its settings in a private StateBag that the owner persists through
 * IStateManager. Each property setter writes both a backing field and a bag entry whose key is the
 * setting name plus the id given to the constructor, while getters read only the bag. Load asks
 * ResourcesXX for matching names and fills the drop-down with a placeholder at index 0 followed by
 * one item per name. The selection helpers treat index 0 as no selection and pass reading of the
 * content to ResourcesXX with ResourcesUrl. SaveViewState rebuilds the bag from the backing fields
 * before serializing it.
 */
using JalveTix.EvolutionLibrary;
using JalveTix.VisualEvolutionLibrary.I18n;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace JalveTix.VisualEvolutionLibrary.Base
{   
    /// <summary>
    /// Lista de recursos con resource name (nombre legible).
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ResourcesList : System.Web.UI.IStateManager
    {
        /// <summary>
        /// Item 0 always holds placeholder text (default, select or no-resources), so resource
        /// names start at index 1, and every selection helper below relies on that.
        /// </summary>
        internal DropDownList resourceDropDown;
        /// <summary>
        /// Suffix added to every StateBag key and to the drop-down ID, e.g. id "A" gives keys such
        /// as "LabelA" and the control ID "ddlResourceListA".
        /// </summary>
        private readonly string id;
        /// <summary>
        /// Holds the persisted settings; getters read only from here, so a value restored by
        /// LoadViewState is visible even before the backing fields are re-read.
        /// </summary>
        private readonly StateBag stateBagProperties;
        /// <summary>
        /// The backing fields mirror the bag entries, and SaveViewState copies them back into the
        /// bag, so each setter must update both to keep them in step.
        /// </summary>
        private string label_Value;
        private string resourcesUrl_Value;
        private bool searchSubFolders_Value;
        private string extensions_Value;
        private string selectResourceText_Value;
        private string noResourcesAvailableText_Value;
        /// <summary>
        /// Delegate behind the public SelectedIndexChanged event; the drop-down's own event is
        /// forwarded to it.
        /// </summary>
        private EventHandler SelectedIndexChanged_InternalEvent;
        /// <summary>
        /// Text for the drop-down's first item before Load; null makes the constructor use a
        /// localized default instead.
        /// </summary>
        private string defaultText_Value;
        /// <summary>
        /// Names returned by the last Load; empty until Load runs.
        /// </summary>
        private List<string> resourceList_Value;

        #region Constructor
        /// <summary>
        /// resourcesListText only sets the first placeholder item; it is kept as default text, not
        /// in the bag, so it is not part of the saved view state.
        /// </summary>
        public ResourcesList(string id, string resourcesListText = null)
        {
            this.stateBagProperties = new StateBag();
            this.id = id;
            this.SetDefaultText(resourcesListText);

            // AutoPostBack makes a change of selection post the page back, so SelectedIndexChanged
            // fires on the server.
            this.resourceDropDown = new DropDownList
            {
                ID = "ddlResourceList" + this.id
                ,AutoPostBack = true
            };

            this.resourceDropDown.SelectedIndexChanged += (sender, args) =>
            {
                // Copying the delegate to a local means a handler removed between the null check
                // and the call cannot leave a null invocation.
                EventHandler handler = this.SelectedIndexChanged_InternalEvent;
                if (handler != null)
                    handler(sender, args);
            };
            // Until Load runs this is the only item; with no default text the localized text is
            // added instead.
            this.resourceDropDown.Items.Add(this.GetDefaultText() ?? Localizer.GetString("dl_ViewModel_Default_TextFieldValue"));

            this.resourceDropDown.Width = System.Web.UI.WebControls.Unit.Percentage(100);

            this.resourceList_Value = new List<String>();
        }
        #endregion
        #region Properties

        [Category("Action")]
        [LocalizedDescription("ctlResourcesList_SelectedIndexChanged_Desc")]
        public event EventHandler SelectedIndexChanged
        {
            add { SelectedIndexChanged_InternalEvent += value; }
            remove { SelectedIndexChanged_InternalEvent -= value; }
        }
        [Browsable(true), DefaultValue(true)]
        [LocalizedDescription("ctlResourcesList_Visible_Desc")]
        [NotifyParentProperty(true)]
        public bool Visible
        {
            // Visibility belongs to the drop-down itself and is not stored in this bag.
            get { return this.resourceDropDown.Visible; }
            set { this.resourceDropDown.Visible = value; }
        }

        [Browsable(true), DefaultValue("")]
        [UrlProperty]
        [Editor(typeof(FolderPathEditor), typeof(UITypeEditor))]
        [LocalizedDescription("ctlResourcesList_Label_Desc")]
        [NotifyParentProperty(true)]
        public string Label
        {
            // Convert.ToString turns a missing entry into an empty string, so Label never returns
            // null.
            get { return Convert.ToString(this.stateBagProperties["Label" + this.id]); }
            set
            {
                this.label_Value = value;
                this.stateBagProperties["Label" + this.id] = value;
            }
        }

        [Browsable(true), DefaultValue("")]
        [UrlProperty]
        [Editor(typeof(FolderPathEditor), typeof(UITypeEditor))]
        [LocalizedDescription("ctlResourcesList_ResourcesUrl_Desc")]
        [NotifyParentProperty(true)]
        public string ResourcesUrl
        {
            get { return Convert.ToString(this.stateBagProperties["ResourcesUrl" + this.id]); }
            set
            {
                this.resourcesUrl_Value = value;
                this.stateBagProperties["ResourcesUrl" + this.id] = value;
            }
        }

        /// <summary>
        /// Búsqueda o no en los directorios hijos de los recursos indicados.
        /// </summary>
        [Browsable(true), DefaultValue(false)]
        [LocalizedDescription("ctlResourcesList_SearchSubFolders_Desc")]
        [NotifyParentProperty(true)]
        public bool SearchSubFolders
        {
            get
            {
                object s = this.stateBagProperties["searchSubFolders" + this.id];
                // A missing entry reads as false.
                return (s == null ? false : (bool)s);
            }
            set
            {
                this.searchSubFolders_Value = value;
                this.stateBagProperties["searchSubFolders" + this.id] = value;
            }
        }

        /// <summary>
        /// Extensiones de ficheros a utilizar (separados por | y reconociendo el * como comodín).
        /// </summary>
        [Browsable(true), DefaultValue("*")]
        [Localizable(true)]
        [LocalizedDescription("ctlResourcesList_Extensions_Desc")]
        [NotifyParentProperty(true)]
        public string Extensions
        {
            // A missing or null entry reads as "*", matching the DefaultValue attribute.
            get { return (string)(this.stateBagProperties["Extensions" + this.id] ?? "*"); }
            set
            {
                this.extensions_Value = value;
                this.stateBagProperties["Extensions" + this.id] = value;
            }
        }
        #endregion Properties
        #region Controles internos

        #region DropDownList_Resource
        /// <summary>
        /// Returns the stored text, or the literal key string when none was set; Load adds the
        /// returned value to the drop-down as it is, without a Localizer lookup.
        /// </summary>
        internal string GetSelectResourceText()
        {
            if (this.stateBagProperties["ResourcesListText" + this.id] == null)
            {
                return "ctlResourcesList_DropDownList_Resource_ResourcesSelectListText_Value";
            }
            else
            {
                return Convert.ToString(this.stateBagProperties["ResourcesListText" + this.id]);
            }
        }

        [Localizable(true)]
        [LocalizedDefault("ctlResourcesList_SelectResourceText_Value")]
        [NotifyParentProperty(true)]
        [Browsable(false)]
        internal string SelectResourceText
        {
            // Write-only; reads go through GetSelectResourceText.
            set
            {
                this.selectResourceText_Value = value;
                this.stateBagProperties["ResourcesListText" + this.id] = value;
            }
        }

        /// <summary>
        /// Same rule as GetSelectResourceText: the literal key string when nothing was set,
        /// otherwise the stored text.
        /// </summary>
        internal string GetNoResourcesAvailableText()
        {
            if (this.stateBagProperties["NoResourcesAvailableText" + this.id] == null)
            {
                return "ctlResourcesList_NoResourcesAvailableText_Value";
            }
            else
            {
                return Convert.ToString(this.stateBagProperties["NoResourcesAvailableText" + this.id]);
            }
        }

        [NotifyParentProperty(true)]
        [Localizable(true)]
        [LocalizedDefault("ctlResourcesList_NoResourcesAvailableText_Value")]
        [Browsable(false)]
        internal string NoResourcesAvailableText
        {
            set
            {
                this.noResourcesAvailableText_Value = value;
                this.stateBagProperties["NoResourcesAvailableText" + this.id] = value;
            }
        }

        /// <summary>
        /// Recupera el indice seleccionado de la lista.
        /// </summary>
        internal int GetSelectedIndex()
        {
            // -1 means nothing is selected and 0 is the placeholder.
            return this.resourceDropDown.SelectedIndex;
        }

        internal void SetSelectedIndex(int value)
        {
            this.resourceDropDown.SelectedIndex = value;
        }

        /// <summary>
        /// Recupera el texto por defecto.
        /// </summary>
        internal string GetDefaultText()
        {
            return this.defaultText_Value;
        }

        /// <summary>
        /// Asigna el texto por defecto.
        /// </summary>
        internal void SetDefaultText(string defaultText)
        {
            this.defaultText_Value = defaultText;
        }
        #endregion
        #region Lista
        /// <summary>
        /// List de nombres de recursos activo. OJO inoperable (vacío si no se ha ejecutado Load).
        /// </summary>
        [Browsable(false)]
        public List<string> List
        {
            // Returns the live list object, so changes made by a caller affect the list that Load
            // and RefreshList work on.
            get { return this.resourceList_Value; }
        }
        #endregion Lista
        #endregion Controles internos
        #region Methodos
        /// <summary>
        /// Load de la lista.
        /// </summary>
        public void Load()
        {
            // This empties the previous list object, which is then replaced by the one from
            // ResourcesXX; a caller still holding the old reference sees it empty.
            this.List.Clear();

            // Clearing the items also drops the selection; the placeholder is re-added below as
            // item 0.
            this.resourceDropDown.Items.Clear();
            var path = this.ResourcesUrl;
            var ext = this.Extensions;
            // SearchSubFolders chooses AllDirectories or TopDirectoryOnly, and Extensions reads as
            // "*" when unset.
            this.resourceList_Value = JalveTix.EvolutionLibrary.ResourcesXX.GetResourcesList(path, ext, (this.SearchSubFolders ? System.IO.SearchOption.AllDirectories : System.IO.SearchOption.TopDirectoryOnly));

            // With results, item 0 is the select text and the names follow, e.g. ["a","b"] gives
            // three items; with none, the only item is the no-resources text, so no selection
            // helper returns content.
            if (this.List.Count > 0)
            {
                this.resourceDropDown.Items.Add(this.GetSelectResourceText());

                this.List.ForEach(e => this.resourceDropDown.Items.Add(e));
            }
            else
            {
                this.resourceDropDown.Items.Add(this.GetNoResourcesAvailableText());
            }
        }

        /// <summary>
        /// Recupera el contenido en texto plano del recurso
        /// </summary>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        public string GetResourceString(string resourceName)
        {
            // Reads by name under ResourcesUrl, whatever is selected in the drop-down.
            return EvolutionLibrary.ResourcesXX.GetResourceString(ResourcesUrl, resourceName);
        }

        /// <summary>
        /// Recupera el contenido en bytes del recurso
        /// </summary>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        public byte[] GetResource(string resourceName)
        {
            return EvolutionLibrary.ResourcesXX.GetResource(ResourcesUrl, resourceName);
        }

        public string ReplaceTags(string s)
        {
            // Passes straight to ResourcesXX; none of this list's settings are used.
            return JalveTix.EvolutionLibrary.ResourcesXX.ReplaceTags(s);
        }

        /// <summary>
        /// Recupera el contenido en texto plano del recurso.
        /// </summary>
        /// <returns></returns>
        internal string GetSelectedResourceString()
        {
            // Index 0 is the placeholder and -1 means nothing is selected, so only a real resource
            // name is read; in every other case the result is an empty string.
            if (this.resourceDropDown.SelectedIndex > 0)
            {
                return JalveTix.EvolutionLibrary.ResourcesXX.GetResourceString(ResourcesUrl, this.resourceDropDown.SelectedValue);
            }
            return string.Empty;
        }

        /// <summary>
        /// Recupera el contenido en bytes del recurso.
        /// </summary>
        /// <returns></returns>
        internal byte[] GetSelectedResource()
        {
            if (this.resourceDropDown.SelectedIndex > 0)
            {
                return EvolutionLibrary.ResourcesXX.GetResource(ResourcesUrl, this.resourceDropDown.SelectedValue);
            }
            // Returns an empty array, not null, when no resource is selected.
            return new byte[0];
        }

        /// <summary>
        /// Recupera el Value del seleccionado.
        /// </summary>
        internal string GetSelectedValue()
        {
            if (this.resourceDropDown.SelectedIndex > 0)
            {
                // SelectedValue equals the name text, because items added from plain strings take
                // their text as their value.
                return this.resourceDropDown.SelectedValue;
            }
            return string.Empty;
        }

        internal string GetSelectedResourceName()
        {
            if (this.resourceDropDown.SelectedIndex > 0)
            {
                // The selected name is passed through ReplaceResourceNameTags before it is
                // returned.
                return JalveTix.EvolutionLibrary.ResourcesXX.ReplaceResourceNameTags(this.resourceDropDown.SelectedValue);
            }
            return string.Empty;
        }

        internal void RefreshList()
        {
            // Reloads when the drop-down holds only its placeholder or the placeholder is
            // selected; otherwise the current items and selection are kept.
            if (this.resourceDropDown.Items.Count < 2 || this.resourceDropDown.SelectedIndex == 0)
            {
                this.Load();
            }
            else
            {
                // Starts at 1 to skip the placeholder; ListItem.ToString returns the item text,
                // which is appended to List.
                for (int i = 1; i < this.resourceDropDown.Items.Count; i++)
                {
                    this.List.Add(this.resourceDropDown.Items[i].ToString());
                }
            }
        }

        #region i18n code behind!
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string ToString()
        {
            // Returns an empty string, so a property grid showing this expandable object displays
            // blank text beside it.
            return string.Empty;
        }
        #endregion
        #endregion Methodos
        #region IstateManager
        void System.Web.UI.IStateManager.LoadViewState(object savedState)
        {
            // A null saved state leaves the bag as it is.
            if (savedState != null)
            {
                ((IStateManager)this.stateBagProperties).LoadViewState(savedState);
            }
            try
            {
                // Fields are re-read in this order; if an entry is missing or of another type the
                // cast throws, the exception is caught and ignored, and that field and all later
                // ones keep their current values, e.g. a missing searchSubFolders entry leaves
                // extensions and both texts unchanged.
                this.label_Value = (string)this.stateBagProperties["Label" + this.id];
                this.resourcesUrl_Value = (string)this.stateBagProperties["ResourcesUrl" + this.id];
                this.searchSubFolders_Value = (bool)this.stateBagProperties["searchSubFolders" + this.id];
                this.extensions_Value = (string)this.stateBagProperties["Extensions" + this.id];
                this.selectResourceText_Value = (string)this.stateBagProperties["ResourcesListText" + this.id];
                this.noResourcesAvailableText_Value = (string)this.stateBagProperties["NoResourcesAvailableText" + this.id];
            }
            catch (Exception)
            {
            }
        }

        object System.Web.UI.IStateManager.SaveViewState()
        {
            // The state bag is rebuilt from the backing fields when any key is missing or dirty.
            if (!((IDictionary)this.stateBagProperties).Contains("Label" + this.id)
                || this.stateBagProperties.IsItemDirty("Label" + this.id)
                || !((IDictionary)this.stateBagProperties).Contains("ResourcesUrl" + this.id)
                || this.stateBagProperties.IsItemDirty("ResourcesUrl" + this.id)
                || !((IDictionary)this.stateBagProperties).Contains("searchSubFolders" + this.id)
                || this.stateBagProperties.IsItemDirty("searchSubFolders" + this.id)
                || !((IDictionary)this.stateBagProperties).Contains("Extensions" + this.id)
                || this.stateBagProperties.IsItemDirty("Extensions" + this.id)
                || !((IDictionary)this.stateBagProperties).Contains("ResourcesListText" + this.id)
                || this.stateBagProperties.IsItemDirty("ResourcesListText" + this.id)
                || !((IDictionary)this.stateBagProperties).Contains("NoResourcesAvailableText" + this.id)
                || this.stateBagProperties.IsItemDirty("NoResourcesAvailableText" + this.id))
            {
                // Clear drops every entry, including any outside the six keys, before all six are
                // added again from the backing fields.
                this.stateBagProperties.Clear();

                // Items added while the bag is tracking are marked dirty, so all six are included
                // in the state saved below.
                this.stateBagProperties.Add("Label" + this.id, this.label_Value);
                this.stateBagProperties.Add("ResourcesUrl" + this.id, this.resourcesUrl_Value);
                this.stateBagProperties.Add("searchSubFolders" + this.id, this.searchSubFolders_Value);
                this.stateBagProperties.Add("Extensions" + this.id, this.extensions_Value);
                this.stateBagProperties.Add("ResourcesListText" + this.id, this.selectResourceText_Value);
                this.stateBagProperties.Add("NoResourcesAvailableText" + this.id, this.noResourcesAvailableText_Value);
            }

            // The bag saves only dirty items; if tracking has not started, nothing is dirty and
            // the result may be null.
            return ((IStateManager)this.stateBagProperties).SaveViewState();
        }

        /// <summary>
        /// The owner must call this before setting values it wants persisted, since the bag marks
        /// items dirty only while tracking.
        /// </summary>
        void System.Web.UI.IStateManager.TrackViewState()
        {
            ((IStateManager)this.stateBagProperties).TrackViewState();
        }

        bool System.Web.UI.IStateManager.IsTrackingViewState
        {
            get { return ((IStateManager)this.stateBagProperties).IsTrackingViewState; }
        }
        #endregion
    }
}
