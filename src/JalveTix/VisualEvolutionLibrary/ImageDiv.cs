/*
 * A div-wrapped image control: CreateChildControls gives the div the class wdgt-description and
 * left-to-right direction, then adds the image with the class hover-image.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace JalveTix.VisualEvolutionLibrary
{
	[ToolboxItem(false)]
	public class ImageDiv : CompositeControl
	{
		public string RegionalCode = "es-ES";
		Image image = new Image();

		public Image Image
		{
			get
			{
				return image;
			}
			set
			{
				image = value;
			}
		}

		public ImageDiv() { }

		protected override HtmlTextWriterTag TagKey
		{
			get
			{
				// Renders the control's outer tag as a div instead of the default span.
				return HtmlTextWriterTag.Div;
			}
		}

		protected override void CreateChildControls()
		{
			this.CssClass = "wdgt-description";

			Image.CssClass = "hover-image";
			this.Controls.Add(Image);
			this.Attributes.Add("dir", "ltr");
			base.CreateChildControls();
		}
	}
}
