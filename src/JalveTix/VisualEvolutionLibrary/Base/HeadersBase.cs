namespace JalveTix.VisualEvolutionLibrary.Base
{
   using System;
   using System.ComponentModel;
   using System.Web.UI.WebControls;
   using JalveTix.VisualEvolutionLibrary.Helpers;
   using Style = System.Web.UI.WebControls.Style;

   /// <summary>
   /// Header inputs of a message, holding the From address
   /// </summary>
   [TypeConverter(typeof(ExpandableObjectConverter))]
   public class HeadersBase
   {   
      #region Properties
      #region From

      private HeaderInput fromInput;

      public HeadersBase()
      {
         this.fromInput = new HeaderInput("From", I18n.Localizer.GetString("ctlFrom"));
      }
      /// <summary>
      /// Input for the address from which the email is being sent
      /// </summary>
      [LocalizedDescription("ctlHeaderBase_From_Desc")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
      [Browsable(true)]
      [NotifyParentProperty(true)]
      public HeaderInput From
      {
         get
         {
            return this.fromInput;
         }

         set
         {
            this.fromInput = value;
         }
      }
      #endregion
      #endregion

      #region Methods
      /// <summary>
      /// Modify the style of all HeaderInput labels to match the given style.
      /// </summary>
      /// <param name="style">Style of Label</param>
      public void LabelStyleMergeWith(Style style)
      {
         // The style is merged into the label, and existing style values the merge does not
         // overwrite remain.
         this.From.TitleLabel.MergeStyle(style);
      }

      /// <summary>
      /// Modify the style of all HeaderInput text boxes to match the given style.
      /// </summary>
      /// <param name="style">Style of HeaderInput</param>
      public void InputStyleMergeWith(Style style)
      {
         // Only the From input's text box receives the style.
         this.From.InputBox.MergeStyle(style);
      }

      /// <summary>
      /// To String
      /// </summary>
      /// <returns>empty string</returns>
      public override string ToString()
      {
         // An empty string keeps the property grid from showing the type name.
         return string.Empty;
      }
      #endregion
   }
}
