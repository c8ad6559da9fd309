// Stand-in for the maker's database access classes ZALTEVAN.Comun.DataBase (document and contact
// tables): they write to and read from the file store (Stubs.Platform.FileStore) of their connection string.
using System;
using System.Collections.Generic;
using System.IO;
using Stubs.Platform;
using ZALTEVAN.Comun.Enumerator;

namespace ZALTEVAN.Comun.DataBase.EvolutionDbDoc
{
    /// <summary>
    /// A row of the document table.
    /// </summary>
    public class Document
    {
        private readonly string store;

        public Document(string connectionString)
        {
            store = FileStore.Of(connectionString);
            Properties = new PropertyBag();
        }

        public long IdDocument { get; private set; }
        public string MimeType { get; set; }
        public string Subject { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public byte[] Content { get; set; }
        public long ContentLen { get; set; }
        public IDictionary<string, string> Properties { get; set; }

        /// <summary>
        /// Inserts the document under a new id.
        /// </summary>
        public void Save()
        {
            IdDocument = FileStore.NextId(DocumentFiles.FolderIn(store));
            Update();
        }

        /// <summary>
        /// Writes the document under its id; the stored content stays when Content is null.
        /// </summary>
        public void Update()
        {
            new DocumentFiles
            {
                MimeType = MimeType,
                Subject = Subject,
                CreatedOn = CreatedOn,
                ModifiedOn = ModifiedOn,
                Properties = new Dictionary<string, string>(Properties ?? new Dictionary<string, string>()),
                Content = Content
            }.Write(store, IdDocument);
        }

        /// <summary>
        /// Reads the document with this id; its content too when withContent is true.
        /// </summary>
        public void Load(long idDocument, bool withContent)
        {
            DocumentFiles document = DocumentFiles.Read(store, idDocument, withContent);
            if (document == null) throw new InvalidOperationException("There is no document " + idDocument + ".");
            IdDocument = idDocument;
            MimeType = document.MimeType;
            Subject = document.Subject;
            CreatedOn = document.CreatedOn;
            ModifiedOn = document.ModifiedOn;
            Content = document.Content;
            ContentLen = document.ContentLen;
            Properties = new PropertyBag(document.Properties);
        }

        /// <summary>
        /// The loaded properties: a missing key reads as null.
        /// </summary>
        private sealed class PropertyBag : Dictionary<string, string>, IDictionary<string, string>
        {
            public PropertyBag() : base(StringComparer.OrdinalIgnoreCase) { }

            public PropertyBag(IDictionary<string, string> values) : base(values, StringComparer.OrdinalIgnoreCase) { }

            string IDictionary<string, string>.this[string key]
            {
                get { string value; return TryGetValue(key, out value) ? value : null; }
                set { this[key] = value; }
            }
        }
    }
}

namespace ZALTEVAN.Comun.DataBase.EvolutionDb
{
    /// <summary>
    /// A row of the contact table: contacts/&lt;id&gt;.txt in the file store.
    /// </summary>
    public class ContactoDoc
    {
        private readonly string store;
        private Dictionary<string, string> values = new Dictionary<string, string>();

        public ContactoDoc(string connectionString)
        {
            store = FileStore.Of(connectionString);
            IdContacto = -1;
        }

        /// <summary>
        /// The contact's id; -1 until AltaContactoDoc has stored it.
        /// </summary>
        public long IdContacto { get; private set; }

        /// <summary>
        /// Fills the contact's fields (idContacto -1 for a new contact).
        /// </summary>
        public void Load(long idContacto, long idDocument, string asunto, long idTransaccion, long idSesionAgente,
            int n1, int n2, int n3, int n4, int n5, DateTime fecha, DateTime d2, DateTime d3,
            ETipoContacto tipo, ESentidoContacto sentido, ECanal canal, bool tratado,
            string origen, string destino, string texto, int n6, string s6)
        {
            IdContacto = idContacto;
            values = new Dictionary<string, string>
            {
                { "IdDocumento", idDocument.ToString() },
                { "Asunto", asunto },
                { "IdTransaccion", idTransaccion.ToString() },
                { "IdSesionAgente", idSesionAgente.ToString() },
                { "Fecha", FileStore.FromDate(fecha) },
                { "Tipo", tipo.ToString() },
                { "Sentido", sentido.ToString() },
                { "Canal", canal.ToString() },
                { "Tratado", tratado.ToString() },
                { "Origen", origen },
                { "Destino", destino },
                { "Texto", texto }
            };
        }

        /// <summary>
        /// Inserts the contact under a new id; IdContacto stays -1 when it can't be written.
        /// </summary>
        public void AltaContactoDoc()
        {
            string folder = Path.Combine(store, "contacts");
            long id = FileStore.NextId(folder);
            try
            {
                FileStore.Write(Path.Combine(folder, id + ".txt"), values);
                IdContacto = id;
            }
            catch (IOException)
            {
                IdContacto = -1;
            }
            catch (UnauthorizedAccessException)
            {
                IdContacto = -1;
            }
        }
    }
}
