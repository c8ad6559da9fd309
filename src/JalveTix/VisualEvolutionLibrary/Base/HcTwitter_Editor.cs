namespace JalveTix.VisualEvolutionLibrary.Base
{
   using System;
   using System.ComponentModel;
   using System.Web.UI;
   using JalveTix.VisualEvolutionLibrary.Helpers;

   /// <summary>
   /// Html editor control for sending a twitter message to a user
   /// </summary>
   [TypeConverter(typeof(ExpandableObjectConverter))]
   public class HcTwitter_Editor : IStateManager
   {
      #region Fields
      /// <summary>
      /// The Twitter Editor that this HcTwitter_Editor is built upon
      /// </summary>
      internal Twitter_Editor Editor;

      /// <summary>
      /// The bool indicating if this should keep track of state
      /// </summary>
      private bool isTracking;
      #endregion

      #region Properties
      #region Headers
      /// <summary>
      /// Header inputs of the message
      /// </summary>
      [LocalizedDescription("ctlHcTwitter_Editor_Headers_Desc")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
      [PersistenceMode(PersistenceMode.Attribute)]
      [Browsable(true)]
      [NotifyParentProperty(true)]
      public HeadersBase Headers
      {
         get
         {
            // Headers, TwitterTokens, SendButton and Templates all return the editor's own objects
            // directly, so changing them changes the editor.
            return this.Editor.Headers;
         }
      }
      #endregion

      #region TwitterTokens
      /// <summary>
      /// A container of all Twitter tokens.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
      [PersistenceMode(PersistenceMode.Attribute)]
      [LocalizedDescription("ctlHcTwitter_Editor_TwitterTokens_Desc")]
      [Browsable(true)]
      [NotifyParentProperty(true)]
      public TwitterTokens TwitterTokens
      {
         get
         {
            return this.Editor.TwitterTokens;
         }
      }
      #endregion

      #region Text
      /// <summary>
      /// The message body text
      /// </summary>
      [Browsable(true)]
      [NotifyParentProperty(true)]
      [Localizable(true)]
      [LocalizedDescription("ctlHcTwitter_Editor_Text_Desc")]
      public string Text
      {
         get
         {
            return this.Editor.Text;
         }

         set
         {
            this.Editor.Text = value;
         }
      }
      #endregion     
     
      #region SendButtonProperty
      /// <summary>
      /// This Button is the button that will be clicked in order to send the message.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
      [PersistenceMode(PersistenceMode.Attribute)]
      [LocalizedDescription("ctlHcTwitter_Editor_SendButton_Desc")]
      [Browsable(true)]
      [NotifyParentProperty(true)]
      public HcButton SendButton
      {
         get
         {
            return this.Editor.SendButton;
         }
      }
      #endregion
      #region LastErrorMessage
      /// <summary>
      /// The human-readable error message that describes why Send returns false, if it does!
      /// </summary>
      [Browsable(false)]
      public string LastErrorMessage
      {
         get
         {
            return this.Editor.LastErrorMessage;
         }
      }
      #endregion

      #region TemplatesProperty
      /// <summary>
      /// List of templates for the user to select from
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
      [PersistenceMode(PersistenceMode.Attribute)]
      [LocalizedDescription("ctlHcTwitter_Editor_Templates_Desc")]
      [Browsable(true)]
      [NotifyParentProperty(true)]
      public ResourcesList Templates
      {
         get
         {
            return this.Editor.Templates;
         }
      }
      #endregion
      #endregion

      #region Methods
      #region Constructor
      /// <summary>
      /// A new instance of HcTwitter_Editor
      /// </summary>
      public HcTwitter_Editor()
      {
         this.Editor = new Twitter_Editor();
      }
      #endregion

      #region Send
      /// <summary>
      /// Sends the Twitter message with the text and headers specified
      /// </summary>
      /// <returns>Whether the Message was successfully sent</returns>
      public bool Send()
      {
         return this.Editor.Send();
      }
      #endregion

      #region To String
      /// <summary>
      /// String for the page preview
      /// </summary>
      /// <returns>Empty string</returns>
      public override string ToString()
      {
         // An empty string keeps the designer preview from showing the type name.
         return string.Empty;
      }
      #endregion

      #region IStateManager
      /// <summary>
      /// Loads the state of the control
      /// </summary>
      /// <param name="state">State to load</param>
      void IStateManager.LoadViewState(object state)
      {
         // A null state means nothing was saved, so the editor keeps its current values.
         if (state != null)
         {
            // The state is a one-element array that holds the editor's state at index 0. This
            // layout must match SaveViewState below.
            object[] stateArray = (object[])state;
            
            if (stateArray[0] != null)
            {
               if (this.Editor != null)
               {
                  ((IStateManager)this.Editor).LoadViewState(stateArray[0]);
               }
            }
         }
      }

      /// <summary>
      /// State object with the control values
      /// </summary>
      /// <returns>Control state</returns>
      object IStateManager.SaveViewState()
      {
         // An array is always returned, even when it holds only null, so LoadViewState sees the
         // same shape every time.
         return new object[]
                       {
                          (this.Editor != null) ? ((IStateManager)this.Editor).SaveViewState() : null
                       };
      }

      /// <summary>
      /// Starts tracking the control's state
      /// </summary>
      void IStateManager.TrackViewState()
      {
         // The flag is set before the editor is told to track, so IsTrackingViewState is true even
         // when the editor is null.
         this.isTracking = true;
         if (this.Editor != null)
         {
            ((IStateManager)this.Editor).TrackViewState();
         }
      }

      /// <summary>
      /// Gets if the control is tracking its state
      /// </summary>
      bool IStateManager.IsTrackingViewState
      {
         get
         {
            return this.isTracking;
         }
      }
      #endregion
      #endregion
   }
}
