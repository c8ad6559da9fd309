/*
 * Tests two families of customer-data controls, DatosCliente_ and CustomerData_, against a store
 * holding one customer record, a file of keyed extra data and two time-zone catalogues. Each test
 * renders controls through a WebHost and matches the HTML. The saving tests serve the page, post
 * field values back through a save button, then read the store files to see what was written.
 * Posted names follow the controls' naming containers, so each family's inner IDs (Texto,
 * ctlInner, ctlDrpDwnLst, wcValue, ctlConstControlValue) are part of what these tests pin down.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalveTix.EvolutionLibrary.Models;
using JalveTix.VisualEvolutionLibrary;
using Xunit;

public class CustomerDataTests
{
    /// <summary>
    /// Customer attributes go in customer.txt and keyed extra data in customer-data.txt. Zone 2 is
    /// in both catalogues, 1 only in the first and 4 only in the second, which lets the zone tests
    /// tell which catalogue a picker listed.
    /// </summary>
    private static TestStore SampleCustomer()
    {
        return new TestStore()
            .Write("customer.txt", "Nombre=Ana Ruiz\nZONA_TIEMPO=2\nFECHA_NACIMIENTO=1980-03-14\nFECHA_DE_ALTA=2019-06-01\n")
            .Write("customer-data.txt", "Poliza=PL-1\nHorario=Tardes\nCanal=Email\n")
            .Write("timezones/CATALOGO_TIMEZONE_ESTANDAR.txt", "1=Londres\n2=Madrid\n")
            .Write("timezones/ZONE LIST.txt", "2=Madrid\n4=Mexico\n");
    }

    /// <summary>Serves the controls with a save button, posts the fields with it, and returns the page first served.</summary>
    private static string ServeThenSave(Action<Page, Control> build, params string[] fields)
    {
        // One host serves both requests, and the same build action makes the page each time,
        // because a postback must rebuild the same control tree.
        var host = new WebHost();
        Action<Page, Control> page = (p, form) =>
        {
            build(p, form);
            form.Controls.Add(new SaveCustomerData_Button { ID = "save", Destination = "~/Done.aspx" });
        };
        string html = host.Get(page);
        // Posting the save button's name with any value marks it as the clicked button. The
        // redirect to ~/Done.aspx, seen as /Done.aspx, shows the save ran.
        host.Post(page, fields.Concat(new[] { "save=x" }).ToArray());
        Assert.Equal("/Done.aspx", host.Context.Response.RedirectLocation);
        return html;
    }

    [Fact]
    public void LabelsShowTheCustomersValueWithTheirCaption()
    {
        // The returned store is not needed here, since the controls read the files this call
        // wrote.
        SampleCustomer();
        string html = new WebHost().Get((page, form) =>
        {
            form.Controls.Add(new DatosCliente_Label { ID = "nombre", AtributoCliente = "Nombre" });
            // With EtiquetaAuto false the caption is TextoEtiqueta as given, with no colon. The
            // automatic caption is the attribute name followed by a colon.
            form.Controls.Add(new DatosCliente_Label { ID = "poliza", Clave = "Poliza", EtiquetaAuto = false, TextoEtiqueta = "Policy" });
            // With neither an attribute nor a key the label still renders, with a default caption
            // that the page shows HTML-encoded.
            form.Controls.Add(new DatosCliente_Label { ID = "sinClave" });
            // This family captions with a label element and puts the value in a ctlInner span;
            // column Name reads the same value as attribute Nombre.
            form.Controls.Add(new CustomerData_Label { ID = "name", CustomerColumn = "Name" });
            form.Controls.Add(new CustomerData_Label { ID = "policy", Key = "Poliza" });
        });

        Assert.Matches(">Nombre:</span><span id=\"nombre_ctlLabel\"[^>]*>Ana Ruiz<", html);
        Assert.Matches(">Policy</span><span id=\"poliza_ctlLabel\"[^>]*>PL-1<", html);
        Assert.Contains(">C&#243;digo de la clave:</span>", html);
        Assert.Matches(">Name:</label><span id=\"name_ctlInner\"[^>]*>Ana Ruiz<", html);
        Assert.Matches(">Poliza:</label><span id=\"policy_ctlInner\"[^>]*>PL-1<", html);
    }

    [Fact]
    public void TextBoxesShowTheValueWithItsLengthLimitAndWriteTheEditedTextBack()
    {
        TestStore store = SampleCustomer();
        string html = ServeThenSave((page, form) =>
        {
            // In posted names "$" joins a naming container's ID to its child's, so the boxes post
            // as nombre$Texto and policy$ctlInner.
            form.Controls.Add(new DatosCliente_TextBox { ID = "nombre", AtributoCliente = "Nombre" });
            form.Controls.Add(new CustomerData_TextBox { ID = "policy", Key = "Poliza", MaxLength = 12 });
        }, "nombre$Texto=Eva Gil", "policy$ctlInner=PL-2");

        // Without a MaxLength, the DatosCliente_ box renders a limit of 100; the CustomerData_ box
        // uses the 12 it was given.
        Assert.Contains("value=\"Ana Ruiz\" maxlength=\"100\" name=\"nombre$Texto\"", html);
        Assert.Contains("value=\"PL-1\" maxlength=\"12\" name=\"policy$ctlInner\"", html);
        // Customer attributes are written back to customer.txt, keyed extra data to
        // customer-data.txt.
        Assert.Contains("Nombre=Eva Gil", store.Read("customer.txt"));
        Assert.Contains("Poliza=PL-2", store.Read("customer-data.txt"));
    }

    [Fact]
    public void DropDownListsSelectTheStoredItemAndWriteTheChoiceBack()
    {
        TestStore store = SampleCustomer();
        string html = ServeThenSave((page, form) =>
        {
            // The items are added before the page loads the stored value, so the stored item in
            // each list renders selected.
            var horario = new DatosCliente_DropDownList { ID = "horario", Clave = "Horario" };
            horario.Items.Add("Tardes");
            horario.Items.Add("Noches");
            var channel = new CustomerData_DropDownList { ID = "channel", Key = "Canal" };
            channel.Items.Add("Email");
            channel.Items.Add("Phone");
            form.Controls.Add(horario);
            form.Controls.Add(channel);
        }, "horario$ctlDrpDwnLst=Noches", "channel$ctlInner=Phone");

        Assert.Contains("<option selected=\"selected\" value=\"Tardes\">", html);
        Assert.Contains("<option selected=\"selected\" value=\"Email\">", html);
        Assert.Contains("Horario=Noches", store.Read("customer-data.txt"));
        Assert.Contains("Canal=Phone", store.Read("customer-data.txt"));
    }

    /// <summary>A customer field whose value control is a radio-button list.</summary>
    private sealed class RadioDatos : DatosCliente_Label
    {
        /// <summary>
        /// Overriding wcValue swaps the value control for a radio list, to see how a list that is
        /// not a drop-down gets the stored value.
        /// </summary>
        private readonly RadioButtonList list = new RadioButtonList { ID = "radio", Items = { "1", "2" } };
        protected override WebControl wcValue { get { return list; } }
    }

    private sealed class RadioData : CustomerData_Label
    {
        private readonly RadioButtonList list = new RadioButtonList { ID = "radio", Items = { "1", "2" } };
        /// <summary>
        /// This family's wcValue also has a setter, so the override must supply one; it ignores the
        /// value given, so the radio list stays.
        /// </summary>
        protected override WebControl wcValue { get { return list; } set { } }
    }

    [Fact]
    public void ListsOtherThanDropDownsSelectTheStoredZoneByItsId()
    {
        SampleCustomer();
        string html = new WebHost().Get((page, form) =>
        {
            form.Controls.Add(new RadioDatos { ID = "zona", AtributoCliente = "ZONA_TIEMPO" });
            form.Controls.Add(new RadioData { ID = "zone", CustomerColumn = "TimeZone" });
        });
        // Stored zone 2 checks the radio item whose value is 2 (index 1) in both families; column
        // TimeZone reads attribute ZONA_TIEMPO.
        Assert.Matches("id=\"zona_radio_1\" type=\"radio\" name=\"zona\\$radio\" value=\"2\" checked=\"checked\"", html);
        Assert.Matches("id=\"zone_radio_1\" type=\"radio\" name=\"zone\\$radio\" value=\"2\" checked=\"checked\"", html);
    }

    [Fact]
    public void TimeZonePickersListTheCatalogueSelectTheStoredZoneAndClearIt()
    {
        TestStore store = SampleCustomer();
        // Posting -1 clears the zone, so ZONA_TIEMPO is written empty.
        string html = ServeThenSave((page, form) =>
            form.Controls.Add(new DatosCliente_TZDropDownList { ID = "zona", AtributoCliente = "ZONA_TIEMPO" }), "zona$wcValue=-1");
        // Zone 1 exists only in the first catalogue, so its option shows this picker lists that
        // catalogue when no list is named.
        Assert.Contains("<option value=\"1\">Londres</option>", html);
        Assert.Contains("<option selected=\"selected\" value=\"2\">Madrid</option>", html);
        Assert.Contains("ZONA_TIEMPO=\n", store.Read("customer.txt"));

        store = SampleCustomer();
        // TimeZonesList names the catalogue file to list, and posting an empty value also clears
        // the zone.
        html = ServeThenSave((page, form) =>
            form.Controls.Add(new CustomerData_TZDropDownList { ID = "zone", CustomerColumn = "TimeZone", TimeZonesList = "ZONE LIST" }), "zone$ctlConstControlValue=");
        Assert.Contains("<option value=\"4\">Mexico</option>", html);
        Assert.Contains("<option selected=\"selected\" value=\"2\">Madrid</option>", html);
        Assert.Contains("ZONA_TIEMPO=\n", store.Read("customer.txt"));

        // With no zone stored, a zone picked and posted back without saving stays picked.
        SampleCustomer().Write("customer.txt", "Nombre=Ana Ruiz\n");
        // No save button is posted, so the store stays unchanged and the selections rendered come
        // from the posted values, overriding the default of 2.
        var host = new WebHost();
        Action<Page, Control> build = (page, form) =>
        {
            form.Controls.Add(new DatosCliente_TZDropDownList { ID = "zona", AtributoCliente = "ZONA_TIEMPO", ValorDefecto = "2" });
            form.Controls.Add(new CustomerData_TZDropDownList { ID = "zone", CustomerColumn = "TimeZone", TimeZonesList = "ZONE LIST" });
        };
        host.Get(build);
        html = host.Post(build, "zona$wcValue=1", "zone$ctlConstControlValue=4");
        Assert.Contains("<option selected=\"selected\" value=\"1\">Londres</option>", html);
        Assert.Contains("<option selected=\"selected\" value=\"4\">Mexico</option>", html);
    }

    [Fact]
    public void DateFieldsShowTheStoredDateAndWriteTheEditedDateBack()
    {
        TestStore store = SampleCustomer();
        string html = ServeThenSave((page, form) =>
        {
            form.Controls.Add(new DatosCliente_DatePicker { ID = "nacimiento", AtributoCliente = "FECHA_NACIMIENTO" });
            // FormatoFecha "%m/%d/%Y" makes this picker show and read month/day/year, while the
            // plain picker uses day/month/year. Saved dates are written year-month-day with a
            // midnight time.
            form.Controls.Add(new DatosCliente_SelectorFecha { ID = "alta", AtributoCliente = "FECHA_DE_ALTA", FormatoFecha = "%m/%d/%Y" });
        }, "nacimiento$ctlDtp$txtDate=15/04/1981", "alta$datePicker$txtDate=12/25/2020");
        Assert.Contains("value=\"14/03/1980\" name=\"nacimiento$ctlDtp$txtDate\"", html);
        Assert.Contains("value=\"06/01/2019\" name=\"alta$datePicker$txtDate\"", html);
        Assert.Contains("FECHA_NACIMIENTO=1981-04-15 00:00:00\nFECHA_DE_ALTA=2020-12-25 00:00:00", store.Read("customer.txt"));

        store = SampleCustomer();
        // A month and day posted without leading zeros still parse in that format.
        ServeThenSave((page, form) => form.Controls.Add(new DatosCliente_SelectorFecha { ID = "alta", AtributoCliente = "FECHA_DE_ALTA", FormatoFecha = "%m/%d/%Y" }),
            "alta$datePicker$txtDate=3/4/2021");
        Assert.Contains("FECHA_DE_ALTA=2021-03-04 00:00:00", store.Read("customer.txt"));

        store = SampleCustomer();
        ServeThenSave((page, form) =>
        {
            // Empty posts clear both date attributes; on a text box, column BirthDate writes
            // attribute FECHA_NACIMIENTO.
            form.Controls.Add(new DatosCliente_SelectorFecha { ID = "alta", AtributoCliente = "FECHA_DE_ALTA" });
            form.Controls.Add(new CustomerData_TextBox { ID = "birth", CustomerColumn = "BirthDate" });
        }, "alta$datePicker$txtDate=", "birth$ctlInner=");
        Assert.Contains("FECHA_NACIMIENTO=\nFECHA_DE_ALTA=\n", store.Read("customer.txt"));

        store = SampleCustomer();
        html = ServeThenSave((page, form) =>
            form.Controls.Add(new CustomerData_DatePicker { ID = "birth", CustomerColumn = "BirthDate" }), "birth$ctlInner$txtDate=16/05/1982");
        Assert.Contains("value=\"14/03/1980\" name=\"birth$ctlInner$txtDate\"", html);
        Assert.Contains("FECHA_NACIMIENTO=1982-05-16 00:00:00", store.Read("customer.txt"));
    }

    [Fact]
    public void ADayPickedInTheCalendarIsWrittenInTheBrowserSoAnotherFieldsEditIsSavedWithIt()
    {
        TestStore store = SampleCustomer();
        // The name holds a non-ASCII letter and an ampersand, which must reach the file unencoded.
        string html = ServeThenSave((page, form) =>
        {
            form.Controls.Add(new DatosCliente_TextBox { ID = "nombre", AtributoCliente = "Nombre" });
            form.Controls.Add(new DatosCliente_DatePicker { ID = "nacimiento", AtributoCliente = "FECHA_NACIMIENTO" });
        }, "nombre$Texto=Zoë & Co", "nacimiento$ctlDtp$txtDate=20/04/1980");

        // The picker renders its calendar script and an onclick toggle that names the date box's
        // client ID and a dd/MM/yyyy format. No postback script appears, so picking a day only
        // fills the box, and one save writes both fields.
        Assert.Contains("function DatePicker_toggle(", html);
        Assert.Contains("<img id=\"nacimiento_ctlDtp_imgDate\" onclick=\"DatePicker_toggle(this, &#39;nacimiento_ctlDtp_txtDate&#39;, {&quot;format&quot;:&quot;dd/MM/yyyy&quot;", html);
        Assert.DoesNotContain("__doPostBack", html);
        Assert.Contains("Nombre=Zoë & Co\nZONA_TIEMPO=2\nFECHA_NACIMIENTO=1980-04-20 00:00:00", store.Read("customer.txt"));
    }

    /// <summary>
    /// The fields' browser validators, as a page with a ScriptManager gets them: whole scripts that read
    /// the validated field and use only browser names.
    /// </summary>
    [Fact]
    public void DateAndTextValidatorsInTheBrowserAreWholeScriptsThatReadTheirField()
    {
        SampleCustomer();
        string html = new WebHost().Get((page, form) =>
        {
            form.Controls.Add(new ScriptManager());
            form.Controls.Add(new DatosCliente_TextBox { ID = "nombre", AtributoCliente = "Nombre" });
            form.Controls.Add(new DatosCliente_DatePicker { ID = "nacimiento", AtributoCliente = "FECHA_NACIMIENTO" });
            form.Controls.Add(new CustomerData_DatePicker { ID = "birth", CustomerColumn = "BirthDate" });
        });
        // The tempered dot keeps the capture from crossing a closing script tag; Singleline lets
        // it span lines. The check that the capture holds no "<script" then proves the function
        // sits in one whole block.
        string english = Regex.Match(html, "<script[^>]*>((?:(?!</script>).)*function fnDatePickerValidator.*?)</script>", RegexOptions.Singleline).Groups[1].Value;
        Assert.DoesNotContain("<script", english);
        // The validator finds the date box by adding "_txtDate" to the ID it validates, and none
        // of the listed non-browser names may appear.
        Assert.Contains("sCtr = source.controltovalidate + '_txtDate'", english);
        Assert.All(new[] { "sCtrlFriendlyId", "iDay", "subString", "legnth", "this.id" }, name => Assert.DoesNotContain(name, english));
        // The other family's validator splits the value on "/" and reads its parts in day, month,
        // year order.
        Assert.Matches("function validate\\(source, arguments\\)\\s*\\{\\s*try \\{\\s*var value = arguments.Value.split\\('/'\\), o = 'dmy';", html);
        // The text from ValidationCompare up to ValidationCompareSensibleText must call no
        // ScriptManager member and hold no "if (!" followed by a tab.
        string spanish = Regex.Match(html, "function ValidationCompare\\(.*?function ValidationCompareSensibleText", RegexOptions.Singleline).Value;
        Assert.DoesNotContain("ScriptManager.", spanish);
        Assert.DoesNotContain("if (!\t", spanish);
    }

    [Fact]
    public void LabelGroupsShowEachValueInTheirRepeatLayout()
    {
        SampleCustomer();
        string html = new WebHost().Get((page, form) =>
        {
            // RepeatColumns 2 puts both labels in one table row, with IDs Etiqueta plus the index;
            // zone 2 shows as its catalogue name.
            var grupo = new DatosCliente_LabelGroup { ID = "grupo", RepeatColumns = 2 };
            grupo.Etiquetas.Add(new DatosCliente_LabelGroupElement { AtributoCliente = AtributosCliente.Nombre });
            grupo.Etiquetas.Add(new DatosCliente_LabelGroupElement { AtributoCliente = AtributosCliente.ZONA_TIEMPO });
            // This group names each item "_item" plus its index inside the group's own ID.
            var group = new CustomerData_LabelGroup { ID = "group", RepeatLayout = RepeatLayout.Flow, CellPadding = 2, CellSpacing = 1 };
            group.Labels.Add(new CustomerData_LabelGroupElement { CustomerColumn = AtributosCliente.Nombre });
            form.Controls.Add(grupo);
            form.Controls.Add(group);
        });

        Assert.Matches("<tr>\\s*<td><span id=\"grupo_Etiqueta0\".*>Ana Ruiz</span></span></td><td><span id=\"grupo_Etiqueta1\".*>Madrid</span>", html);
        Assert.Matches(">Name:</label><span id=\"group__item0_ctlInner\"[^>]*>Ana Ruiz<", html);
        // A layout other than Table has no cells: padding and spacing read as unset.
        var flow = new DatosCliente_LabelGroup { RepeatLayout = RepeatLayout.Flow, CellPadding = 2, CellSpacing = 1 };
        Assert.Equal(new[] { -1, -1 }, new[] { flow.CellPadding, flow.CellSpacing });
    }

    [Fact]
    public void SaveButtonsRunTheirHandlersSaveTheCustomerAndRedirect()
    {
        TestStore store = SampleCustomer();
        // ran records the order in which the handlers fire across both posts.
        string ran = "";
        var host = new WebHost();
        Action<Page, Control> build = (page, form) =>
        {
            var guardar = new GuardarDatosCliente_Button { ID = "guardar", Destino = "Hecho.aspx" };
            // On the DatosCliente_ button, PreClick fires before BeforeClick, and the unclicked
            // button's handlers never run.
            guardar.PreClick += (s, e) => ran += "guardar ";
            guardar.BeforeClick += (s, e) => ran += "antes ";
            var save = new SaveCustomerData_Button { ID = "save", Destination = "~/Done.aspx" };
            save.BeforeClick += (s, e) => ran += "save";
            form.Controls.Add(new DatosCliente_TextBox { ID = "nombre", AtributoCliente = "Nombre" });
            form.Controls.Add(guardar);
            form.Controls.Add(save);
        };
        host.Get(build);
        host.Post(build, "nombre$Texto=Eva Gil", "guardar=x");
        // Destino without "~" still redirects to /Hecho.aspx.
        Assert.Equal("/Hecho.aspx", host.Context.Response.RedirectLocation);
        Assert.Contains("Nombre=Eva Gil", store.Read("customer.txt"));
        // A fresh Get comes before the second post so that the post answers a newly served page.
        host.Get(build);
        host.Post(build, "nombre$Texto=Luz Mar", "save=x");
        Assert.Equal("/Done.aspx", host.Context.Response.RedirectLocation);
        Assert.Contains("Nombre=Luz Mar", store.Read("customer.txt"));
        Assert.Equal("guardar antes save", ran);
        // BeforeClick is the designer's default event for this button.
        Assert.Equal("BeforeClick", TypeDescriptor.GetDefaultEvent(typeof(SaveCustomerData_Button)).Name);
    }

    [Fact]
    public void ExtraDataNamedOnTheFirstRequestOnlyIsStillExtraDataAfterAPostback()
    {
        SampleCustomer();
        var host = new WebHost();
        Action<Page, Control> build = (page, form) =>
        {
            // The labels get their attribute and key only on the first request, so the values
            // still showing after the postback prove those settings survive it.
            var poliza = new DatosCliente_Label { ID = "poliza" };
            var policy = new CustomerData_Label { ID = "policy" };
            form.Controls.Add(poliza);
            form.Controls.Add(policy);
            page.Load += (s, e) =>
            {
                if (page.IsPostBack) return;
                // "(Por defecto)" and "Datos CRM estáticos" take the value from the extra data
                // under the given key instead of from a customer attribute.
                poliza.AtributoCliente = "(Por defecto)";
                poliza.Clave = "Poliza";
                policy.CustomerColumn = "Datos CRM estáticos";
                policy.Key = "Poliza";
            };
        };
        host.Get(build);
        string html = host.Post(build);

        Assert.Matches("id=\"poliza_ctlLabel\"[^>]*>PL-1<", html);
        Assert.Matches("id=\"policy_ctlInner\"[^>]*>PL-1<", html);
    }
}
