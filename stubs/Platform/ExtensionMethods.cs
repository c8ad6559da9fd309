// Stand-in for the maker's extension methods JalveTix.EvolutionLibrary.ExtensionMethods: the English
// name of a customer attribute, and adding a server file to a mail's attachments.
using System.Net.Mail;
using System.Reflection;
using JalveTix.EvolutionLibrary.Models;
using Stubs.Platform;

namespace JalveTix.EvolutionLibrary.ExtensionMethods
{
    public static class Extensions
    {
        /// <summary>
        /// The EnglishTranslation of the attribute's member; an English member without one is its
        /// own English name.
        /// </summary>
        public static string EnglishTranslation(this AtributosCliente value)
        {
            FieldInfo field = typeof(AtributosCliente).GetField(value.ToString());
            EnglishTranslationAttribute translation = field == null ? null : field.GetCustomAttribute<EnglishTranslationAttribute>();
            return translation == null ? value.ToString() : translation.EnglishTranslation;
        }

        /// <summary>
        /// Adds the server file at a site path ("~/…") as an attachment, with a media type when one is given.
        /// </summary>
        public static void Add(this AttachmentCollection list, string path, string mediaType)
        {
            string file = FileStore.MapPath(path);
            list.Add(mediaType == null ? new Attachment(file) : new Attachment(file, mediaType));
        }
    }
}
