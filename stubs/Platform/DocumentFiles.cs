// Stand-in for the platform's document table (ECM documents): one document is kept as three files of
// the file store, read and written by both Models.Document and EvolutionDbDoc.Document.
using System;
using System.Collections.Generic;
using System.IO;

namespace Stubs.Platform
{
    /// <summary>
    /// A document in the file store: documents/&lt;id&gt;.txt (MimeType, Subject, CreatedOn, ModifiedOn),
    /// documents/&lt;id&gt;.properties.txt (named properties) and documents/&lt;id&gt;.content (raw bytes).
    /// </summary>
    internal sealed class DocumentFiles
    {
        public string MimeType;
        public string Subject;
        public DateTime CreatedOn;
        public DateTime ModifiedOn;
        public Dictionary<string, string> Properties;
        public byte[] Content;
        public long ContentLen;

        public static string FolderIn(string store)
        {
            return Path.Combine(store, "documents");
        }

        /// <summary>
        /// Reads a document; null when there is none with that id.
        /// </summary>
        public static DocumentFiles Read(string store, long id, bool withContent)
        {
            string path = Path.Combine(FolderIn(store), id.ToString());
            Dictionary<string, string> head = id > 0 ? FileStore.Read(path + ".txt") : null;
            if (head == null) return null;

            string value;
            DocumentFiles document = new DocumentFiles();
            document.MimeType = head.TryGetValue("MimeType", out value) ? value : null;
            document.Subject = head.TryGetValue("Subject", out value) ? value : null;
            document.CreatedOn = FileStore.ToDate(head.TryGetValue("CreatedOn", out value) ? value : null);
            document.ModifiedOn = FileStore.ToDate(head.TryGetValue("ModifiedOn", out value) ? value : null);
            document.Properties = FileStore.Read(path + ".properties.txt") ?? new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            bool hasContent = File.Exists(path + ".content");
            document.ContentLen = hasContent ? new FileInfo(path + ".content").Length : 0;
            if (withContent)
                document.Content = hasContent ? File.ReadAllBytes(path + ".content") : new byte[0];
            return document;
        }

        /// <summary>
        /// Writes a document; its content file only when Content is not null.
        /// </summary>
        public void Write(string store, long id)
        {
            string path = Path.Combine(FolderIn(store), id.ToString());
            FileStore.Write(path + ".txt", new Dictionary<string, string>
            {
                { "MimeType", MimeType },
                { "Subject", Subject },
                { "CreatedOn", FileStore.FromDate(CreatedOn) },
                { "ModifiedOn", FileStore.FromDate(ModifiedOn) }
            });
            FileStore.Write(path + ".properties.txt", Properties ?? new Dictionary<string, string>());
            if (Content != null) File.WriteAllBytes(path + ".content", Content);
        }
    }
}
