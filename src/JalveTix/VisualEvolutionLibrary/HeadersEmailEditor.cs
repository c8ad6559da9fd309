/*
 * Groups the four e-mail header inputs (To, CC, Bcc and Subject) into one object that a designer
 * can edit as a whole. The constructor builds each HeaderInput from a fixed header key and a
 * caption looked up through Localizer, so captions follow the current UI language. The four
 * properties are public and settable, and the two style methods push a style onto every input's
 * label or box.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI;
using ZALTEVAN.Comun;
using ZALTEVAN.Comun.ZALTEVAN.ExtendedClases.Twitterizer;
using Evolution.Types;
using JalveTix.EvolutionLibrary;
using JalveTix.VisualEvolutionLibrary.Base;

namespace JalveTix.VisualEvolutionLibrary
{
	/// <summary>
	/// ExpandableObjectConverter lets a property grid expand this object to show the four header
	/// inputs beneath it.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class HeadersEmailEditor : HeadersBase
	{
		HeaderInput to;
		HeaderInput cc;
		HeaderInput bcc;
		HeaderInput subject;

		public HeadersEmailEditor()
		{
			// The first argument is a fixed header key; the second is the caption for the current
			// UI culture, as returned by Localizer.GetString.
			to = new HeaderInput("To", I18n.Localizer.GetString("ctlTo"));
			cc = new HeaderInput("CC", I18n.Localizer.GetString("ctlCc"));
			bcc = new HeaderInput("Bcc", I18n.Localizer.GetString("ctlBcc"));
			subject = new HeaderInput("Subject", I18n.Localizer.GetString("ctlSubject"));
		}

		/// <summary>
		/// Content visibility makes the designer serialize the inner values of the HeaderInput
		/// rather than replace the object itself.
		/// </summary>
		[Browsable(true)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("ctlDestinationEmailAccounts")]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
		public HeaderInput To
		{
			get
			{
				return to;
			}
			set
			{
				to = value;
			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("ctCopylDestinationEmailAccounts")]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
		public HeaderInput CC
		{
			get
			{
				return cc;
			}
			set
			{
				cc = value;
			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("ctBlindCopylDestinationEmailAccounts")]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
		public HeaderInput Bcc
		{
			get
			{
				return bcc;
			}
			set
			{
				bcc = value;
			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("ctlSubjectToolTip")]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
		public HeaderInput Subject
		{
			get
			{
				return subject;
			}
			set
			{
				subject = value;
			}
		}

		///<summary>
		///LabelStyleMergeWith
		///</summary>     
		public void LabelStyleMergeWith(Style style)
		{
			// Merges the style into the title label of all four inputs, then calls the base
			// version.
			this.To.TitleLabel.MergeStyle(style);
			this.CC.TitleLabel.MergeStyle(style);
			this.Bcc.TitleLabel.MergeStyle(style);
			this.Subject.TitleLabel.MergeStyle(style);
			base.LabelStyleMergeWith(style);
		}

		///<summary>
		///InputStyleMergeWith
		///</summary>     
		public void InputStyleMergeWith(Style style)
		{
			// Merges the style into the input box of all four inputs, then calls the base version.
			this.To.InputBox.MergeStyle(style);
			this.CC.InputBox.MergeStyle(style);
			this.Bcc.InputBox.MergeStyle(style);
			this.Subject.InputBox.MergeStyle(style);
			base.InputStyleMergeWith(style);
		}

		///<summary>
		///ToString
		///</summary>
		public override string ToString()
		{
			// Returns an empty string, so any display that relies on ToString shows no text for
			// this object.
			return String.Empty;
		}
	}
}
