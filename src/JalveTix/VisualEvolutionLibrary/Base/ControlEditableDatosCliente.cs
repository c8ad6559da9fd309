/*
 * Adds editing and validation to customer-data controls. While the child controls are created, it
 * finds the type and maximum length of the bound value, wires a CustomValidator to the value
 * control and registers the client-side script it calls. saveKey later writes the edited value
 * back to the current customer. In extra-value mode the value is a string of up to 250 characters
 * stored under Clave in the customer's extra data. Otherwise the named Cliente property is found
 * by reflection for its type, Cliente.PropertyMaxLen gives its length, and ParseAtributoCliente
 * converts the posted string into that type.
 */
using System;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Drawing;
using System.ComponentModel;

using JalveTix.Types.TZ;
using JalveTix.EvolutionLibrary;
using JalveTix.EvolutionLibrary.Models;
using JalveTix.EvolutionLibrary.Platform;
using static JalveTix.EvolutionLibrary.Gestion;
using JalveTix.VisualEvolutionLibrary.I18n;
using JalveTix.VisualEvolutionLibrary.Properties;

namespace JalveTix.VisualEvolutionLibrary.Base
{
    /// <summary>
    /// Base class for DataClienteControls that are editable enabling validators and label to be editted.
    /// </summary>
    public abstract class ControlEditableDatosCliente : ControlDatosCliente, IDatoClienteComponent
    {

        /// <summary>
        /// Validator for on the client controls.
        /// </summary>
        protected CustomValidator Validator = new CustomValidator();


        /// <summary>
        /// Obtiene las propiedades de estilo para el validador para el control actual
        /// </summary>
        [LocalizedDescription("ctlControlEditableDatosCliente_ValidatorStyle_Desc")]
        [PersistenceMode(PersistenceMode.Attribute)]
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Styles")]
        [DefaultValue( null )]
        public Style ValidatorStyle
        {
            // There is no setter because the validator's own style object is returned. Changes
            // made through this property, or persisted into markup, change how the validator
            // renders.
            get
            {
                return Validator.ControlStyle;
            }
        }


        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            // t and MaxLen describe the bound value. Both are passed to ValidateExpression, and
            // MaxLen is also sent to the client as an expando.
            Type t;
            long MaxLen = 0;

            // An extra value has no Cliente property to inspect, so it is treated as a string
            // capped at 250 characters.
            if (bDatoAdicional)
            {
                t = typeof(string);
                MaxLen = 250;
            }
            else
            {
                // The base class makes the same check. It is repeated here because the property's
                // type is needed below to pick the validation message.
                PropertyInfo pi = typeof(Cliente).GetProperty(AtributoCliente);
                if (pi == null)
                {
                    throw new Exception("Los datos y atributos del cliente establecidos están mal: " + AtributoCliente
                        + " en control: " + this.ID + ".");
                }
                t = pi.PropertyType;
                // For a property, the length limit comes from PropertyMaxLen instead of the fixed
                // 250 used for extra values.
                MaxLen = Cliente.PropertyMaxLen(AtributoCliente);
            }


