// Stand-in for the maker's time-zone types JalveTix.Types (EntityId) and JalveTix.Types.TZ, and for the
// catalogue access JalveTix.EvolutionLibrary.TZ_Factory: each catalogue is timezones/<name>.txt of the
// file store, one "id=label" line per time-zone shift.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalveTix.Types.TZ;
using Stubs.Platform;

namespace JalveTix.Types
{
    /// <summary>
    /// The id of a platform entity.
    /// </summary>
    public struct EntityId
    {
        private readonly long value;

        public EntityId(long value)
        {
            this.value = value;
        }

        public long Value()
        {
            return value;
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}

namespace JalveTix.Types.TZ
{
    /// <summary>
    /// A time-zone shift.
    /// </summary>
    public class TZShift
    {
        public TZShift(long id, string auxLabelZoneName)
        {
            Id = new EntityId(id);
            AuxLabelZoneName = auxLabelZoneName;
        }

        public EntityId Id { get; private set; }
        public string AuxLabelZoneName { get; private set; }
    }

    /// <summary>
    /// A time-zone shift taken from a named catalogue.
    /// </summary>
    public class TZCustomShift : TZShift
    {
        public TZCustomShift(long id, string auxLabelZoneName) : base(id, auxLabelZoneName) { }
    }
}

namespace JalveTix.EvolutionLibrary
{
    /// <summary>
    /// The time-zone catalogues.
    /// </summary>
    public static class TZ_Factory
    {
        /// <summary>
        /// Every shift of every catalogue, each id once.
        /// </summary>
        public static List<TZShift> GetTzShiftList()
        {
            return All().Select(s => new TZShift(s.Key, s.Value)).ToList();
        }

        /// <summary>
        /// The shifts of a catalogue, and the customer's current shift when it is not among them.
        /// </summary>
        public static List<TZShift> GetCustomTZShiftList(string catalogName, long currentIdShift)
        {
            List<TZShift> shifts = Catalogue(catalogName).Select(s => (TZShift)new TZCustomShift(s.Key, s.Value)).ToList();
            TZShift current = shifts.Any(s => s.Id.Value() == currentIdShift) ? null : GetTZ(currentIdShift);
            if (current != null) shifts.Add(current);
            return shifts;
        }

        /// <summary>
        /// The shift with this id; null when no catalogue has it.
        /// </summary>
        public static TZShift GetTZ(long idShift)
        {
            return All().Where(s => s.Key == idShift).Select(s => new TZShift(s.Key, s.Value)).FirstOrDefault();
        }

        /// <summary>
        /// The shift with this id in a catalogue (in any, when the name is empty); null when none.
        /// </summary>
        public static TZCustomShift GetCustomTZ(string catalogName, long idShift)
        {
            return (string.IsNullOrEmpty(catalogName) ? All() : Catalogue(catalogName))
                .Where(s => s.Key == idShift).Select(s => new TZCustomShift(s.Key, s.Value)).FirstOrDefault();
        }

        private static string Folder
        {
            get { return Path.Combine(FileStore.Named("EvolutionDb_"), "timezones"); }
        }

        private static IEnumerable<KeyValuePair<long, string>> Catalogue(string catalogName)
        {
            Dictionary<string, string> lines = FileStore.Read(Path.Combine(Folder, catalogName + ".txt")) ?? new Dictionary<string, string>();
            return lines.Select(l => new KeyValuePair<long, string>(FileStore.ToLong(l.Key), l.Value));
        }

        private static IEnumerable<KeyValuePair<long, string>> All()
        {
            IEnumerable<string> names = Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.txt").OrderBy(f => f, StringComparer.Ordinal) : Enumerable.Empty<string>();
            return names.SelectMany(f => Catalogue(Path.GetFileNameWithoutExtension(f))).GroupBy(s => s.Key).Select(g => g.First());
        }
    }
}
