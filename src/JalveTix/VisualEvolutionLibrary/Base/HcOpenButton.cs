using System.ComponentModel;

namespace JalveTix.VisualEvolutionLibrary.Base{
    /// <summary>
    /// This is the same wrapper as the base class, but it renders a different button type.
    /// </summary>
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class HcOpenButton : HcButton {

        public HcOpenButton(string id, string text = null, bool visible = true) : base(id, text, visible){
            // This replaces the button made by the base constructor and reuses the same "btn" plus
            // ID naming. The base Visible and Text values stay in view state and go to the new button.
            buttonControl = new Document_OpenButton { ID = "btn" + id, Text = text, Visible = visible };
        }
    }
}
