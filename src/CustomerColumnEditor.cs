/*
 * Draws a small image beside a value in a property grid. One embedded image is used when the value
 * equals a localized label. Otherwise the image depends on the type of the Cliente property that
 * the value names. Any failure falls back to the base painting.
 */
using System.IO;
using System.Drawing;
using System.Drawing.Design;
using System;
using System.ComponentModel;

sealed class CustomerColumnEditor : UITypeEditor
{
	public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
		// There is no drop-down or dialog; the editor only paints.
		return UITypeEditorEditStyle.None;
	}

	public override bool GetPaintValueSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	public override void PaintValue(PaintValueEventArgs e)
	{
		Stream stream = null;
		try
		{
			if (e.Value.ToString() == JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507868229)))
			{
				stream = GetType().Assembly.GetManifestResourceStream(ResourceDecoder.DecodeString(-507843154));
			}
			else
			{
				// GetProperty returns null for an unknown name, so the dereference throws and the
				// catch below handles it.
				Type propertyType = typeof(JalveTix.EvolutionLibrary.Models.Cliente).GetProperty(Convert.ToString(e.Value)).PropertyType;
				// int and long, nullable or not, share one image.
				if (propertyType == typeof(int) || propertyType == typeof(Nullable<int>) || propertyType == typeof(long) || propertyType == typeof(Nullable<long>))
				{
					stream = GetType().Assembly.GetManifestResourceStream(ResourceDecoder.DecodeString(-507843578));
				}
				else
				{
					if (propertyType == typeof(string))
					{
						stream = GetType().Assembly.GetManifestResourceStream(ResourceDecoder.DecodeString(-507843381));
					}
					else if (propertyType == typeof(DateTime) || propertyType == typeof(Nullable<DateTime>))
					{
						stream = GetType().Assembly.GetManifestResourceStream(ResourceDecoder.DecodeString(-507843394));
					}
					else
					{
						stream = GetType().Assembly.GetManifestResourceStream(ResourceDecoder.DecodeString(-507843744));
					}

				}
			}
			Bitmap bitmap = new Bitmap(stream);
			e.Graphics.DrawImage(bitmap, e.Bounds);
		}
		catch
		{
			base.PaintValue(e);
		}
	}
}
