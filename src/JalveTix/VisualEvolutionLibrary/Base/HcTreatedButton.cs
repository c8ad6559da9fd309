namespace JalveTix.VisualEvolutionLibrary.Base
{
   using System;
   using System.ComponentModel;
   using System.Drawing.Design;

   /// <summary>
   /// This control inherits from HcButton while extending its capabilities to
   /// include "Treated Button" functions, which are toggle buttons
   /// where this button has two texts,
   /// one when the object modified by the button is treated and one when it isn't.
   /// </summary>
   [TypeConverter(typeof(ExpandableObjectConverter))]
   public class HcTreatedButton : HcButton
   {
      #region Fields
      /// <summary>
      /// Forces the button hidden unless it holds -1
      /// </summary>
      internal long VisibilityOverride = -1L;
      #endregion

      #region Properties

      #region Text
      /// <summary>
      /// Caption of control
      /// </summary>
      [Localizable(true)]
      [Browsable(false)]
      [DefaultValue("")]
      [NotifyParentProperty(true)]
      [LocalizedDescription("ctlHcTreatedButton_Text_Desc")]
      public new string Text
      {
         get
         {
            // The same ViewState key as HcButton, where the constructor stores the value. A
            // missing entry reads as an empty string, not null.
            return Convert.ToString(this.ViewState["btn" + this.ID + "_Text"]);
         }

         set
         {
            this.ViewState["btn" + this.ID + "_Text"] = value;
            this.buttonControl.Text = value;
         }
      }
      #endregion

      #region Visible
      /// <summary>
      /// Visibility
      /// </summary>
      [DefaultValue(true)]
      [Localizable(true)]
      [Browsable(true)]
      [NotifyParentProperty(true)]
      [LocalizedDescription("ctlHcTreatedButton_Visible_Desc")]
      public new bool Visible
      {
         get
         {
            // Any override value other than -1 hides the button, whatever is stored in view state.
            if (this.VisibilityOverride != -1)
            {
               return false;
            }

            object temp = this.ViewState["btn" + this.ID + "_Visible"];

            //Visible is by default true
            if (temp == null)
            {
               // When no value has been stored yet, the button is visible by default.
               temp = true;
            }

            return (bool)temp;
         }

         set
         {
            // Both the stored value and the inner button are forced to false while an override is
            // active, so setting true has no effect until the override goes back to -1.
            this.ViewState["btn" + this.ID + "_Visible"] = (this.VisibilityOverride == -1) ? value : false;
            this.buttonControl.Visible = (this.VisibilityOverride == -1) ? value : false;
         }
      }
      #endregion

      #region SetAsTreatedText
      /// <summary>
      /// The text of the button that marks as treated
      /// </summary>
      [Localizable(true)]
      [Browsable(true)]
      [NotifyParentProperty(true)]
      [LocalizedDescription("ctlHcTreatedButton_SetAsTreatedText_Desc")]
      [LocalizedDefault("ctlHcTreatedButton_SetAsTreatedText_Value")]
      public string SetAsTreatedText
      {
         get
         {
            // The treated caption is stored under the "AsTrueText" key, and the untreated caption
            // under "AsFalseText".
            return Convert.ToString(this.ViewState["doc_" + this.ID + "AsTrueText"]);
         }

         set
         {
            // The inner button is always a Document_TreatedButton here, because the constructor
            // replaces the base button before these setters run.
            this.ViewState["doc_" + this.ID + "AsTrueText"] = value;
            ((Document_TreatedButton)this.buttonControl).TextTreated = value;
         }
      }
      #endregion

      #region SetAsNotTreatedText
      /// <summary>
      /// The text of the button that marks as not treated
      /// </summary>
      [Localizable(true)]
      [Browsable(true)]
      [NotifyParentProperty(true)]
      [LocalizedDescription("ctlHcTreatedButton_SetAsNotTreatedText_Desc")]
      [LocalizedDefault("ctlHcTreatedButton_SetAsNotTreatedText_Value")]
      public string SetAsNotTreatedText
      {
         get
         {
            return Convert.ToString(this.ViewState["doc_" + this.ID + "AsFalseText"]);
         }

         set
         {
            this.ViewState["doc_" + this.ID + "AsFalseText"] = value;
            ((Document_TreatedButton)this.buttonControl).TextUntreated = value;
         }
      }
      #endregion
      #endregion

      #region Methods
      #region Constructor
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="id">Control ID</param>
      /// <param name="setTreatedText">Text when treated</param>
      /// <param name="setNotTreatedText">Text when not treated</param>
      /// <param name="visible">Visibility</param>
      public HcTreatedButton(string id, string setTreatedText = null, string setNotTreatedText = null,
         bool visible = true)
         : base(id, setTreatedText, visible)
      {
         // This replaces the button created by the base constructor so that it can hold both
         // captions. It has to happen before the property setters below, because they cast
         // buttonControl.
         this.buttonControl = new Document_TreatedButton
                      {
                         ID = "doc_" + id,
                         TextTreated = setTreatedText,
                         TextUntreated = setNotTreatedText
                      };
         // These calls write both captions to view state. The initializer above only sets them on
         // the inner button.
         this.SetAsTreatedText = setTreatedText;
         this.SetAsNotTreatedText = setNotTreatedText;
         this.Visible = visible;
      }
      #endregion
      #endregion
   }
}
