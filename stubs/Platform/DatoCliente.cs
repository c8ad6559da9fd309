// Stand-in for the maker's customer-data saving in JalveTix.EvolutionLibrary (IDatoClienteComponent,
// DatoClienteComponentHelper): the customer-data controls of the current page write their values into
// Gestion.Cliente, which is then saved to the file store.
using System.Web;
using System.Web.UI;

namespace JalveTix.EvolutionLibrary
{
    /// <summary>
    /// A control that writes its edited value into the current customer.
    /// </summary>
    public interface IDatoClienteComponent
    {
        void saveKey();
    }

    public static class DatoClienteComponentHelper
    {
        /// <summary>
        /// Calls saveKey() on every IDatoClienteComponent of the current page, then saves the customer.
        /// </summary>
        public static void GuardaDatosCliente()
        {
            HttpContext context = HttpContext.Current;
            Page page = context == null ? null : (context.CurrentHandler ?? context.Handler) as Page;
            if (page != null) SaveKeys(page);
            if (Gestion.Cliente != null) Gestion.Cliente.Save();
        }

        private static void SaveKeys(Control control)
        {
            IDatoClienteComponent component = control as IDatoClienteComponent;
            if (component != null) component.saveKey();
            foreach (Control child in control.Controls) SaveKeys(child);
        }
    }
}
