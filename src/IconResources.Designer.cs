using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.CompilerServices;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[DebuggerNonUserCode]
sealed class IconResources
{
	static System.Resources.ResourceManager resourceMan;
	static System.Globalization.CultureInfo resourceCulture;
	internal static System.Resources.ResourceManager GetResourceManager()
	{
		if (resourceMan == null)
		{
			resourceMan = new System.Resources.ResourceManager(ResourceDecoder.DecodeString(-507896295),
			 typeof(IconResources).Assembly);
		}
		return resourceMan;
	}

	internal static System.Globalization.CultureInfo GetResourceCulture()
	{
		return resourceCulture;
	}

	internal static void SetResourceCulture(System.Globalization.CultureInfo culture)
	{
		resourceCulture = culture;
	}

	internal static System.Drawing.Icon GetIcon()
	{
		return ((System.Drawing.Icon) (GetResourceManager().GetObject(ResourceDecoder.DecodeString(-507896103),
		 resourceCulture)));
	}

	internal static System.Drawing.Bitmap GetFolderIcon()
	{
		return ((System.Drawing.Bitmap) (GetResourceManager().GetObject(ResourceDecoder.DecodeString(-507896073),
		 resourceCulture)));
	}

	internal static System.Drawing.Bitmap GetProjectIcon()
	{
		return ((System.Drawing.Bitmap) (GetResourceManager().GetObject(ResourceDecoder.DecodeString(-507896092),
		 resourceCulture)));
	}
}
