/*
 * A read-only tweet view whose properties each read a named property of ContactoInicial.Document,
 * reached through the static import of Transaccion. No instance keeps any data, so every Tweet
 * object returns whatever that shared document holds at read time. Each property is hidden from
 * the property browser.
 */
using static JalveTix.EvolutionLibrary.Gestion.Transaccion;
using System.ComponentModel;

namespace JalveTix.VisualEvolutionLibrary
{
    public class Tweet
    {
        [Browsable(false)]
        public string Text
        {  
            get { return ContactoInicial.Document.GetProperty("Texto"); }
        }

        [Browsable(false)]
        public string SenderName
        {
            get { return ContactoInicial.Document.GetProperty("Sender_Name"); }
        }

        [Browsable(false)]
        public string SenderScreenName
        {
            get { return ContactoInicial.Document.GetProperty("ScreenName"); }
        }

        [Browsable(false)]
        public string SenderId
        {
            get { return ContactoInicial.Document.GetProperty("SenderId"); }
        }

        [Browsable(false)]
        public string TwitterStatusId
        {
            // The status id is stored under the key "ContactoAjeno", not a key named after the
            // property.
            get { return ContactoInicial.Document.GetProperty("ContactoAjeno"); }
        }

        [Browsable(false)]
        public string CreatedDate
        {
            get { return ContactoInicial.Document.GetProperty("Created_date"); }
        }

        [Browsable(false)]
        public string SenderProfileImageLocation
        {
            // The profile image location is read from the "Propietario" key.
            get { return ContactoInicial.Document.GetProperty("Propietario"); }
        }
    }
}