            // GetValidationProperty returns null when the value control has no property marked for
            // validation. In that case no validator and no script are added, because ASP.NET
            // rejects a ControlToValidate that points at such a control.
            if (BaseValidator.GetValidationProperty(this.wcValue) != null)
            {
                Validator.ID = "Validator";
                // ControlToValidate takes the server ID, so wcValue must already have its ID from
                // the base CreateChildControls when this line runs.
                Validator.ControlToValidate = this.wcValue.ID;
                Validator.EnableClientScript = true;
                // Red is only a fallback. A colour already set through ValidatorStyle or markup is
                // kept.
                if (Validator.ForeColor.IsEmpty)
                {
                    Validator.ForeColor = System.Drawing.Color.Red;
                }
                Validator.Text = "*";
                Validator.Style.Add(HtmlTextWriterStyle.Cursor, "help");
                // Client-side checks call ValidationCompare, which the script block registered
                // below defines.
                Validator.ClientValidationFunction = "ValidationCompare";

                //Se setea el mismo grupo de validadcion que, lógicamente si el control tiene propiedad de grupo, por supuesto debe heredada 
                if (this.GetType().GetProperty("ValidationGroup") != null)
                {
                    // The validation group is read by reflection because only some derived
                    // controls declare it. Copying it to both the validator and the value control
                    // keeps them in one group, so a button of that group triggers this check.
                    this.Validator.ValidationGroup = (string)this.GetType().GetProperty("ValidationGroup").GetValue(this, null);

                    if (wcValue.GetType().GetProperty("ValidationGroup") != null)
                    {
                        wcValue.GetType().GetProperty("ValidationGroup").SetValue(wcValue, this.GetType().GetProperty("ValidationGroup").GetValue(this, null), null);
                    }
                }

                // This call must come before ErrorMessage is copied from ToolTip, because
                // ValidateExpression sets the tooltip.
                this.ValidateExpression(t, MaxLen);

                Validator.ErrorMessage = Validator.ToolTip;
                // The validator is added as a child after it is fully configured, so it renders
                // next to the label and value controls.
                this.Controls.Add(Validator);

                //Se registra el control (no midiendo la exepcion si es que ya estuviera registrado)
                try
                {
                    // Attaches MaxLen to the validator's client object as an expando named Clave.
                    // An ArgumentException from this call is ignored, and the validator stays
                    // added either way.
                    ScriptManager.RegisterExpandoAttribute(
                        this.Validator,
                        this.Validator.ClientID,
                        "Clave",
                        MaxLen.ToString(),
                        false);
                }
                catch (ArgumentException)
                {
                }

                // Registered with this.GetType() and the key "ValidationCompare", so the block is
                // emitted once per page for each derived control type, however many instances
                // there are. The final true makes the script manager wrap it in script tags.
                // Inside, checkbox states become the strings 'True' or 'False' before they are
                // compared. The WC_MSG_NO_MAX_LEN setting is spliced into the script as a quoted
                // JavaScript string.
                ScriptManager.RegisterClientScriptBlock(
                    this,
                    this.GetType(),
                    "ValidationCompare",
                    @" function areValuesDifferent(val1, val2) {return val1.value!=val2.value;}
						CompararToValidador = function(val1) { 
							var val2;
							if (val2 = document.getElementById(val1.ControlToCompare)) {
								if (	
										(
											(val2.tagName.toLowerCase() == 'input')
											&& (val2.type.toLowerCase() =='checkbox')
											&& (val2.attributes('rgType'))
											&& (val2.attributes('rgType').value.toLowerCase() =='input')
											&& (val2.rows.length>0)
											&& (val2.rows[0].cells.length>0)
										)
										||	
										(
											(val2.name)
											&& (val2.name.indexOf('EvolutionControlTZ')>-1)
											&& (val2.options)
										)
									)
								{
									val2 = getInputCheckBox(val2);
								}
							//alert(val2.tagName.toLowerCase());//========================
								if( (val2.tagName.toLowerCase() == 'input')&&(val2.type.toLowerCase() =='checkbox') ) {
									switch (val2.checked)
									{
										case true:
										{val2.value ='True'; val2.text ='True';break;} 
										default:
										{val2.value ='False'; val2.text='False'; break;} 
									}
								}
								if( (val2.tagName.toLowerCase() == 'label')||(val2.tagName.toLowerCase() == 'span') ) {
									switch (val2.innerHTML.toLowerCase())
									{
										case 'true':
										{val2.value =val2.innerHTML; val2.text =val2.innerHTML;break;}
										case 'false':
										{val2.value =val2.innerHTML; val2.text =val2.innerHTML;break;}
									}
								}
							//alert( val1.ControlToCompare+' '+ val1.value+' '+val2.value);//===================================
								if (val1.value == val2.value) {
									if(document.getElementById(val1.ValidateControl).attributes['style']) document.getElementById(val1.ValidateControl).attributes['style'].value ='display:inline';
									val1.isvalid=false; 
									val1.focus();
									val1.text ='true';
									val1.value =true;
									
if( (!(val1.ControlToValidate.toLowerCase().indexOf('maskededitextender')>-1)) && (val1.ControlToValidate.toLowerCase().indexOf('datevalidator')<0))
{
  if (val1.ControlToValidate.indexOf('$')>0)
    {
		document.getElementById(val1.ControlToValidate.replace(/\$[^$]*$/, '$' + val1.ControlToValidate.substr(1, val1.ControlToValidate.indexOf('$') - 1) + 'CustomDropDownControl$cbTZ' ) ).disabled=false;
	}
	else
	{
		document.getElementById(val1.ControlToValidate ).focus();
	}
}
									
									return;
								} else {
									if(document.getElementById(val1.ValidateControl).attributes['style']) document.getElementById(val1.ValidateControl).attributes['style'].value ='display:none';
									val1.isvalid=true; 
									return;
								}
							}
							val1.isvalid=true; 
						}
						function changeTextCheckBox(txt) {
							if(txt.parentNode.childNodes.length>1 && txt.parentNode.childNodes[1])
							{
								var child= txt.parentNode.childNodes[1]; 
							    if(child.value)
							    if(child.value.toLowerCase()=='true') child.text='True'; else child.text='False'; 
							}
						}
						function getInputCheckBox(clc) {
							if( (clc.tagName.toLowerCase() == 'input')
							  && (clc.type.toLowerCase() =='checkbox')
							  && (clc.attributes('rgType'))
							  && (clc.attributes('rgType').value.toLowerCase() =='input')
							  && (clc.rows.length>0)
							  && (clc.rows[0].cells.length>0)
							  )
						    {
								//alert( clc.rows[0].cells[0].innerHTML );
								for( var child1 in clc.rows[0].cells[0].childNodes )
								{
									if(clc.rows[0].cells[0].childNodes[child1].tagName.toLowerCase()=='table')
									{
										clc = clc.rows[0].cells[0].childNodes[child1].rows[0].cells[0].childNodes[0]; 
										return clc; 
									}
								}  
						    }
							else if
							( (clc.name)
							  && (clc.name.indexOf('EvolutionControlTZ')>-1)
							  && (clc.options)
							  )
						    {
								//Retocando los controles Country y provincia generarán el siguiente html:
								//td>input id='123_EvolutionControlTZ11' onpropertychange='changeTextCheckBox(this)' />span
					            for( var child1 in document.getElementById(clc.id).parentNode.childNodes ) 
								{ 
									if ( (document.getElementById(clc.id).parentNode.childNodes[child1].tagName.toLowerCase()=='span') && document.getElementById(clc.id).parentNode.childNodes[child1].id)
									{
										
									    document.getElementById(document.getElementById(clc.id).parentNode.childNodes[child1].id).text=document.getElementById(clc.id).options[document.getElementById(clc.id).options.selectedIndex].text; 
										clc = document.getElementById(clc.id).parentNode.childNodes[child1];
									} 
								}
							}
							return clc;
						}
						
						function ValidationCompare(oSrc, args){ 
							var val1;
							if (	
								(
									(  (!(oSrc.attributes('ValidarTextoSensible')!=null)) || (oSrc.attributes('ValidarTextoSensible')==null) || oSrc.attributes('ValidarTextoSensible') && (oSrc.attributes('ValidarTextoSensible').value =='false')  )&&
									((val1 = document.getElementById(oSrc.ControlToValidate)) 
									&& 
									(	
										(
											(val1.tagName.toLowerCase() == 'input')
											&& (val1.type.toLowerCase() =='checkbox')
											&& (val1.attributes('rgType'))
											&& (val1.attributes('rgType').value.toLowerCase() =='input')
											&& (val1.rows.length>0)
											&& (val1.rows[0].cells.length>0)
										)
										||	
										(
											(val1.name)
											&& (val1.name.indexOf('EvolutionControlTZ')>-1)
											&& (val1.options)
										)
									))
								)
							  )
							{
								val1 = getInputCheckBox(val1);
							}
							
							if( (val1.tagName.toLowerCase() == 'input')&&(val1.type.toLowerCase() =='checkbox') ) {
								oSrc.value = 'False';
								args.IsValid = true;
								switch (val1.checked)
								{
									case true:
									{args.Value ='True';val1.value ='True'; val1.text ='True';break;} 
									default:
									{val1.value ='False'; val1.text='False'; break;} 
								}
							}
							if( (val1.tagName.toLowerCase() == 'input') && val1.value=='' ) 
							{ oSrc.ErrorMessage='" + Settings.Default.WC_MSG_NO_MAX_LEN + @"'; oSrc.ClaveNum = '';}
							if (!(oSrc.attributes('ValidarTextoSensible')!=null)) {
								if(document.getElementById(oSrc.ControlToValidate).attributes['style'])	document.getElementById(oSrc.ControlToValidate).attributes['style'].value = 'display:inline';
								document.getElementById(oSrc.ControlToValidate).focus(); args.IsValid = false; return;
							} else if (!(oSrc.attributes('ValidarTextoSensible'))||(oSrc.attributes('ValidarTextoSensible') && (oSrc.attributes('ValidarTextoSensible').value =='false'))) {
								window.document.forms[0].action+='#'+oSrc.ControlToValidate; window.document.forms[0].submit(); args.IsValid = false;  return;
							} else if(document.getElementById(oSrc.ControlToValidate).attributes['style']) document.getElementById(oSrc.ControlToValidate).attributes['style'].value = 'display:none';
							
							
							var atributo = false;atributo = eval(oSrc.attributes('ValidarTextoSensible'));
							if(atributo){ args.IsValid = true; return; }
							
							var control;
							if (control = document.getElementById(oSrc.ControlToValidate)) {
								if (control.attributes('ClaveNum') && (control.attributes('ClaveNum').value != '')) {
									if ((control.attributes('ClaveNum').value == ' ') || (control.attributes('ClaveNum').value == '')) {args.IsValid = false; return; }
									var clave = control.attributes('ClaveNum').value ;
									var txt;
									txt = control.value;
									if(control.innerHTML) txt = control.innerHTML;
if( (!(control.id.toLowerCase().indexOf('maskededitextender')>-1)) && (oSrc.id.toLowerCase().indexOf('datevalidator')<0))
{
  if (control.id.indexOf('$')>0)
    {document.getElementById(control.id.replace(/\$[^$]*$/, '$' + control.id.substr(1, control.id.indexOf('$') - 1) + 'CustomDropDownControl$cbTZ' ) ).disabled=false;}
}
									if (control.attributes('AcceptDateTime') && (control.attributes('AcceptDateTime').value.toLowerCase() == 'true')) {	
										if (clave.length == 5) { 
											clave = eval(clave); 
											var auxmins = (txt.substring(txt.length - 1, txt.length) == 'h') ? 0 : 30;
											txt = getFullDate(txt, txt.substring(0, 2) + ':' + auxmins);
											var midnight = GetIsDateMidnight(txt); 
											if (midnight) 
											{ 
												txt = GetAddDateInfoToMidnightDate(txt); 
												localDate = new Date(	txt);	
													UTCDate = new Date(	localDate.getUTCFullYear(), localDate.getUTCMonth(), localDate.getUTCDate(),	localDate.getUTCHours(), localDate.getUTCMinutes(), localDate.getUTCSeconds()	);	
									    } 
											step = clave / 166;
											if (step < 1.3) localDate.setMinutes(UTCDate.getUTCMinutes()); else localDate.setMinutes(UTCDate.getUTCMinutes() + 30);
											localDate.setSeconds(UTCDate.getUTCSeconds());
											localDate.setHours(Math.floor((clave - 1) / 166) + 7);
											txt = GetRemoveDateInfoFromMidnightDate(localDate.toString()); 
											control.innerHTML = GetClearFechaHora(txt ,control.Format);
										}
									} else { 
										args.IsValid = CompararClavesObjeto(clave, txt);
									}
									if (args.IsValid) {
										document.getElementById(oSrc.ValidateControl).attributes['style'].value = 'display:none';
									} else {
										document.getElementById(oSrc.ValidateControl).attributes['style'].value = 'display:inline';
									}	return;
								}
							}
							args.IsValid = true;
						}
						   function ValidationCompareSensibleText(oSrc, args)
						   {
						     var evtSenderCtl
						     
						     if (evtSenderCtl = document.getElementById(oSrc.controltovalidate))
							  {
							    if( evtSenderCtl.options) 
								 {
							   	   evtSenderCtl.options[evtSenderCtl.options.selectedIndex].text = 'EvolutionZaltevan'; 
								   evtSenderCtl.options[evtSenderCtl.options.selectedIndex].value = 'EvolutionZaltevan';  
								 }else{
							      evtSenderCtl.innerHTML = 'EvolutionZaltevan'; 
 							     }
							  }
						   }
						",
                    true
                );
            }

        }


