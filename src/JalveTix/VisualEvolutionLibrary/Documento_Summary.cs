/*
 * A composite web control that shows one document's header fields and properties as label/value
 * rows in an EmailHeaderPanel, followed by an open button and a treated/untreated button. Its
 * settings live in ViewState and fall back to defaults when unset. CreateChildControls builds the
 * child tree: the error label, the panel, a line break and, if enabled, the buttons. OnPreRender
 * then refills the panel's rows from either the transaction's initial contact document (IdDocument
 * -1) or a document loaded by its id. If loading or reading fails, the error label shows the
 * message and placeholder rows fill the panel.
 */
#pragma warning disable
namespace JalveTix.VisualEvolutionLibrary
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Drawing.Design;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using JalveTix.EvolutionLibrary.Models;

  [ToolboxBitmap(typeof(ListView))]
  [DisplayName("Documento (Summary)")]
  [Designer(typeof(Documento_SummaryDesigner))]
  [ToolboxData(@"<{0}:Documento_Summary runat=server LabelStyle-Font-Bold=""True"" width=""100%""></{0}:Documento_Summary>")]
  public class Documento_Summary : CompositeControl
  {
    [Browsable(true)]
    [Category("Evolution")]
    [DefaultValue("Abrir documento")]
    [DisplayName("Texto del botón para abrir el documento.")]
    [Localizable(true)]
    public string TextoBotonAbrir
    {
        // A missing key yields the default text, while any stored string, including an empty one,
        // is returned unchanged.
        get { return ViewState["TextoBotonAbrir"] == null ? "Abrir documento" : (string)ViewState["TextoBotonAbrir"]; }
        set { ViewState["TextoBotonAbrir"] = value; }
    }

    [Browsable(true)]
    [Category("Evolution")]
    [DefaultValue("Marcar como tratado")]
    [DisplayName("Texto del botón para marcar el documento como tratado.")]
    [Localizable(true)]
    public string TextoBotonTratado
    {
      get { return ViewState["TextoBotonTratado"] == null ? "Marcar como tratado" : (string)ViewState["TextoBotonTratado"]; }
      set { ViewState["TextoBotonTratado"] = value; }
    }

    [Browsable(true)]
    [Category("Evolution")]
    [DefaultValue("Marcar como no tratado")]
    [DisplayName("Texto del botón para marcar el documento como no tratado.")]
    [Localizable(true)]
    public string TextoBotonNoTratado
    {
        get { return ViewState["TextoBotonNoTratado"] == null ? "Marcar como no tratado" : (string)ViewState["TextoBotonNoTratado"]; }
        set { ViewState["TextoBotonNoTratado"] = value; }
    }

    [Browsable(true)]
    [Category("Evolution")]
    [DefaultValue(true)]
    [DisplayName("Mostrar cabeceras.")]
    public bool MostrarCabeceras
    {
        // The three display flags default to true, so headers, properties and buttons all show
        // unless turned off.
        get { return ViewState["MostrarCabeceras"] == null ? true : (bool)ViewState["MostrarCabeceras"]; }
        set { ViewState["MostrarCabeceras"] = value; }
    }

    [Browsable(true)]
    [Category("Evolution")]
    [DefaultValue(true)]
    [DisplayName("Mostrar propiedades.")]
    public bool MostrarPropiedades
    {
      get { return ViewState["MostrarPropiedades"] == null ? true : (bool)ViewState["MostrarPropiedades"]; }
      set { ViewState["MostrarPropiedades"] = value; }
    }

    [Browsable(true)]
    [Category("Evolution")]
    [DefaultValue(true)]
    [DisplayName("Mostrar botones.")]
    public bool MostrarBotones
    {
      get { return ViewState["MostrarBotones"] == null ? true : (bool)ViewState["MostrarBotones"]; }
      set { ViewState["MostrarBotones"] = value; }
    }

    [Browsable(true)]
    [Category("Evolution")]
    [DefaultValue(-1L)]
    [DisplayName("IdDocument.")]
    public long IdDocument
    {
      // -1 means no explicit document, and OnPreRender then uses the initial contact's document.
      // The setter also updates btnAbrir at once, so the button gets the new id even after the
      // child controls exist.
      get { return ViewState["IdDocument"] == null ? -1 : (long)ViewState["IdDocument"]; }
      set { ViewState["IdDocument"] = value; this.btnAbrir.IdDocument = value; }
    }

    /// <summary>
    /// These children are created with the control and reused by each CreateChildControls call. The
    /// fixed IDs give the buttons the same ID on every request.
    /// </summary>
    private EmailHeaderPanel tabla = new EmailHeaderPanel();
    private Documento_OpenButton btnAbrir = new Documento_OpenButton() { ID = "ctlSummaryDocumento_OpenButton" };
    private Documento_TreatedButton btnTratado = new Documento_TreatedButton() { ID = "ctlSummaryDocumento_TreatedButton" };
    private Label lblError = new Label();

    /// <summary>
    /// EnsureChildControls runs before the collection is returned, so any caller that touches
    /// Controls sees the built child tree.
    /// </summary>
    public override ControlCollection Controls
    {
      get
      {
        this.EnsureChildControls();
        return base.Controls;
      }
    }

    [Category("Layout")]
    [DefaultValue(0)]
    [Description("DatosCliente_LabelGroup_RepeatColumns")]
    public virtual int RepeatColumns
    {
      // A missing entry, or one that is not an int, reads as 0. The setter rejects negative
      // values.
      get => this.ViewState[nameof (RepeatColumns)] is int viewState ? viewState : 0;
      set
      {
        if (value < 0)
          throw new ArgumentOutOfRangeException(nameof (value));
        this.ViewState[nameof (RepeatColumns)] = value;
      }
    }

    [Category("Layout")]
    [DefaultValue(typeof (RepeatDirection), "Vertical")]
    [Description("Item_RepeatDirection")]
    public virtual RepeatDirection RepeatDirection
    {
      get => this.ViewState[nameof (RepeatDirection)] is RepeatDirection viewState ? viewState : RepeatDirection.Vertical;
      set
      {
        // An enum can hold any cast integer, so values outside Horizontal..Vertical are rejected
        // explicitly.
        if (value < RepeatDirection.Horizontal || value > RepeatDirection.Vertical)
          throw new ArgumentOutOfRangeException(nameof (value));
        this.ViewState[nameof (RepeatDirection)] = value;
      }
    }

    [Category("Layout")]
    [DefaultValue(typeof (RepeatLayout), "Table")]
    [Description("Item_RepeatDirection")]
    public virtual RepeatLayout RepeatLayout
    {
      get => this.ViewState[nameof (RepeatLayout)] is RepeatLayout viewState ? viewState : RepeatLayout.Table;
      set
      {
        // Only values from Table through OrderedList are accepted.
        if (value < RepeatLayout.Table || value > RepeatLayout.OrderedList)
          throw new ArgumentOutOfRangeException(nameof (value));
        this.ViewState[nameof (RepeatLayout)] = value;
      }
    }

    [Category("Layout")]
    [DefaultValue(-1)]
    [Description("The padding between each item.")]
    [Localizable(true)]
    public virtual int CellPadding
    {
      // Reading before the panel's style exists returns -1 and does not create the style. The
      // setter's cast requires the panel's ControlStyle to be a TableStyle.
      get => !this.tabla.ControlStyleCreated ? -1 : ((TableStyle) this.tabla.ControlStyle).CellPadding;
      set => ((TableStyle) this.tabla.ControlStyle).CellPadding = value;
    }

    [Category("Layout")]
    [DefaultValue(-1)]
    [Description("The spacing between each item.")]
    [Localizable(true)]
    public virtual int CellSpacing {
      get => !this.tabla.ControlStyleCreated ? -1 : ((TableStyle) this.tabla.ControlStyle).CellSpacing;
      set => ((TableStyle) this.tabla.ControlStyle).CellSpacing = value;
    }

    [DefaultValue(null)]
    [Category("Styles")]
    [Description("Estilo de las etiquetas")]
    [NotifyParentProperty(true)]
    [PersistenceMode(PersistenceMode.Attribute)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public Style LabelStyle => this.tabla.GetLabelStyle();

    [DefaultValue(null)]
    [NotifyParentProperty(true)]
    [Category("Styles")]
    [Description("Estilo de los valores")]
    [PersistenceMode(PersistenceMode.Attribute)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public Style ValueStyle => this.tabla.GetValueStyle();

    /// <summary>
    /// Child order is error label, panel, line break, then the button wrapper. Items are cleared so
    /// that a rebuild does not repeat rows.
    /// </summary>
    protected override void CreateChildControls()
    {
      this.Controls.Add(this.lblError);
      this.lblError.Text = string.Empty;
      this.lblError.Visible = false;
      this.lblError.Font.Italic = true;
      this.tabla.Items.Clear();
      this.Controls.Add(this.tabla);
      this.Controls.Add(new PlainHtmlControl("<br />"));
      // The designer gets sample rows because no real document is loaded there.
      if (this.DesignMode)
      {
        if (MostrarCabeceras)
        {
          AgregarValor("SubenlaceN", "SubenlaceV");
          AgregarValor("RemitenteN", "RemitenteV");
          AgregarValor("AsuntoN", "AsuntoV");
          AgregarValor("CanalN", "CanalN");
          AgregarValor("FechaN", "FechaV");
        }
          
        if (MostrarPropiedades)
        {
          AgregarValor("PropiedadN", "PropiedadV");
          AgregarValor("PropiedadN", "PropiedadV");
        }

        this.btnAbrir.Text = TextoBotonAbrir;
        this.btnTratado.TextoNoTratado = TextoBotonNoTratado;
        this.btnTratado.TextoTratado = TextoBotonTratado;
      }
      // These assignments also run outside the designer, so the button always carries the current
      // text and id.
      this.btnAbrir.Text = TextoBotonAbrir;
      this.btnAbrir.IdDocument = IdDocument;
      this.tabla.Width = new Unit("100%");
      this.tabla.SetRepeatColumns(this.RepeatColumns);
      this.tabla.SetRepeatDirection(this.RepeatDirection);
      this.tabla.SetRepeatLayout(this.RepeatLayout);

      if (MostrarBotones)
      {
        // A Label is used as the wrapper, so both buttons sit inside one span.
        Label botones = new Label();
        botones.Controls.Add(this.btnAbrir);
        // With no explicit document, a 20px spacer separates the buttons. With an explicit id, the
        // treated button is still added but hidden.
        if (IdDocument == -1)
        {
          botones.Controls.Add(new Label() { Text = string.Empty, Width = new System.Web.UI.WebControls.Unit("20px") });
        }
        else
        {
          this.btnTratado.Visible = false;
        }
        botones.Controls.Add(this.btnTratado);
        this.Controls.Add(botones);
      }
    }

    protected override void OnPreRender(EventArgs e)
    {
      // Clearing drops rows added earlier, such as the designer samples, before the real values
      // are added.
      this.tabla.Items.Clear();

      // The contact is read once before the try block, so the catch block can still show its
      // fields.
      var contact = JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial;

      try
      {
        Document document;

        // Ponemos los datos de las cabeceras y las propiedades.
        if (IdDocument == -1)
        {
          document = contact?.Document;
          document?.Load(false);

          // Outside the designer, a missing contact, a missing document or an IdDocument <= 0
          // counts as a load failure and sends control to the catch block.
          if (!this.DesignMode && (JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial == null ||
            JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document == null ||
            JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document.IdDocument <= 0))
          {
            throw new Exception("Error al cargar el documento inicial.");
          }
        }
        else
        {
          // An explicit id builds and loads a separate Document. The contact is still used below
          // for origin, destination and channel.
          document = new Document(IdDocument, "JalveTix.VisualEvolutionLibrary");
          document.Load(false);

          if (!this.DesignMode && document.IdDocument <= 0)
          {
            throw new Exception("Error al cargar el documento inicial.");
          }
        }

        if (MostrarCabeceras)
        {
          // These reads are not null-conditional, so a null contact throws here, and the catch
          // block then renders the fallback rows.
          AgregarValor("SubenlaceN", contact.Origen);
          AgregarValor("RemitenteN", contact.Destino);
          AgregarValor("AsuntoN", document.Subject);
          AgregarValor("CanalN", contact.CanalString);
          // ToString() formats the date with the current culture.
          AgregarValor("FechaN", document.CreatedOn.ToString());
        }

        if (MostrarPropiedades)
        {

          // Each property becomes one row, in the order the collection enumerates them.
          foreach (KeyValuePair<string, string> propiedad in document.Properties)
          {
            AgregarValor(propiedad.Key, propiedad.Value);
          }
        }

        this.lblError.Text = string.Empty;
        // Hidden, the error label keeps its place among the children for the postback.
        this.lblError.Visible = false;
      }
      catch (Exception ex)
      {
        // The error text is the fixed prefix followed by the exception message. The header rows
        // still use the contact where it exists, and the subject is left blank.
        lblError.Visible = true;
        lblError.Text = "Error al cargar el documento " + ex.Message;

        if (MostrarCabeceras)
        {
          AgregarValor("SubenlaceN", contact?.Origen);
          AgregarValor("RemitenteN", contact?.Destino);
          AgregarValor("AsuntoN", string.Empty);
          AgregarValor("CanalN", contact?.CanalString);
          AgregarValor("FechaN", "FechaV");
        }

        if (MostrarPropiedades)
        {
          AgregarValor("PropiedadN", "PropiedadV");
          AgregarValor("PropiedadN", "PropiedadV");
        }
      }
      // Layout and button texts are applied again here, so values changed after
      // CreateChildControls still take effect in rendering.
      this.tabla.Width = new Unit("100%");
      this.tabla.SetRepeatColumns(this.RepeatColumns);
      this.tabla.SetRepeatDirection(this.RepeatDirection);
      this.tabla.SetRepeatLayout(this.RepeatLayout);
      this.btnAbrir.Text = TextoBotonAbrir;
      this.btnTratado.TextoNoTratado = TextoBotonNoTratado;
      this.btnTratado.TextoTratado = TextoBotonTratado;
      // The base call comes last so that it sees the final rows and texts.
      base.OnPreRender(e);
    }

    private void AgregarValor(string etiqueta, string valor)
    {
      // Rows are appended as pairs in a list, so the same label may appear more than once and call
      // order sets display order.
      this.tabla.Items.Add(new KeyValuePair<string, string>(etiqueta, valor));
    }
  }
}
