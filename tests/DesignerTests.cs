using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Xml;
using JalveTix.VisualEvolutionLibrary;
using JalveTix.VisualEvolutionLibrary.Base;
using JalveTix.VisualEvolutionLibrary.HttpHandler;
using Xunit;

/// <summary>
/// The smart-tag action lists that take the control itself, driven as the designer drives them: each
/// listed item is read and written by name on the list, and the value lands on the control.
/// </summary>
public class DesignerTests
{
    public DesignerTests()
    {
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("es");
    }

    /// <summary>
    /// Every item the list shows names a property of the list; the named one is set through it and
    /// read back from the control.
    /// </summary>
    private static void Edit(DesignerActionList list, object control, string name, object value)
    {
        var names = list.GetSortedActionItems().OfType<DesignerActionPropertyItem>().Select(i => i.MemberName).ToList();
        Assert.All(names, n => Assert.NotNull(TypeDescriptor.GetProperties(list)[n]));
        Assert.Contains(name, names);
        TypeDescriptor.GetProperties(list)[name].SetValue(list, value);
        Assert.Equal(value, TypeDescriptor.GetProperties(control)[name].GetValue(control));
        Assert.Equal(value, TypeDescriptor.GetProperties(list)[name].GetValue(list));
    }

    [Fact]
    public void NavigationButtonsTakeTheirDestinationAndText()
    {
        var goTo = new GoTo_Button();
        Edit(new GoTo_ButtonActions(goTo), goTo, "Destination", "~/Next.aspx");
        Edit(new GoTo_ButtonActions(goTo), goTo, "Text", "Siguiente");
        var styled = new GoTo_Button { CssClass = "btn-link" };
        new GoTo_ButtonActions(styled);
        Assert.Equal(new[] { "btn btn-primary", "btn-link" }, new[] { goTo.CssClass, styled.CssClass });
        var irA = new IrA_Button();
        Edit(new IrA_ButtonActions(irA), irA, "Destino", "~/Siguiente.aspx");
        Assert.Equal("~/Siguiente.aspx", irA.Destination);
    }

    [Fact]
    public void CallDispositionControlsTakeTheirCodesAndText()
    {
        var button = new CallDisposition_Button();
        Edit(new CallDisposition_ButtonActions(button), button, "callDispositionCode", "3");
        Edit(new CallDisposition_ButtonActions(button), button, "Text", "Cerrar");
        var final = new Final_Button();
        Edit(new Final_ButtonActions(final), final, "idFinal", "4");
        var list = new CallDisposition_RadioButtonList();
        Edit(new CallDisposition_RadioButtonListActions(list), list, "CallDispositionCodes", "1,2");
        var finales = new Final_RadioButtonList();
        Edit(new Final_RadioButtonListActions(finales), finales, "Finales", "1,2");
        Edit(new Final_RadioButtonListActions(finales), finales, "TextoBoton", "Guardar");
    }

    [Fact]
    public void DocumentButtonsTakeTheirTexts()
    {
        var treated = new Document_TreatedButton();
        Edit(new Document_TreatedButtonActions(treated), treated, "TextTreated", "Hecho");
        Edit(new Document_TreatedButtonActions(treated), treated, "TextUntreated", "Pendiente");
        var tratado = new Documento_TreatedButton();
        Edit(new Documento_TreatedButtonActions(tratado), tratado, "TextoTratado", "Hecho");
        Edit(new Documento_TreatedButtonActions(tratado), tratado, "TextoNoTratado", "Pendiente");
        var open = new Document_OpenButton();
        Edit(new Document_OpenButtonActions(open), open, "Text", "Ver");
        var abrir = new Documento_OpenButton();
        Edit(new Documento_OpenButtonActions(abrir), abrir, "Text", "Abrir");
    }

    /// <summary>
    /// The caption is offered while the automatic label is off; the converter's first entry puts the
    /// control in extra-data mode, where the key is offered, and an attribute takes it out again.
    /// </summary>
    [Fact]
    public void CustomerDataControlsTakeTheirCaptionAttributeAndKey()
    {
        var label = new DatosCliente_Label();
        Edit(new ControlEtiquetadoActions(label), label, "EtiquetaAuto", false);
        Edit(new ControlEtiquetadoActions(label), label, "TextoEtiqueta", "Cliente");
        var actions = new ControlDatosClienteActions(label);
        string marker = (string)ChoicesOf(actions, "AtributoCliente")[0];
        Edit(actions, label, "AtributoCliente", marker);
        Edit(actions, label, "Clave", "SEGMENTO");
        Edit(actions, label, "AtributoCliente", "Nombre");
        Assert.DoesNotContain("Clave", actions.GetSortedActionItems().OfType<DesignerActionPropertyItem>().Select(i => i.MemberName));

        var data = new CustomerData_Label();
        Edit(new LabeledControlActions(data), data, "AutoLabel", false);
        Edit(new LabeledControlActions(data), data, "TextLabel", "Customer");
        var english = new CustomerDataControlActions(data);
        Assert.Equal(new[] { "Name", "TimeZone", "BirthDate", "ExpDate" }, ChoicesOf(english, "CustomerColumn").Cast<string>().Skip(1));
        Edit(english, data, "CustomerColumn", ChoicesOf(english, "CustomerColumn")[0]);
        Edit(english, data, "Key", "SEGMENT");
        Edit(english, data, "DefaultValue", "-");
    }

