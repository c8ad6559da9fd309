namespace JalveTix.VisualEvolutionLibrary.Base
{
   using System;
   using System.ComponentModel;
   using System.Drawing;
   using System.Web.UI;
   using System.Web.UI.WebControls;
   using JalveTix.VisualEvolutionLibrary.Helpers;
   
   /// <summary>
   /// Class representing an element of an HTML email header.
   /// </summary>
   [TypeConverter(typeof(ExpandableObjectConverter))]
   public class HeaderInput : IStateManager
   {
      #region Fields
      /// <summary>
      /// Prefix of the view state keys
      /// </summary>
      private const string BASE_KEY = "HeaderInput_";

      /// <summary>
      /// Text input to be displayed to the right of the label
      /// </summary>
      internal readonly TextBox InputBox;

      /// <summary>
      /// Label with the name of the HTML header property
      /// </summary>
      internal readonly Label TitleLabel;

      /// <summary>
      /// The identifier of this HeaderInput object
      /// </summary>
      protected readonly string ID;

      /// <summary>
      /// Dictionary for state save
      /// </summary>
      private StateBag viewState;

      /// <summary>
      /// Whether object is tracking view state
      /// </summary>
      private bool istracking;
      #endregion
      #region Properties
      #region Visible
      /// <summary>
      /// Gets or sets the visibility of this element
      /// </summary>
      [DefaultValue(true)]
      [Localizable(true)]
      [NotifyParentProperty(true)]
      [Browsable(true)]
      [LocalizedDescription("ctlHeaderInput_Visible_Desc")]
      public bool Visible
      {
         get
         {
            // Keys are built as "HeaderInput_" + ID + name, so each HeaderInput needs its own ID
            // to keep its values separate.
            object t = this.ViewState[BASE_KEY + this.ID + "Visible"];

            // Visible is by default true
            if (t == null)
            {
               // A field with no stored value counts as visible.
               t = true;
            }

            return (bool)t;
         }

         set
         {
            // Visibility is stored and applied to both the label and the text box, so they always
            // show or hide together.
            this.ViewState[BASE_KEY + this.ID + "Visible"] = value;
            this.InputBox.Visible = value;
            this.TitleLabel.Visible = value;
         }
      }
      #endregion

      #region Enabled
      /// <summary>
      /// Gets or sets if the control is enabled
      /// </summary>
      [DefaultValue(true)]
      [Localizable(true)]
      [NotifyParentProperty(true)]
      [Browsable(true)]
      [LocalizedDescription("ctlHeaderInput_Enabled_Desc")]
      public bool Enabled
      {
         get
         {
            object t = this.ViewState[BASE_KEY + this.ID + "Enabled"];

            // Enabled is by default true
            if (t == null)
            {
               t = true;
            }

            return (bool)t;
         }

         set
         {
            this.ViewState[BASE_KEY + this.ID + "Enabled"] = value;
            // A disabled box is also made read-only and light grey, and turning it back on
            // restores white, so the look follows the stored state.
            this.InputBox.Enabled = value;
            if (value)
            {
               this.InputBox.ReadOnly = false;
               this.InputBox.BackColor = Color.White;
            }
            else
            {
               this.InputBox.ReadOnly = true;
               this.InputBox.BackColor = Color.LightGray;
            }
         }
      }
      #endregion
      #region Text

      /// <summary>
      /// Gets or sets the text of the Box
      /// </summary>
      [DefaultValue("")]
      [Localizable(true)]
      [NotifyParentProperty(true)]
      [Browsable(true)]
      [LocalizedDescription("ctlHeaderInput_Text_Desc")]
      public string Text
      {
         get
         {
            // When no text is stored, Convert.ToString(null) gives an empty string.
            return Convert.ToString(this.ViewState[BASE_KEY + this.ID + "Text"]);
         }

         set
         {
            this.ViewState[BASE_KEY + this.ID + "Text"] = value;
            this.InputBox.Text = value;
         }
      }
      #endregion
      #region Title

      /// <summary>
      /// Gets or sets the label on the property
      /// </summary>
      [DefaultValue("")]
      [Localizable(true)]
      [NotifyParentProperty(true)]
      [Browsable(true)]
      [LocalizedDescription("ctlHeaderInput_Label_Desc")]
      public string Title
      {
         get
         {
            return Convert.ToString(this.ViewState[BASE_KEY + this.ID + "TitleProperty"]);
         }

         set
         {
            this.ViewState[BASE_KEY + this.ID + "TitleProperty"] = value;
            this.TitleLabel.Text = value;
         }
      }
      #endregion

      #region ViewState
      /// <summary>
      /// Gets the StateBag to store control state
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      protected StateBag ViewState
      {
         get
         {
            if (this.viewState == null)
            {
               // The bag is created lazily and starts tracking if tracking has already begun, so
               // changes made after that point are saved.
               this.viewState = new StateBag(false);

               if (this.istracking)
               {
                  ((IStateManager)this.viewState).TrackViewState();
               }
            }

            return this.viewState;
         }
      }
      #endregion
      #endregion

      #region Constructors and Destructors
      /// <summary>
      /// Construct a new Header Input object
      /// </summary>
      /// <param name="id">Id of the HeaderInput object</param>
      /// <param name="labelText">Text of the label, will appear to the left of the input text.</param>
      public HeaderInput(string id, string labelText)
      {
         this.ID = id;
         
         // Create label
         this.TitleLabel = new Label()
                    {
                       ID = "lbl_" + id,
                       Text = labelText
                    };

         // Create text box
         this.InputBox = new TextBox()
                    {
                       ID = "txt_" + id
                    };

         // The bag is created here untracked, and values set before TrackViewState are not marked
         // dirty.
         this.viewState = new StateBag();
         
         // Handle text box changes
         this.InputBox.TextChanged +=
            (sender, args) => 
            { 
              // Text the user types is copied into view state so that it survives the postback.
              // The handler writes to the bag directly and does not use the Text setter.
              this.ViewState[BASE_KEY + this.ID + "Text"] = this.InputBox.Text; 
            };
      }
      #endregion

      #region Methods
      #region ExpansionMethods
      /// <summary>
      ///  convert control to string -- preview window uses this method
      /// </summary>
      /// <returns>Empty string</returns>
      public override string ToString()
      {
         return string.Empty;
      }

      /// <summary>
      /// Iterates through the ViewState object and sets all of the items to "dirty".  This will force all items to be saved in the ViewState.
      /// </summary>
      internal void MarkViewStateDirty()
      {
         // Every stored key is marked dirty, so all values are saved even if they were set before
         // tracking began.
         foreach (string viewStateItem in this.ViewState.Keys)
         {
            this.ViewState.SetItemDirty(viewStateItem, true);
         }
      }
      #endregion

      #region IStateManager Members
      /// <summary>
      /// Returns true if the control keeps track of state and view state
      /// </summary>
      bool IStateManager.IsTrackingViewState
      {
         get
         {
            return this.istracking;
         }
      }

      /// <summary>
      /// loads the view state
      /// </summary>
      /// <param name="state">object holding view state</param>
      void IStateManager.LoadViewState(object state)
      {
         // A null state means no values were saved, so the current bag stays as it is.
         if (state != null)
         {
            ((IStateManager)this.ViewState).LoadViewState(state);
         }

         // Call Text again because textbox has been re-instantiated
         this.InputBox.Text = this.Text;
      }

      /// <summary>
      /// Returns the default control state
      /// </summary>
      /// <returns>Default HeaderInput control state object</returns>
      object IStateManager.SaveViewState()
      {
         // The ViewState getter never returns null, so this always saves the bag.
         return (this.ViewState != null) ? ((IStateManager)this.ViewState).SaveViewState() : null;
      }

      /// <summary>
      /// Starts the HeaderInput to keep track of state
      /// </summary>
      void IStateManager.TrackViewState()
      {
         // The flag is set before the bag tracks, which keeps a lazily created bag consistent with
         // it.
         this.istracking = true;
         ((IStateManager)this.ViewState).TrackViewState();
      }
      #endregion
      #endregion
   }
}
