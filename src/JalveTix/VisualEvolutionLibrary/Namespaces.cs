// Namespaces of the project that files import but that hold no type of their own.
namespace JalveTix.VisualEvolutionLibrary.Helpers { }
namespace JalveTix.VisualEvolutionLibrary.Utils { }
namespace JalveTix.VisualEvolutionLibrary.ToolService { }
namespace JalveTix.VisualEvolutionLibrary.Classes { }
namespace JalveTix.VisualEvolutionLibrary.Tools { }
namespace JalveTix.VisualEvolutionLibrary.Design { }
namespace JalveTix.VisualEvolutionLibrary.DatosParaLaTransaccion { }
