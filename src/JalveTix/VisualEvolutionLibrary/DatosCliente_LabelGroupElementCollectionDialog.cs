using System.Collections.Generic;
using System.Windows.Forms;

namespace JalveTix.VisualEvolutionLibrary
{
    public partial class DatosCliente_LabelGroupElementCollectionDialog : Form
    {
        /// <summary>
        /// Works on a copy of the edited list (a List of DatosCliente_LabelGroupElement), which the
        /// editor copies back only on OK.
        /// </summary>
        public DatosCliente_LabelGroupElementCollectionDialog(object value)
        {
            InitializeComponent();
            _seleccionados = new List<DatosCliente_LabelGroupElement>((List<DatosCliente_LabelGroupElement>)value);
            refreshView();
        }
    }
}
