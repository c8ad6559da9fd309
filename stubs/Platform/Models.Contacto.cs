// Stand-in for the maker's contact and outcome models JalveTix.EvolutionLibrary.Models (Contacto, Final,
// Finales): contacts are contacts/<id>.txt of the file store, the campaign's outcomes are outcomes.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Stubs.Platform;
using ZALTEVAN.Comun.Enumerator;

namespace JalveTix.EvolutionLibrary.Models
{
    /// <summary>
    /// A contact of a transaction, with its document.
    /// </summary>
    public class Contacto
    {
        private readonly string path;
        private bool tratado;

        private Contacto(string path, long idContacto, Dictionary<string, string> values)
        {
            string value;
            this.path = path;
            IdContacto = idContacto;
            long idDocument = FileStore.ToLong(values.TryGetValue("IdDocumento", out value) ? value : null);
            Document = idDocument > 0 ? new Document(idDocument) : null;
            Canal = values.TryGetValue("Canal", out value) && !string.IsNullOrEmpty(value) ? (ECanal)Enum.Parse(typeof(ECanal), value, true) : ECanal.Ninguno;
            Origen = values.TryGetValue("Origen", out value) ? value : null;
            Destino = values.TryGetValue("Destino", out value) ? value : null;
            tratado = values.TryGetValue("Tratado", out value) && bool.Parse(value);
        }

        public long IdContacto { get; private set; }
        public Document Document { get; private set; }
        public ECanal Canal { get; private set; }
        public string CanalString { get { return Canal.ToString(); } }
        public string Origen { get; private set; }
        public string Destino { get; private set; }

        /// <summary>
        /// Whether the contact is treated; setting it saves the contact.
        /// </summary>
        public bool Tratado
        {
            get { return tratado; }
            set
            {
                FileStore.Set(path, "Tratado", value.ToString());
                tratado = value;
            }
        }

        /// <summary>
        /// Reads a contact of the store; null when there is none with that id.
        /// </summary>
        internal static Contacto Load(string store, long idContacto)
        {
            string path = Path.Combine(store, "contacts", idContacto + ".txt");
            Dictionary<string, string> values = idContacto > 0 ? FileStore.Read(path) : null;
            return values == null ? null : new Contacto(path, idContacto, values);
        }
    }

    /// <summary>
    /// An outcome (call disposition) of the campaign.
    /// </summary>
    public class Final
    {
        public Final(int idFinal, string descripcion)
        {
            IdFinal = idFinal;
            Descripcion = descripcion;
        }

        public int IdFinal { get; private set; }
        public string Descripcion { get; private set; }
    }

    /// <summary>
    /// The outcomes of a campaign.
    /// </summary>
    public class Finales : List<Final>
    {
        /// <summary>
        /// The outcomes whose ids are in the list (separated by commas, semicolons or bars); all of
        /// them when the list is null or empty.
        /// </summary>
        public Finales In(string idFinales)
        {
            Finales result = new Finales();
            if (string.IsNullOrWhiteSpace(idFinales))
            {
                result.AddRange(this);
                return result;
            }
            HashSet<string> ids = new HashSet<string>(idFinales.Split(',', ';', '|').Select(id => id.Trim()));
            result.AddRange(this.Where(final => ids.Contains(final.IdFinal.ToString())));
            return result;
        }

        /// <summary>
        /// Reads the campaign's outcomes of the store (outcomes.txt: id=description).
        /// </summary>
        internal static Finales Load(string store)
        {
            Finales finales = new Finales();
            foreach (KeyValuePair<string, string> final in FileStore.Read(Path.Combine(store, "outcomes.txt")) ?? new Dictionary<string, string>())
            {
                finales.Add(new Final(int.Parse(final.Key), final.Value));
            }
            return finales;
        }
    }
}