    private static object[] ChoicesOf(DesignerActionList list, string property)
    {
        PropertyDescriptor descriptor = TypeDescriptor.GetProperties(list)[property];
        return descriptor.Converter.GetStandardValues(new Context(list)).Cast<object>().ToArray();
    }

    [Fact]
    public void DatePickersAndTextBoxesTakeTheirFormatAndMode()
    {
        var selector = new SelectorFecha();
        Edit(new SelectorFechaActions(selector), selector, "FormatoFecha", "%Y-%m-%d");
        var campo = new DatosCliente_SelectorFecha();
        Edit(new DatosCliente_SelectorFechaActions(campo), campo, "FormatoFecha", "%d/%m/%Y");
        var texto = new DatosCliente_TextBox();
        Edit(new DatosCliente_TextBoxActions(texto), texto, "TipoTextBox", TextBoxMode.MultiLine);
        var text = new CustomerData_TextBox { CssClass = "mine" };
        Edit(new CustomerData_TextBoxActions(text), text, "TextBoxType", TextBoxMode.Password);
        var zone = new CustomerData_TZDropDownList { CssClass = "mine" };
        Edit(new CustomerData_TZDropDownListActions(Designer<CustomerData_TZDropDownListDesigner>(zone)), zone, "TimeZonesList", "ZONE LIST");
        // The panels keep the author's CSS class.
        Assert.Equal(new[] { "mine", "mine" }, new[] { text.CssClass, zone.CssClass });
    }

    /// <summary>
    /// The panels whose texts are asked for through hidden strings build and list their items under es:
    /// the Twitter control's (sending and templates on) and the Email control's in its editor form.
    /// </summary>
    [Fact]
    public void TwitterAndEmailEditorPanelsListTheirItems()
    {
        var twitter = new Twitter();
        twitter.Viewer.SendEnabled = true;
        twitter.Editor.Templates.Visible = true;
        Assert.NotEmpty(new TwitterActions(Designer<TwitterDesigner>(twitter)).GetSortedActionItems());
        var email = new Email { Presentation = EmailViewerPresentations.Editor };
        email.Viewer.SendEnabled = true;
        Assert.NotEmpty(new Email_ViewerActions(Designer<Email_Designer>(email)).GetSortedActionItems());
    }

    /// <summary>The email editor's panel gives its CSS class only to the styles that have none.</summary>
    [Fact]
    public void EmailEditorPanelKeepsTheCssClassesSetOnTheControl()
    {
        var editor = new Email_Editor { CssClass = "correo" };
        editor.AttachPanelStyle.CssClass = "adjuntos";
        new Email_EditorActions(Designer<Email_EditorDesigner>(editor));
        Assert.Equal(new[] { "correo", "adjuntos", "manual" }, new[] { editor.CssClass, editor.AttachPanelStyle.CssClass, editor.ButtonPanelStyle.CssClass });
    }