        /// <summary>
        /// Picks the validator's tooltip from the value's type. Int and long types, nullable or
        /// not, get the numeric message concatenated around MaxLen. Dates always report 250. Any
        /// other type reports the label text and MaxLen through WC_MSG_NO_MAX_LEN. Derived controls
        /// may override this method, and CreateChildControls copies the resulting tooltip into
        /// ErrorMessage.
        /// </summary>
        protected virtual void ValidateExpression(Type t, long MaxLen)
        {
            if ((t == typeof(int)) || (t == typeof(int?)) || (t == typeof(long)) || (t == typeof(long?)))
            {
                Validator.ToolTip = Settings.Default.WC_MSG_NO_MAX_LEN_EXPRESSION + MaxLen +
                    Settings.Default.WC_MSG_NO_MAX_LEN_EXPRESSION_2;
            }
            else if ((t == typeof(DateTime)) || (t == typeof(DateTime?)))
            {
                // Only the local copy changes. The caller's MaxLen, which is still sent to the
                // client as the Clave expando, keeps its value, for example PropertyMaxLen's
                // result.
                MaxLen = 250;
                // wcLabel.Text is read here, so the label must already carry its text; the label
                // text and the length are the two format arguments.
                Validator.ToolTip = String.Format(Settings.Default.WC_MSG_NO_MAX_LEN, wcLabel.Text, MaxLen);
            }
            else
            {
                // Strings, booleans, shifts and any other type share this message. For an extra
                // value, MaxLen is 250.
                Validator.ToolTip = String.Format(Settings.Default.WC_MSG_NO_MAX_LEN, wcLabel.Text, MaxLen);
            }

        }


