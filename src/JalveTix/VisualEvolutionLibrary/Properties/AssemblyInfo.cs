using System.Web.UI;

// Blank placeholders for the missing art (see VisualEvolutionLibrary.csproj).
[assembly: WebResource("JalveTix.VisualEvolutionLibrary.Resources.Images.Fv.png", "image/png")]
[assembly: WebResource("JalveTix.VisualEvolutionLibrary.Resources.Images.ico-logo-belvolin.gif", "image/gif")]
[assembly: WebResource("Resources.Images.clear.png", "image/png")]
[assembly: WebResource("JalveTix.Resources.Chat.png", "image/png")]