    /// <summary>
    /// A designer attached to the control, as Visual Studio attaches it (Mono implements neither the
    /// constructor nor Initialize of the web control designers, so the component is set directly).
    /// </summary>
    private static T Designer<T>(IComponent control)
    {
        object designer = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(T));
        typeof(ComponentDesigner).GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .First(f => f.FieldType == typeof(IComponent)).SetValue(designer, control);
        return (T)designer;
    }

    /// <summary>
    /// The handler is added once under system.web/httpHandlers and once under
    /// system.webServer/handlers, however often the designer renders.
    /// </summary>
    [Fact]
    public void TheDownloadHandlerIsRegisteredOnceInWebConfig()
    {
        XmlDocument config = WebConfigAfter(folder =>
        {
            DownloadHandler.RegisterHttpHandler(new WebApplication(folder));
            DownloadHandler.RegisterHttpHandler(new WebApplication(folder));
        });
        string type = "JalveTix.VisualEvolutionLibrary.HttpHandler.DownloadHandler, JalveTix.VisualEvolutionLibrary";
        // (Mono's configuration writer also copies the inherited handlers in, as empty entries.)
        XmlElement handler = (XmlElement)config.SelectSingleNode("configuration/system.web/httpHandlers/add[@path]");
        Assert.Equal(new[] { "DownloadHandler.ashx", type, "*" }, new[] { handler.GetAttribute("path"), handler.GetAttribute("type"), handler.GetAttribute("verb") });
        Assert.Single(config.SelectNodes("configuration/system.web/httpHandlers/add[@path]"));
        XmlElement iis = (XmlElement)config.SelectSingleNode("configuration/system.webServer/handlers/add");
        Assert.Equal(new[] { "DownloadHandler", "DownloadHandler.ashx", type, "*" }, new[] { iis.GetAttribute("name"), iis.GetAttribute("path"), iis.GetAttribute("type"), iis.GetAttribute("verb") });
        Assert.Single(config.SelectNodes("configuration/system.webServer/handlers/add"));
        Assert.Single(config.SelectNodes("configuration/system.webServer/security/authentication/anonymousAuthentication[@enabled='true']"));
    }

    /// <summary>
    /// Drawing either email designer leaves request validation on for the whole site: it sets only
    /// the validation mode under which a page holding the editor turns it off for itself.
    /// </summary>
    [Fact]
    public void EmailDesignersLeaveRequestValidationOnInWebConfig()
    {
        XmlDocument config = WebConfigAfter(folder =>
        {
            foreach (ControlDesigner designer in new ControlDesigner[] {
                Designer<Email_Designer>(new Email { Site = new WebApplication(folder) }),
                Designer<Email_EditorDesigner>(new Email_Editor { Site = new WebApplication(folder) }) })
            {
                // (Mono leaves the base designer's design-time HTML unimplemented; web.config is written before it.)
                Assert.Throws<NotImplementedException>(() => designer.GetDesignTimeHtml(null));
            }
        });
        Assert.Null(config.SelectSingleNode("configuration/system.web/pages[@validateRequest]"));
        Assert.Equal("2.0", ((XmlElement)config.SelectSingleNode("configuration/system.web/httpRuntime")).GetAttribute("requestValidationMode"));
    }

    /// <summary>
    /// Runs <paramref name="design"/> on a new site folder whose web.config holds empty system.web and
    /// system.webServer sections, and gives back that web.config as it is afterwards.
    /// </summary>
    private static XmlDocument WebConfigAfter(Action<string> design)
    {
        string folder = Path.Combine(WebHost.AppFolder, "site-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string webConfig = Path.Combine(folder, "web.config");
        File.WriteAllText(webConfig, "<?xml version=\"1.0\"?>\n<configuration>\n  <system.web />\n  <system.webServer />\n</configuration>\n");

        // Mono finds a folder's web.config only inside a hosted application, as the designer's site is.
        AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
        try
        {
            design(folder);
        }
        finally
        {
            AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", null);
        }

        var config = new XmlDocument();
        config.Load(webConfig);
        return config;
    }

    /// <summary>What the property grid hands a converter: the object whose property is edited.</summary>
    private sealed class Context : ITypeDescriptorContext
    {
        public Context(object instance) { Instance = instance; }
        public object Instance { get; private set; }
        public IContainer Container { get { return null; } }
        public PropertyDescriptor PropertyDescriptor { get { return null; } }
        public object GetService(Type serviceType) { return null; }
        public bool OnComponentChanging() { return true; }
        public void OnComponentChanged() { }
    }

    /// <summary>What the designer host hands in: the web project rooted in a folder, and the site of a control on it.</summary>
    private sealed class WebApplication : IWebApplication, IProjectItem, ISite
    {
        private readonly string folder;
        public WebApplication(string folder) { this.folder = folder; }
        public IProjectItem RootProjectItem { get { return this; } }
        public string PhysicalPath { get { return folder; } }
        public string AppRelativeUrl { get { return "~/"; } }
        public string Name { get { return Path.GetFileName(folder); } }
        public IProjectItem Parent { get { return null; } }
        public IProjectItem GetProjectItemFromUrl(string appRelativeUrl) { return null; }
        public System.Configuration.Configuration OpenWebConfiguration(bool isReadOnly) { return null; }
        public object GetService(Type serviceType) { return serviceType == typeof(IWebApplication) ? this : null; }
        public IComponent Component { get { return null; } }
        public IContainer Container { get { return null; } }
        public bool DesignMode { get { return true; } }
        string ISite.Name { get { return Name; } set { } }
    }
}
