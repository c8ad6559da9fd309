using System;
using System.Collections;
using System.Linq;
using System.ComponentModel;
using System.Web.UI;
using System.Web;

namespace JalveTix.VisualEvolutionLibrary
{
	/// <summary>
	/// Servidor de correo SMTP
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class SmtpServer : IStateManager
	{
		#region Declarations
		/// <summary>
		/// The StateBag is what the getters read. The underscore fields are copies that
		/// SaveViewState writes back into the bag when it rebuilds it.
		/// </summary>
		private readonly StateBag _bag;
		public const int DefaultSmtpPort = 25;
		private string _host;
		private int _port = DefaultSmtpPort;
		private string _user;
		private string _password;
		private bool _ssl;
		#endregion


		#region Constructors

		public SmtpServer()
		{
			_bag = new StateBag();
		}
		#endregion

		#region Properties

		/// <summary>
		/// Servidor de Correo SMTP
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
        [LocalizedDescription("ctlServidorCorreoSMTP")]
        [Browsable(true)]
		public string Host
		{
			get
			{
				return Convert.ToString(_bag["Host"]);
			}
			set
			{
				_host = value;
				_bag["Host"] = value;
			}
		}

		/// <summary>
		/// Puerto de confección del servidor de Correo SMTP
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue("25")]
        [LocalizedDescription("ctlPuertoCorreoSMTP")]
        [Browsable(true)]
        public int Port
		{
			get
			{
				// An unset port falls back to DefaultSmtpPort, 25.
				object portObj = _bag["Port"];
				if (portObj == null)
					portObj = DefaultSmtpPort;
				return (int)portObj;
			}
			set
			{
				_port = value;
				_bag["Port"] = value;
			}
		}

		/// <summary>
		/// Usuario de confección al servidor de Correo SMTP
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
        [LocalizedDescription("ctlMailUser")]
        [Browsable(true)]
		public string User
		{
			get
			{
				return Convert.ToString(_bag["User"]);
			}
			set
			{
				_user = value;
				_bag["User"] = value;
			}
		}

		/// <summary>
		/// Contraseña para la confección al servidor de Correo SMTP
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
        [LocalizedDescription("ctlMailUserPassword")]
        [Browsable(true)]
		public string Password
		{
			get
			{
				return Convert.ToString(_bag["Password"]);
			}
			set
			{
				_password = value;
				_bag["Password"] = value;
			}
		}

		/// <summary>
		/// Especifica si se debe usar conexiones cifradas SSL para comunicarse con el servidor de Correo SMTP
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
        [LocalizedDescription("ctlSSL")]
        [Browsable(true)]
        public bool EnableSsl
		{
			get
			{
				// An unset SSL entry reads as false.
				object sslObj = _bag["SSL"];
				if (sslObj == null)
					sslObj = false;
				return (bool)sslObj;
			}
			set
			{
				_ssl = value;
				_bag["SSL"] = value;
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Returns empty so the expandable row in the property grid shows no summary text.
		/// </summary>
		public override string ToString()
		{
			return string.Empty;
		}

		#region IStateManager

		void IStateManager.LoadViewState(object state)
		{
			if (state != null)
				((IStateManager)_bag).LoadViewState(state);

			// A missing port or SSL entry reads as its default, as the getters give it; a mistyped
			// entry throws and is swallowed, so the fields after it keep their old values.
			try
			{
				_host = (string)_bag["Host"];
				_port = Port;
				_user = (string)_bag["User"];
				_password = (string)_bag["Password"];
				_ssl = EnableSsl;
			}
			catch (Exception) { }
		}

		object IStateManager.SaveViewState()
		{
			// If any key is missing or dirty, the bag is rebuilt from the fields so all five
			// entries are written together. Otherwise the bag is saved as is.
			if (!((IDictionary)_bag).Contains("Host") || _bag.IsItemDirty("Host") ||
				!((IDictionary)_bag).Contains("Port") || _bag.IsItemDirty("Port") ||
				!((IDictionary)_bag).Contains("User") || _bag.IsItemDirty("User") ||
				!((IDictionary)_bag).Contains("Password") || _bag.IsItemDirty("Password") ||
				!((IDictionary)_bag).Contains("SSL") || _bag.IsItemDirty("SSL"))
			{
				// While tracking, each re-added entry is marked dirty, which is what makes the
				// bag's SaveViewState include it.
				_bag.Clear();
				_bag.Add("Host", _host);
				_bag.Add("Port", _port);
				_bag.Add("User", _user);
				_bag.Add("Password", _password);
				_bag.Add("SSL", _ssl);
			}
			return ((IStateManager)_bag).SaveViewState();
		}

		void IStateManager.TrackViewState()
		{
			((IStateManager)_bag).TrackViewState();
		}

		bool IStateManager.IsTrackingViewState
		{
			get { return ((IStateManager)_bag).IsTrackingViewState; }
		}
		#endregion
		#endregion
	}
}
