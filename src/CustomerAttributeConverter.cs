using System.Collections.Generic;
using System.ComponentModel;
using JalveTix.EvolutionLibrary.ExtensionMethods;
using JalveTix.EvolutionLibrary.Models;
using JalveTix.VisualEvolutionLibrary;
using JalveTix.VisualEvolutionLibrary.Base;
using JalveTix.VisualEvolutionLibrary.DatosParaLaTransaccion;
using JalveTix.VisualEvolutionLibrary.I18n;
using System;
using System.Linq.Expressions;

/// <summary>
/// Limits the customer attribute choices shown in the designer to those that make sense for the
/// control being edited.
/// </summary>
internal sealed class CustomerAttributeConverter : System.ComponentModel.StringConverter
{
	public override bool GetStandardValuesSupported(ITypeDescriptorContext e)
    {
        return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext e)
    {
        return true;
    }

    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext e)
    {
        if (e == null || e.Instance == null)
        {
            return new TypeConverter.StandardValuesCollection(new List<string>());
        }
        List<string> l;
        Type t = e.Instance.GetType();
        // For an actions object the list depends on the control that owns it, so the owner's type
        // is used instead.
        if (t == typeof(ControlDatosClienteActions))
        {
            t = ((ControlDatosClienteActions)e.Instance).Owner.GetType();
        }

        // Text and drop-down controls get every attribute except Default and the time zone, which
        // has its own control.
        if (t == typeof(DatosCliente_DropDownList) || t == typeof(DatosCliente_TextBox))
        {
            l = new List<string>(typeof(AtributosCliente).GetEnumNames());
            l.Remove(AtributosCliente.Default.ToString());
            //De momento ZONA_TIEMPO tendría que estar en un TZDropDownList
            l.Remove(AtributosCliente.ZONA_TIEMPO.ToString());
        }
        else if (t == typeof(DatosCliente_SelectorFecha) || t == typeof(DatosCliente_DatePicker))
        {
            l = new List<string>();
            l.Add(AtributosCliente.FECHA_NACIMIENTO.ToString());
            l.Add(AtributosCliente.FECHA_DE_ALTA.ToString());
        }
        else if (t == typeof(DatosCliente_TZDropDownList))
        {
            l = new List<string>();
            l.Add(AtributosCliente.ZONA_TIEMPO.ToString());
        }
        else
        {
            // Any other control type gets every attribute name, including Default and the time
            // zone.
            l = new List<string>(typeof(AtributosCliente).GetEnumNames());
        }

        // The localized extra-data entry always comes first, so even a filtered list offers it;
        // choosing it puts the control in extra-data mode.
        l.Insert(0, Localizer.GetString("ctlControlDatosCliente_AtributoCliente_Value"));

        return new TypeConverter.StandardValuesCollection(l);
    }

}
