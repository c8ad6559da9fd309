/*
 * Drives the navigation and disposition controls through WebHost postbacks. It checks redirects,
 * the order in which handler events fire and the IdFinal each one writes to the transaction file.
 * Each test rebuilds the same controls on every request through a build delegate, with a GET
 * before each POST so the posted button is found. SampleTransaction seeds the transaction and the
 * coded outcomes the lists choose from.
 */
using System;
using System.Text.RegularExpressions;
using System.Web.UI;
using JalveTix.VisualEvolutionLibrary;
using Xunit;

public class NavigationTests
{
    /// <summary>
    /// The outcomes file maps codes 1 to 3 to labels, and the list controls filter these by their
    /// comma-separated codes.
    /// </summary>
    private static TestStore SampleTransaction()
    {
        return new TestStore().Write("transaction.txt", "IdTransaccion=1001\nIdContacto=1\n")
            .Write("outcomes.txt", "1=Venta realizada\n2=No interesado\n3=Volver a llamar\n");
    }

    [Fact]
    public void GoToButtonsRunTheirHandlersThenRedirect()
    {
        string ran = "";
        var host = new WebHost();
        Action<Page, Control> build = (page, form) =>
        {
            var goTo = new GoTo_Button { ID = "goTo", Destination = "~/Next.aspx" };
            goTo.BeforeClick += (s, e) => ran += "goTo ";
            var irA = new IrA_Button { ID = "irA", Destino = "Otra.aspx" };
            irA.PreClick += (s, e) => ran += "pre ";
            irA.BeforeClick += (s, e) => ran += "before ";
            // This button has no destination, so its PreClick still runs but RedirectLocation
            // stays null.
            var nowhere = new IrA_Button { ID = "nowhere" };
            nowhere.PreClick += (s, e) => ran += "nowhere";
            form.Controls.Add(goTo);
            form.Controls.Add(irA);
            form.Controls.Add(nowhere);
        };
        host.Get(build);
        host.Post(build, "goTo=x");
        // The "~/" destination and the relative "Otra.aspx" both resolve from the application
        // root.
        Assert.Equal("/Next.aspx", host.Context.Response.RedirectLocation);
        host.Get(build);
        host.Post(build, "irA=x");
        Assert.Equal("/Otra.aspx", host.Context.Response.RedirectLocation);
        host.Get(build);
        host.Post(build, "nowhere=x");
        Assert.Null(host.Context.Response.RedirectLocation);
        // The accumulated string shows that IrA_Button raises PreClick before BeforeClick.
        Assert.Equal("goTo pre before nowhere", ran);
    }

    [Fact]
    public void DispositionButtonsRunTheirHandlersThenCloseWithTheirOutcome()
    {
        TestStore store = SampleTransaction();
        string seen = "";
        // Records the sender's ID and the IdFinal in the transaction file at the moment the
        // handler runs. "callDisposition: " shows nothing had been written yet. "final:IdFinal=2"
        // shows PreClick ran before 3 replaced the earlier 2.
        EventHandler note = (s, e) => seen += ((Control)s).ID + ":" + Regex.Match(store.Read("transaction.txt"), "IdFinal=\\d").Value + " ";
        var host = new WebHost();
        Action<Page, Control> build = (page, form) =>
        {
            var callDisposition = new CallDisposition_Button { ID = "callDisposition", callDispositionCode = "2" };
            callDisposition.BeforeClick += note;
            var final = new Final_Button { ID = "final", idFinal = "3" };
            final.PreClick += note;
            form.Controls.Add(callDisposition);
            form.Controls.Add(final);
            // An empty idFinal is written as IdFinal=0.
            form.Controls.Add(new Final_Button { ID = "cleared", idFinal = "" });
        };
        host.Get(build);
        host.Post(build, "callDisposition=x");
        Assert.Contains("IdFinal=2", store.Read("transaction.txt"));
        host.Get(build);
        host.Post(build, "final=x");
        Assert.Contains("IdFinal=3", store.Read("transaction.txt"));
        host.Get(build);
        host.Post(build, "cleared=x");
        Assert.Contains("IdFinal=0", store.Read("transaction.txt"));
        Assert.Equal("callDisposition: final:IdFinal=2 ", seen);
    }

    [Fact]
    public void DispositionListsOfferTheCodedOutcomesAndCloseWithTheChosenOne()
    {
        TestStore store = SampleTransaction();
        var host = new WebHost();
        Action<Page, Control> build = (page, form) =>
        {
            // Codes "1,3" offer only those outcomes. Code 99 matches none of them, so that list
            // renders "No hay datos.".
            form.Controls.Add(new CallDisposition_RadioButtonList { ID = "callDisposition", CallDispositionCodes = "1,3", ValidationGroup = "a" });
            form.Controls.Add(new Final_RadioButtonList { ID = "final", Finales = "2", ValidationGroup = "b" });
            form.Controls.Add(new CallDisposition_RadioButtonList { ID = "empty", CallDispositionCodes = "99" });
        };
        string html = host.Get(build);
        Assert.Contains("name=\"callDisposition$PIPI_CDList\" value=\"3\"", html);
        Assert.DoesNotContain("name=\"callDisposition$PIPI_CDList\" value=\"2\"", html);
        Assert.Contains("No hay datos.", html);
        // Accepting without a choice shows the required marker "*" and writes no IdFinal.
        host.Post(build, "callDisposition$ctl01=Aceptar");
        Assert.Contains(">*</span>", host.Html);
        Assert.DoesNotContain("IdFinal", store.Read("transaction.txt"));
        host.Post(build, "callDisposition$ctl01=Aceptar", "callDisposition$PIPI_CDList=3");
        Assert.Contains("IdFinal=3", store.Read("transaction.txt"));
        host.Get(build);
        host.Post(build, "final$ctl01=Finalizar", "final$RadioButtonFinales=2");
        Assert.Contains("IdFinal=2", store.Read("transaction.txt"));
    }
}