		/// <summary>
		/// Writes the control's current value back to the customer: a list control gives its
		/// selected value, and any other value control gives its text. When the value equals what
		/// is already stored, the method returns without assigning, so unchanged fields never reach
		/// the customer's setters. Extra values are stored as plain strings under Clave, while
		/// named properties are converted by ParseAtributoCliente first.
		/// </summary>
		public virtual void saveKey()
		{
			
			Traces.Trace(this.ID + " " + this.GetType().Name + " saveKey 1:" + bDatoAdicional + ", 2:" + Clave + ", 3:" + ((ITextControl)this.wcValue).Text);

			string sValor = string.Empty;
			if( this.wcValue is ListControl )
			{
				// For a list, the selected value is used rather than the shown text, because
				// OnPreRender also selects items by value.
				sValor = ( (ListControl)this.wcValue ).SelectedValue;
			}
			else
			{
				sValor = ((ITextControl)this.wcValue).Text;
			}

			if( this.bDatoAdicional )
			{
				// Compares with the stored extra value under the same key; when they are equal,
				// nothing is written.
				if (sValor == Cliente.DatosCliente[Clave])
				{
					return;
				}
				Cliente.DatosCliente[ this.Clave ] = sValor;
			}
			else
			{
				// Compares with the string form of the current property value. For example, an int
				// property holding 5 and a posted "5" match, so nothing is assigned.
				if (sValor == Convert.ToString(Cliente[AtributoCliente])) return;
				// The attribute name is used both to look up the property's type in
				// ParseAtributoCliente and as the customer indexer's key.
				Cliente[ this.AtributoCliente ] = ParseAtributoCliente( this.AtributoCliente, sValor );
			}
			
		}


