// Stand-in for the maker's document model JalveTix.EvolutionLibrary.Models.Document (an ECM document of
// the platform): it reads the document files of the file store, the same files that
// ZALTEVAN.Comun.DataBase.EvolutionDbDoc.Document writes.
using System;
using System.Collections.Generic;
using Stubs.Platform;

namespace JalveTix.EvolutionLibrary.Models
{
    /// <summary>
    /// A document read by id. It loads on the first read of its data; a document that does not
    /// exist loads with IdDocument -1 and no content.
    /// </summary>
    public class Document
    {
        private bool loaded;
        private readonly long requestedId;
        private string mimeType;
        private string subject;
        private DateTime createdOn;
        private byte[] content;
        private long contentLen;
        private Dictionary<string, string> properties;

        /// <param name="idDocument">The document's id.</param>
        /// <param name="formName">The calling form (only informative).</param>
        public Document(long idDocument, string formName = null)
        {
            requestedId = idDocument;
            IdDocument = idDocument;
        }

        public long IdDocument { get; private set; }
        public string MimeType { get { EnsureLoaded(); return mimeType; } }
        public string Subject { get { EnsureLoaded(); return subject; } }
        public DateTime CreatedOn { get { EnsureLoaded(); return createdOn; } }
        public byte[] Content { get { EnsureLoaded(); return content; } }
        public long ContentLen { get { EnsureLoaded(); return contentLen; } }
        public Dictionary<string, string> Properties { get { EnsureLoaded(); return properties; } }

        /// <summary>
        /// Loads the document unless it is loaded already.
        /// </summary>
        public void Load(bool bProcessItemCollections)
        {
            EnsureLoaded();
        }

        /// <summary>
        /// Reads the document again.
        /// </summary>
        public void ForceLoad()
        {
            DocumentFiles document = DocumentFiles.Read(FileStore.Named("EvolutionDbDoc_"), requestedId, true);
            IdDocument = document == null ? -1 : requestedId;
            mimeType = document?.MimeType;
            subject = document?.Subject;
            createdOn = document == null ? DateTime.MinValue : document.CreatedOn;
            content = document == null ? new byte[0] : document.Content;
            contentLen = document == null ? 0 : document.ContentLen;
            properties = document == null ? new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) : document.Properties;
            loaded = true;
        }

        /// <summary>
        /// The property with this name, or an empty string when there is none.
        /// </summary>
        public string GetProperty(string name)
        {
            string value;
            return Properties.TryGetValue(name, out value) && value != null ? value : string.Empty;
        }

        private void EnsureLoaded()
        {
            if (!loaded) ForceLoad();
        }
    }
}
