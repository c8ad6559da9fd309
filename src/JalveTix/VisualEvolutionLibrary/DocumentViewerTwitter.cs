using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalveTix.EvolutionLibrary.Models;
using ZALTEVAN.Comun.ZALTEVAN.ExtendedClases;
using ZALTEVAN.Comun;
using System.ComponentModel;
using Newtonsoft.Json;
using JalveTix.VisualEvolutionLibrary.I18n;
using JalveTix.VisualEvolutionLibrary.Base;

namespace JalveTix.VisualEvolutionLibrary
{
	/// <summary>
    /// Viñeta para ver un document de tipo tweet
	/// </summary>
	public class DocumentViewerTwitter : DocumentViewerBase
    {
        #region Properties

		/// <summary>
		/// Tweet que muestra la viñeta
		/// </summary>
		[Browsable(false)]
		public Tweet Tweet { get; private set; } = new Tweet();

		#endregion

        #region Eventos

		/// <summary>
		/// Event handler para el botón de Responder
		/// </summary>
		private event EventHandler EventReply;

		internal void AddReplyMessageHandler(EventHandler handler)
		{
			EventReply += handler;
		}

		internal void RemoveReplyMessageHandler(EventHandler handler)
		{
			EventReply -= handler;
		}

		/// <summary>
		/// Prepara el Mensaje a Responder
		/// </summary>
		public void PrepareReplyMessage()
		{
			// Sender and event arguments are both null; handlers get no reference to the tweet or
			// the viewer.
			if(EventReply != null)
				EventReply(null, null);
		}

		/// <summary>
		/// Event handler para el botón de Responder por Mensaje Directo
		/// </summary>
		private event EventHandler EventDM;

		internal void AddDirectMessageHandler(EventHandler handler)
		{
			EventDM += handler;
		}

		internal void RemoveDirectMessageHandler(EventHandler handler)
		{
			EventDM -= handler;
		}

		/// <summary>
		/// Prepara el Respondes por Mensaje Directo
		/// </summary>
		public void PrepareDMMessage()
		{
			// Does nothing when no handler has been added through AddDirectMessageHandler.
			if(EventDM != null)
				EventDM(null, null);
		}

		/// <summary>
		/// Event handler para el botón de Retwitear
		/// </summary>
		private event EventHandler EventRetweet;

		internal void AddRetweetHandler(EventHandler handler)
		{
			EventRetweet += handler;
		}

		internal void RemoveRetweetHandler(EventHandler handler)
		{
			EventRetweet -= handler;
		}

		/// <summary>
		/// Prepara el Respondes por Retwiteo
		/// </summary>
		public void PrepareRTMessage()
		{
			// Does nothing when no handler has been added through AddRetweetHandler; handlers
			// receive null sender and arguments.
			if(EventRetweet != null)
				EventRetweet(null, null);
		}
        
        #endregion
	}
}
