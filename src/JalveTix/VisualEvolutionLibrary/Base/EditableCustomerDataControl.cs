/*
 * Abstract base for customer data controls whose value the user can edit. CreateChildControls
 * works out the value type and maximum length: string and 250 for additional data, otherwise the
 * Cliente property mapped from CustomerColumn. It then attaches a CustomValidator to wcValue, with
 * a message from ValidateExpression. saveKey writes the edited value back to the current customer,
 * either into DatosCliente under Key or into the mapped Cliente attribute converted by
 * ParseAtributoCliente, and it skips unchanged values. GetAtributoCliente maps a column name to an
 * AtributosCliente field name by its EnglishTranslation, ignoring case.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Windows.Forms.Design;
using JalveTix.EvolutionLibrary;
using JalveTix.EvolutionLibrary.ExtensionMethods;
using JalveTix.EvolutionLibrary.Models;
using JalveTix.VisualEvolutionLibrary.Converter;
using JalveTix.VisualEvolutionLibrary.Properties;

namespace JalveTix.VisualEvolutionLibrary.Base
{
    public abstract class EditableCustomerDataControl : CustomerDataControl, IDatoClienteComponent
    {
        /// <summary>
        /// Created with the control, so style set through ValidatorStyle before the child controls
        /// are built still applies to the validator.
        /// </summary>
        protected CustomValidator Validator = new CustomValidator();

        [NotifyParentProperty(true), 
        LocalizedDescription("ctlEditableCustomerDataControl_ValidatorStyle_Desc"), 
        DefaultValue((string)null), 
        Category("Styles"), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.Attribute)]
        public Style ValidatorStyle { get { return Validator.ControlStyle; } }

        protected override void CreateChildControls()
        {
            // The base call runs first because the steps below use wcValue and wcLabel.
            base.CreateChildControls();

            
            Type t;
            long MaxLen = 0;
            
            if(bAdditionalData)
            {
                t = typeof(string);
                MaxLen = 250;
            }
            else
            { 
                // If no field matches CustomerColumn, GetAtributoCliente returns null and
                // GetProperty(null) throws ArgumentNullException. The null check here catches only
                // a field name that has no same-named Cliente property.
                PropertyInfo p = typeof(Cliente).GetProperty(GetAtributoCliente(CustomerColumn));
                if(p == null)
                {
                    throw new Exception("La columna de cliente " + CustomerColumn + " no está definida en " + this.ID + ". No se puede añadir el validador Expression.");
                }            
                t = p.PropertyType;
                MaxLen = Cliente.PropertyMaxLen(GetAtributoCliente(CustomerColumn));                
            }            
            
            // The validator is added only when wcValue's type declares a validation property, such
            // as a TextBox; otherwise the control gets no validator.
            if (BaseValidator.GetValidationProperty(wcValue) != null)
            {
                Validator.ID = "vValue";
                Validator.ControlToValidate = wcValue.ID;
                Validator.EnableClientScript = true;
                // Red is applied only when no fore color was already set, for example through
                // ValidatorStyle.
                if (Validator.ForeColor.IsEmpty)
                    Validator.ForeColor = Color.Red;
                Validator.Text = "&nbsp;!";
                Validator.Style.Add(HtmlTextWriterStyle.Cursor, "help");                
                // The client function registered at the end of this method always returns true, so
                // the client-side check lets every value pass.
                Validator.ClientValidationFunction = "Validate";

                // Looked up by reflection, so a subclass that declares a ValidationGroup property
                // shares that group with both the validator and wcValue.
                if (GetType().GetProperty("ValidationGroup") != null)
                {
                    Validator.ValidationGroup = (string)GetType().GetProperty("ValidationGroup").GetValue(this, null);
                    if (wcValue.GetType().GetProperty("ValidationGroup") != null)
                        wcValue.GetType().GetProperty("ValidationGroup").SetValue(wcValue, GetType().GetProperty("ValidationGroup").GetValue(this, null), null);
                }

                ValidateExpression(t, MaxLen);
                // The error message is copied from the tooltip that ValidateExpression just set,
                // so both show the same text.
                Validator.ErrorMessage = Validator.ToolTip;
                
                Controls.Add(Validator);
                // Exposes MaxLen to client script as the expando ctlCustomerControlMaxLen on the
                // validator. Any ArgumentException from registration is ignored, and the validator
                // stays in place.
                try { ScriptManager.RegisterExpandoAttribute(Validator, Validator.ClientID, "ctlCustomerControlMaxLen", MaxLen.ToString(), false); }
                catch (ArgumentException) { }
                // Registered under the key "Validate" for this control type, so the stub is
                // emitted once per type on the page.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Validate", "function Validate(oSrc, args){ return true;}", true);
            }
        }

        protected string GetAtributoCliente(string CustomerColumn)
        {
            MemberInfo[] mFields = typeof(AtributosCliente).GetMembers();
             
            // Keeps only fields whose single EnglishTranslation matches CustomerColumn without
            // regard to case, and returns the field's name. For example, "PHONE" matches a field
            // whose translation is "phone". No match returns null; more than one match makes
            // SingleOrDefault throw InvalidOperationException.
            return
                (from m in (from m in mFields where m.MemberType == MemberTypes.Field select m)
                    where ((m.GetCustomAttributes(typeof(EnglishTranslationAttribute),false)).Cast<EnglishTranslationAttribute>()).SingleOrDefault()!= null 
                            && ((m.GetCustomAttributes(typeof(EnglishTranslationAttribute),false)).Cast<EnglishTranslationAttribute>()).SingleOrDefault().EnglishTranslation.ToLowerInvariant() == CustomerColumn.ToLowerInvariant()
                    select m).Select(m => { return m.Name; }).SingleOrDefault();
        }
        /// <summary>
        /// Sets only the validator's tooltip. MaxLen is a by-value copy, so the 250 assigned for
        /// dates changes the message but not the length registered for the client. Integers get two
        /// settings strings joined around MaxLen; other types format WC_MSG_NO_MAX_LEN with the
        /// label text and MaxLen.
        /// </summary>
        protected virtual void ValidateExpression(Type t, long MaxLen)
        {
            if (t == typeof(Int32) || 
                t == typeof(Int32?) ||
                t == typeof(Int64) ||
                t == typeof(Int64?))
                Validator.ToolTip = Settings.Default.WC_MSG_NO_MAX_LEN_EXPRESSION + MaxLen.ToString() + Settings.Default.WC_MSG_NO_MAX_LEN_EXPRESSION_2;
            else if( t == typeof(DateTime) ||
                t == typeof(DateTime?))
            {
                MaxLen = 250;
                Validator.ToolTip = string.Format(Settings.Default.WC_MSG_NO_MAX_LEN, wcLabel.Text, MaxLen);    
            }
            else
                Validator.ToolTip = string.Format(Settings.Default.WC_MSG_NO_MAX_LEN, wcLabel.Text, MaxLen);    
        }

        /// <summary>
        /// Reads the selected value for list controls and the text otherwise, then stores it only
        /// when it differs from the customer's current value.
        /// </summary>
        public virtual void saveKey()
        {
            Traces.Trace(ID + ")[" + GetType().Name + "](" + bAdditionalData.ToString() + ")[" + Key + "] guardando valor de la propiedad " + ((ITextControl)wcValue).Text + ".");
            string controlText = string.Empty;
            // For list controls the selected value is saved, otherwise the text.
            if (wcValue is ListControl)
                controlText = ((ListControl)wcValue).SelectedValue;
            else controlText = ((ITextControl)wcValue).Text;

            if (bAdditionalData)
            {
                // Equal values return early, so an unchanged field never triggers a write.
                if (controlText == EvolutionLibrary.Gestion.Cliente.DatosCliente[Key])
                    return;
                EvolutionLibrary.Gestion.Cliente.DatosCliente[Key] = controlText;
            }
            else
            {
                // Convert.ToString turns a null attribute into an empty string, so an empty field
                // matches an unset attribute and nothing is written.
                string sValue = Convert.ToString(EvolutionLibrary.Gestion.Cliente[GetAtributoCliente(CustomerColumn)]);

                if (controlText == sValue)
                    return;
                else
                    EvolutionLibrary.Gestion.Cliente[GetAtributoCliente(CustomerColumn)] = ParseAtributoCliente(GetAtributoCliente(CustomerColumn), controlText);
            }
        }

        protected virtual object ParseAtributoCliente(string AtributoCliente, string sValue)
        {
            // Converts text to the property's type; empty text clears a nullable property to null.
            // Parse failures throw FormatException to the caller.
            Type t = typeof(Cliente).GetProperty(AtributoCliente).PropertyType;
            // For example, "" for an int? property returns null. For a plain int it reaches
            // Convert.ToInt32(""), which throws FormatException.
            if (sValue == string.Empty && Nullable.GetUnderlyingType(t) != null)
                return null;
            object value;
            if (t == typeof(Int32) || t == typeof(Int32?))
                value = Convert.ToInt32(sValue);
            else if (t == typeof(Int64) || t == typeof(Int64?))
                value = Int64.Parse(sValue);
            else if (t == typeof(DateTime) || t == typeof(DateTime?))
                value = DateTime.Parse(sValue);
            else if (t == typeof(JalveTix.Types.TZ.TZShift))
            {
                // The time-zone types are not Nullable<T>, so the empty-text check above does not
                // cover them and empty text is turned into null here.
                if (sValue == "")
                    value = null;
                else
                    value = EvolutionLibrary.TZ_Factory.GetTZ(Int64.Parse(sValue));
                                    
            }
            else if (t == typeof(JalveTix.Types.TZ.TZCustomShift))
            {
                if (sValue == "")
                    value = null;
                else
                    value = EvolutionLibrary.TZ_Factory.GetCustomTZ(string.Empty, Int64.Parse(sValue));
                
            }            
            else
                value = sValue;
            return value;
        }
    }
}
