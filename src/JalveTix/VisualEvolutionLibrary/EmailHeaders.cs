using System;
using System.Net.Mail;
using System.Linq;
using OpenPop.Mime;
using OpenPop.Mime.Decode;
using ZALTEVAN.Comun.ZALTEVAN.ExtendedClases;
using JalveTix.VisualEvolutionLibrary.I18n;
using JalveTix.EvolutionLibrary;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// EmailHeaders provides an encapsulation of the email headers normally
    /// encountered with emails.
    /// </summary>
    public class EmailHeaders
    {
        #region Properties

        private string to, from, cc, bcc, subject;
        private DateTime? sent;

        /// <summary>
        /// "To:" Address for Email.
        /// </summary>
        public string To { get { return to; } }
        private void SetTo(string value) { to = value; }

        /// <summary>
        /// "From:" Sender for Email.
        /// </summary>
        public string From { get { return from; } }
        private void SetFrom(string value) { from = value; }

        /// <summary>
        /// "CC:" Carbon Copy for Email.
        /// </summary>
        public string CC { get { return cc; } }
        private void SetCC(string value) { cc = value; }

        /// <summary>
        /// "Bcc:" Blind Carbon Copy for Email.
        /// </summary>
        public string BCC { get { return bcc; } }
        private void SetBCC(string value) { bcc = value; }

        /// <summary>
        /// "Subject:" for Email.
        /// </summary>
        public string Subject { get { return subject; } }
        private void SetSubject(string value) { subject = value; }

        /// <summary>
        /// "Date:" of when the Email was sent.
        /// </summary>
        public DateTime? DateSent { get { return sent; } }
        private void SetDateSent(DateTime? value) { sent = value; }

        #endregion

        #region Internal Constructors

        /// <summary>
        /// Will encapsulate the email headers from a given MailMessage.
        /// </summary>
        /// <param name="msg"></param>
        internal EmailHeaders(MailMessage msg)
        {
            if (msg != null)
            {
                // Every address is followed by "; ", so two recipients give "a@x; b@y; " with a
                // trailing separator, and an empty list gives "". A null entry adds only "; ".
                SetTo(msg.To.Aggregate(string.Empty, (s, a) => s + (a != null ? a.ToString() : null) + "; "));
                // A message with no sender gives a null From.
                SetFrom(msg.From != null ? msg.From.ToString() : null);
                SetCC(msg.CC.Aggregate(string.Empty, (s, a) => s + (a != null ? a.ToString() : null) + "; "));
                SetBCC(msg.Bcc.Aggregate(string.Empty, (s, a) => s + (a != null ? a.ToString() : null) + "; "));
                SetSubject(msg.Subject);

                // The raw Date header text (empty when there is none) is trimmed before parsing, and
                // the same text is passed to both parsers below.
                string rawdate = (msg.Headers.Get("Date") ?? string.Empty).Trim();

                // First attempt; a null result sends the code to the RFC 2822 parser below.
                SetDateSent(SerializableMailMessage.GetDate(rawdate));

                // Some MailMessages we get may not have all the headers we
                // would normally expect, so use the Message Headers version
                // if we can...
                if (DateSent == null)
                {
                    try
                    {
                        // The parsed date is converted to local time before it is stored.
                        SetDateSent(Rfc2822DateTime.StringToDate(rawdate).ToLocalTime());
                    }
                    catch(Exception ex)
                    {
                        // A failed parse leaves DateSent null rather than failing construction;
                        // the raw text and the error are traced.
                        SetDateSent(null);
                        Traces.Trace(string.Format(Localizer.GetString("MailLib_set_gmt_fail"), rawdate, ex.Message));
                    }
                }

            }
            else
            {
                // A null message gives an instance whose values are all null. This differs from a
                // message with no recipients, where To, CC and BCC are "".
                SetTo(null);
                SetFrom(null);
                SetCC(null);
                SetBCC(null);
                SetSubject(null);
                SetDateSent(null);
            }
        }

        #endregion
    }
    
}