        /// <summary>
        /// Parses sValue in order to save it to the AtributoCliente.
        /// </summary>
        /// <param name="AtributoCliente">Name of the property that this parses</param>
        /// <param name="sValue">Value sent by the client control in string representation.</param>
        /// <returns>Returns the object which will be saved to the property in the AtributoCliente field specified in the control</returns>
        protected virtual object ParseAtributoCliente( string AtributoCliente, string sValue )
        {
            // An empty string clears a nullable numeric or date property to null; for the other
            // numeric and date types it cannot be converted and throws.
            Type t = typeof( Cliente ).GetProperty( AtributoCliente ).PropertyType;
            // Nullable.GetUnderlyingType is non-null only for Nullable<T>, so a string property
            // still receives the empty string through the final branch.
            if( sValue == string.Empty && Nullable.GetUnderlyingType( t ) != null ) return null;
            object o;
            if( ( t == typeof( Int32 ) ) || ( t == typeof( Int32? )))
            {
                // Non-numeric text throws FormatException, and a number outside the type's range
                // throws OverflowException, for example "3000000000" for an Int32. Either
                // exception leaves the property unassigned.
                o = Convert.ToInt32( sValue );
            }
            else if (t == typeof(Int64)|| ( t == typeof( Int64? ) ))
            {
                // long.Parse is used for both Int64 and Int64?, so an empty string reaches this
                // line only for the non-nullable type and throws.
                o = long.Parse( sValue );
            }
            else if (t == typeof(DateTime)|| ( t == typeof( DateTime? ) ))
            {
                // DateTime.Parse reads the text with the current thread culture, so the posted
                // date must use that culture's format.
                o = DateTime.Parse( sValue );
            }
            else if( t == typeof( TZShift ) )
            {
                // This marker value, or the empty choice "-1" of the time-zone list, clears the
                // shift to null; any other value must be a numeric id.
                if( sValue == "EvolutionControlTZNameDefaultValue" || sValue == "-1" )
                    o = null;
                else
                    o = TZ_Factory.GetTZ( long.Parse( sValue ) );
            }
            else if( t == typeof( TZCustomShift ) )
            {
                // Uses the same clearing rule as TZShift. Any other value is parsed as a long and
                // passed to GetCustomTZ after an empty string.
                if( sValue == "EvolutionControlTZNameDefaultValue" || sValue == "-1" )
                    o = null;
                else
                    o = TZ_Factory.GetCustomTZ( string.Empty, long.Parse( sValue ) );
            }
            else
            {
                // Any other property type, including string, receives the posted text unchanged.
                o = sValue;
            }
            // null is returned for cleared nullable values and shifts, so saveKey assigns null to
            // the property.
            return o;
        }


    } //ControlEditableDatosCliente
}
