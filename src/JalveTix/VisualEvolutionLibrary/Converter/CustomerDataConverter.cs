using System;
using JalveTix.EvolutionLibrary.ExtensionMethods;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using JalveTix.EvolutionLibrary.Models;
using JalveTix.VisualEvolutionLibrary.Base;
using JalveTix.VisualEvolutionLibrary;
using JalveTix.VisualEvolutionLibrary.I18n;
using JalveTix.EvolutionLibrary.ControlsGenerics;
using System.Linq;
namespace JalveTix.VisualEvolutionLibrary.Converter
{
    /// <summary>
    /// Property-grid dropdown listing the customer-record fields that fit the control being edited;
    /// only listed values can be chosen.
    /// </summary>
    internal sealed class CustomerDataConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        // Adds a dropdown
        // Override StandardValuesSupported to return true if you want to 

        // Disallows arbitrary values in the property grid, unless you override IsValid()
        // Override GetStandardValuesExclusive to return true if you want to 

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        // Returns a heap of available values
        // Override GetStandardValues() and return a StandardValuesCollection of available values.

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<string> items = null;

            // Returns an empty list when there is no instance to inspect, such as when nothing is
            // selected.
            if (context == null || context.Instance == null)
            {
                return new StandardValuesCollection(new List<string>());
            }

            Type type = context.Instance.GetType();

            // When the grid is showing the smart-tag panel, the fields are chosen by the type of
            // the underlying control, not by the panel's own type.
            if (type == typeof(CustomerDataControlActions))
            {
                type = ((CustomerDataControlActions)context.Instance).Control.GetType();
            }

            if (type == typeof(CustomerData_DropDownList) || type == typeof(CustomerData_TextBox))
            {
                // Lists the English names of every AtributosCliente field that has an
                // EnglishTranslationAttribute; fields without one are skipped, and a field with
                // two would make SingleOrDefault throw.
                items = typeof(AtributosCliente).GetMembers().Where(
                            mi => mi.MemberType == MemberTypes.Field).Select(mi => mi.GetCustomAttributes(
                                typeof(EnglishTranslationAttribute), false).Cast<EnglishTranslationAttribute>().SingleOrDefault()).
                                Where(translation => translation != null).Select(translation => translation.EnglishTranslation).ToList<string>();

                //CustomFieldData
                items.Remove(AtributosCliente.Custom.EnglishTranslation());
                // Custom and TimeZone are removed for list and text boxes; time zone is offered
                // only by the dedicated time-zone dropdown.
                items.Remove(AtributosCliente.TimeZone.EnglishTranslation());
            }
            else if (type == typeof(CustomerData_DatePicker))
            {
                // Date pickers get only the two date fields.
                items = new List<string>();
                items.Add(AtributosCliente.BirthDate.EnglishTranslation());
                items.Add(AtributosCliente.ExpDate.EnglishTranslation());
            }
			else if (type == typeof(CustomerData_TZDropDownList))
			{
				items = new List<string>();
				items.Add(AtributosCliente.TimeZone.EnglishTranslation());
			}

            else
            {
                // Any other control type gets every translated field, including Custom and
                // TimeZone.
                items = typeof(AtributosCliente).GetMembers().Where(mi => mi.MemberType == MemberTypes.Field).Select(mi => mi.GetCustomAttributes(typeof(EnglishTranslationAttribute), false).Cast<EnglishTranslationAttribute>().SingleOrDefault()).Where(translation => translation != null).Select(translation => translation.EnglishTranslation).ToList<string>();
            }

            // The localized extra-data entry always comes first, ahead of the field names; choosing
            // it puts the control in extra-data mode.
            items.Insert(0, Localizer.GetString("ctlCustomerDataControl_Static_CustomerColumn_AddDataField"));

            return new StandardValuesCollection(items);
        }
    }
}
