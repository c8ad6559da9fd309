/*
 * Builds the fixed list of customer-attribute names that a property grid offers for a
 * customer-data control, filtered by the kind of control being edited. Both flags return true, so
 * the grid shows a drop-down and accepts only listed entries. GetStandardValues finds the control
 * type, going through the owner when the instance is a ControlDatosClienteActions. It then picks a
 * subset of AtributosCliente names and puts a localized entry in front.
 */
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

internal sealed class CustomerAttributeConverter : System.ComponentModel.StringConverter
{
	/// <summary>
	/// True makes the grid show the drop-down filled by GetStandardValues.
	/// </summary>
	public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
        return true;
    }

    /// <summary>
    /// True limits input to those listed values, so typed free text is rejected.
    /// </summary>
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
        return true;
    }

    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
        // Without an instance there is no control type to filter by, so the list is empty, without
        // even the localized entry.
        if (context == null || context.Instance == null)
        {
            return new TypeConverter.StandardValuesCollection(new List<string>());
        }
        List<string> names;
        Type type = context.Instance.GetType();
        // The actions object is filtered by its owning control's type, so both offer the same
        // names.
        if (type == typeof(ControlDatosClienteActions))
        {
            type = ((ControlDatosClienteActions)context.Instance).Owner.GetType();
        }

        if (type == typeof(DatosCliente_DropDownList) || type == typeof(DatosCliente_TextBox))
        {
            // A text box or drop-down gets every enum name except Default and ZONA_TIEMPO.
            names = new List<string>(typeof(AtributosCliente).GetEnumNames());
            names.Remove(AtributosCliente.Default.ToString());
            //De momento ZONA_TIEMPO tendría que estar en un TZDropDownList
            names.Remove(AtributosCliente.ZONA_TIEMPO.ToString());
        }
        else if (type == typeof(DatosCliente_SelectorFecha) || type == typeof(DatosCliente_DatePicker))
        {
            names = new List<string>();
            names.Add(AtributosCliente.FECHA_NACIMIENTO.ToString());
            names.Add(AtributosCliente.FECHA_DE_ALTA.ToString());
        }
        else if (type == typeof(DatosCliente_TZDropDownList))
        {
            names = new List<string>();
            names.Add(AtributosCliente.ZONA_TIEMPO.ToString());
        }
        else
        {
            // Any other type gets every enum name, Default included.
            names = new List<string>(typeof(AtributosCliente).GetEnumNames());
        }

        // The localized extra-data entry always comes first, so even a filtered list offers it;
        // choosing it puts the control in extra-data mode.
        names.Insert(0, Localizer.GetString("ctlControlDatosCliente_AtributoCliente_Value"));

        return new TypeConverter.StandardValuesCollection(names);
    }

}
