/*
 * Provides the Visual Studio design-time support for the Documento_Summary control.
 * Documento_SummaryDesigner builds a smart-tag panel once, from the base designer's lists plus one
 * Documento_SummaryActions. That action list reads the control's display flags and button texts
 * directly from the component, and writes them back through the component's property descriptors.
 * Before design-time HTML is produced, the designer registers the download HTTP handler with the
 * web application service.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using JalveTix.EvolutionLibrary;
using JalveTix.VisualEvolutionLibrary.HttpHandler;

using JalveTix.VisualEvolutionLibrary.Properties;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Opciones del asistente para la ordenación de la lista de propiedades del objeto en el diseñador de controles.
    /// </summary>
    public class Documento_SummaryActions : DesignerActionList
    {
        #region Miembros privados

        /// <summary>
        /// Component under design, cast once in the constructor; getters read it directly, while
        /// setters go through GetProperty so the change passes through the designer's property
        /// descriptor.
        /// </summary>
        private Documento_Summary _thisButton = null;
        Documento_SummaryDesigner _DesignerControl = null;
        #endregion

        #region Constructor

        /// <summary>
        ///	Inicializa una nueva instancia del objeto <see cref="Documento_SummaryActions"></see> class.
        /// </summary>
        public Documento_SummaryActions(Documento_SummaryDesigner controlDesigner)
            : base(controlDesigner.Component)
        {
            // The cast throws InvalidCastException if the designer's component is not a
            // Documento_Summary, so this list only works under a designer whose component is that
            // control.
            this._thisButton = (Documento_Summary)controlDesigner.Component;
            this._DesignerControl = controlDesigner;

        }
        #endregion

        #region Miembros públicos


        /// <summary>
        ///	Devuelve la colección <see cref="DesignerActionItemCollection"></see> que contiene los elementos que se utilizarán en el panel de acciones para la ventana de diseño.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // All items share the "Etiquetas" category, so the header and the property items
            // appear together in one group of the smart-tag panel.
            DesignerActionItemCollection c = new DesignerActionItemCollection();

            c.Add(new DesignerActionHeaderItem("Texto de los distintos elementos de la página", "Etiquetas"));
            c.Add(new DesignerActionPropertyItem("MostrarCabeceras", "MostrarCabeceras", "Etiquetas", "Indica si el panel de visualización mostrará los datos de las cabeceras"));
            c.Add(new DesignerActionPropertyItem("MostrarPropiedades", "MostrarPropiedades", "Etiquetas", "Indica si el panel de visualización mostrará mostrará los datos generales de la transacción"));
            c.Add(new DesignerActionPropertyItem("MostrarBotones", "MostrarBotones", "Etiquetas", "Indica si el panel de visualización mostrará los botones"));
            // The three button-text items are added only if MostrarBotones reads true when the
            // list is built; with it false the panel shows just the header and three flags.
            if (MostrarBotones)
            {
                c.Add(new DesignerActionPropertyItem("TextoBotonAbrir", "TextoBotonAbrir", "Etiquetas", "Define el texto que mostrará el botón Abrir de la página en el nave derecha de los accesos rápidos"));
                c.Add(new DesignerActionPropertyItem("TextoBotonTratado", "TextoBotonTratado", "Etiquetas", "Define el texto que mostrará el botón Tratado de la página en el nave derecha de los accesos rápidos"));
                c.Add(new DesignerActionPropertyItem("TextoBotonNoTratado", "TextoBotonNoTratado", "Etiquetas", "Define el texto que mostrará el botón No tratado de la página en el nave derecha de los accesos rápidos"));
            }
            
            return c;
        }

        #endregion

        #region Propiedades

        public string TextoBotonAbrir
        {
            get
            {
                return this._thisButton.TextoBotonAbrir;
            }
            set
            {
                // Setting through the PropertyDescriptor instead of the control's property
                // directly lets the design host see the change. value.ToString() throws
                // NullReferenceException if null is assigned.
                GetProperty("TextoBotonAbrir").SetValue(this._thisButton, value.ToString());
            }
        }

        public string TextoBotonTratado
        {
            get
            {
                return this._thisButton.TextoBotonTratado;
            }
            set
            {
                GetProperty("TextoBotonTratado").SetValue(this._thisButton, value.ToString());
            }
        }

        public string TextoBotonNoTratado
        {
            get
            {
                return this._thisButton.TextoBotonNoTratado;
            }
            set
            {
                GetProperty("TextoBotonNoTratado").SetValue(this._thisButton, value.ToString());
            }
        }

        /// <summary>
        /// Unlike the text properties, the boolean setters pass the value as is, with no ToString
        /// call.
        /// </summary>
        public Boolean MostrarCabeceras
        {
            get
            {
               
                return this._thisButton.MostrarCabeceras;
            }
            set
            {
                GetProperty("MostrarCabeceras").SetValue(this._thisButton, value);
            }
        }

        public Boolean MostrarPropiedades
        {
            get
            {
                return this._thisButton.MostrarPropiedades;
            }
            set
            {
                GetProperty("MostrarPropiedades").SetValue(this._thisButton, value);
            }
        }

        public Boolean MostrarBotones
        {
            get
            {
                return this._thisButton.MostrarBotones;
            }
            set
            {
                GetProperty("MostrarBotones").SetValue(this._thisButton, value);
            }
        }



        #endregion

        #region Métodos Privados
        /// <summary>
        ///	Busca y devuelve la propiedad <see cref="PropertyDescriptor" /> coincidente en la colección de propiedades.
        /// </summary>
        private PropertyDescriptor GetProperty(String propertyName)
        {
            // Looks up the property by exact name on the live component; the names passed by the
            // setters must match public properties of Documento_Summary.
            PropertyDescriptor property = TypeDescriptor.GetProperties(this._thisButton)[propertyName];

            if (property != null)
            {
                return property;
            }

            // A missing name raises ArgumentException with the property name as the parameter
            // name, so a renamed control property fails at the moment the panel sets it, not when
            // the panel is built.
            throw new ArgumentException(Settings.Default.WC_MSG_PROP_NOT_FOUND, propertyName);
        }


        #endregion

        public void EditItems()
        {
            object value1 = TypeDescriptor.GetProperties(this._DesignerControl)["ClientAttributes"].GetValue(this._DesignerControl.Component);
        }
    }

    /// <summary>
    /// Designer for Documento_Summary that allows resizing on the design surface and contributes
    /// the custom smart-tag actions.
    /// </summary>
    [SupportsPreviewControl(true)]
    public class Documento_SummaryDesigner : CompositeControlDesigner
    {
        private DesignerActionListCollection actionLists;
        #region Constructores

        #endregion
        #region Overrides

        public override Boolean AllowResize
        {
            get
            {
                return true;
            }
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The collection is built on first access and cached, so a single
                // Documento_SummaryActions instance serves every later request.
                if (this.actionLists == null)
                {
                    this.actionLists = new DesignerActionListCollection();
                    // Base lists go in first, so the inherited composite-control actions come
                    // before the custom ones.
                    this.actionLists.AddRange(base.ActionLists);
                    this.actionLists.Add(new Documento_SummaryActions(this));
                }
                return this.actionLists;
            }
        }

  


        #endregion

        public override string GetDesignTimeHtml(DesignerRegionCollection regions)
        {

            // The web application service from the design host is passed to DownloadHandler so the
            // handler is registered before the control renders its preview.
            IWebApplication webApplication = (IWebApplication)GetService(typeof(IWebApplication));

            DownloadHandler.RegisterHttpHandler(webApplication);

            return base.GetDesignTimeHtml();
        }
    }
}
