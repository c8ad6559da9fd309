// Stand-in for namespaces of the maker's libraries that the code imports without using anything from
// them: a namespace of another assembly exists only through a type in it, so each holds an empty one.
namespace JalveTix.EvolutionLibrary.Common { internal static class ImportedNamespace { } }
namespace JalveTix.EvolutionLibrary.ControlsGenerics { internal static class ImportedNamespace { } }
namespace JalveTix.EvolutionLibrary.Forms { internal static class ImportedNamespace { } }
namespace JalveTix.EvolutionLibrary.Helpers { internal static class ImportedNamespace { } }
namespace JalveTix.EvolutionLibrary.Platform { internal static class ImportedNamespace { } }
namespace JalveTix.EvolutionLibrary.Structure { internal static class ImportedNamespace { } }
namespace JalveTix.Types.Activities.Message { internal static class ImportedNamespace { } }
namespace JalveTix.Types.Activities.Dialog.Command { internal static class ImportedNamespace { } }
namespace Evolution.Types { internal static class ImportedNamespace { } }
namespace ZALTEVAN.Comun.ZALTEVAN.ExtendedClases.Twitterizer { internal static class ImportedNamespace { } }
