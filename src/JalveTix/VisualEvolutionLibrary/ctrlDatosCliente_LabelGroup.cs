/*
 * Design-time editor for a list of DatosCliente_LabelGroupElement: a modal dialog edits a working
 * list, and a UITypeEditor opens it. Every add, remove or move changes _seleccionados and then
 * calls refreshView, which rebuilds both list boxes from that list, so list box rows always mirror
 * list indices. The editor shows the dialog through IWindowsFormsEditorService and, on OK, copies
 * the dialog's list into the property's own list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing;
using JalveTix.EvolutionLibrary.Models;
using JalveTix.VisualEvolutionLibrary.Base;

namespace JalveTix.VisualEvolutionLibrary
{
    public partial class DatosCliente_LabelGroupElementCollectionDialog : Form
    {
        /// <summary>
        /// Working list the dialog edits. Its order is the order of the selected list box, and the
        /// up/down handlers use list box indices directly as indices into it.
        /// </summary>
        private List<DatosCliente_LabelGroupElement> _seleccionados;
        /// <summary>
        /// Read by the editor after the dialog closes with OK to refill the edited property.
        /// </summary>
        public List<DatosCliente_LabelGroupElement> seleccionados
        {
            get { return _seleccionados; }
            set { _seleccionados = value; }
        }

        private System.ComponentModel.IContainer components = null;
        private Button btnOK;
        private ListBox lbAtributos;
        private ListBox lbElementosSeleccionados;
        private Button btnAñadir;
        private Button btnRemove;
        private Button btnUp;
        private Button btnDown;
        private Label labelAtributosDisponibles;
        private Label labelAtributosSeleccionados;
        private Button btnCancel;

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Each selected row's text is matched against an element whose AtributoCliente name equals
        /// it, and rows without a match are skipped. Only _seleccionados changes inside the loop;
        /// refreshView rebuilds both boxes afterwards.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            foreach(var strAtributoSeleccionado in lbElementosSeleccionados.SelectedItems)
            {
                DatosCliente_LabelGroupElement elem = _seleccionados.Find (v => v.AtributoCliente.ToString() == (string)strAtributoSeleccionado);
                if (elem != null)
                {
                    _seleccionados.Remove(elem);
                }
            }
            refreshView();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Selected rows are added in list order, then every AtributosCliente name not yet chosen,
        /// so an attribute never shows in both boxes. Clearing the boxes drops the current
        /// selection, which is why updateButtonsState runs last.
        /// </summary>
        private void refreshView ()
        {
            lbElementosSeleccionados.Items.Clear();
            lbAtributos.Items.Clear();
            foreach (var elem in _seleccionados)
                lbElementosSeleccionados.Items.Add(elem.ToString());

            foreach (string stringAtributoCliente in Enum.GetNames(typeof(AtributosCliente)))
            {
                AtributosCliente atributoCliente = (AtributosCliente)Enum.Parse(typeof(AtributosCliente), stringAtributoCliente);
                if (_seleccionados.Find(v => v.AtributoCliente == atributoCliente) == null)
                {
                    lbAtributos.Items.Add(stringAtributoCliente);
                }
            }
            updateButtonsState ();
        }

        /// <summary>
        /// Up is enabled only when exactly one row is selected and it is not the first; Down only
        /// when it is not the last. With three rows and the second selected, both are enabled; with
        /// several rows selected, both are disabled.
        /// </summary>
        private void updateButtonsState ()
        {
            if (lbElementosSeleccionados.SelectedItems.Count == 1)
            {
                
                if(lbElementosSeleccionados.SelectedIndex == 0)
                {
                    btnUp.Enabled = false;
                } else
                {
                    btnUp.Enabled = true;
                }
                
                if(lbElementosSeleccionados.SelectedIndex == lbElementosSeleccionados.Items.Count-1)
                {
                    btnDown.Enabled = false;
                } else
                {
                    btnDown.Enabled = true;
                }
            }
            else
            {
                btnUp.Enabled = false;
                btnDown.Enabled = false;
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido del método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.lbAtributos = new System.Windows.Forms.ListBox();
            this.lbElementosSeleccionados = new System.Windows.Forms.ListBox();
            this.btnAñadir = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.labelAtributosDisponibles = new System.Windows.Forms.Label();
            this.labelAtributosSeleccionados = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(429, 439);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lbAtributos
            // 
            this.lbAtributos.FormattingEnabled = true;
            this.lbAtributos.Location = new System.Drawing.Point(12, 31);
            this.lbAtributos.Name = "lbAtributos";
            this.lbAtributos.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbAtributos.Size = new System.Drawing.Size(200, 394);
            this.lbAtributos.TabIndex = 1;
            // 
            // lbElementosSeleccionados
            // 
            this.lbElementosSeleccionados.FormattingEnabled = true;
            this.lbElementosSeleccionados.Location = new System.Drawing.Point(304, 31);
            this.lbElementosSeleccionados.Name = "lbElementosSeleccionados";
            this.lbElementosSeleccionados.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbElementosSeleccionados.Size = new System.Drawing.Size(200, 394);
            this.lbElementosSeleccionados.TabIndex = 2;
            this.lbElementosSeleccionados.SelectedIndexChanged += new System.EventHandler((object sender, EventArgs e) =>
            {
               updateButtonsState();
            });
            // 
            // btnAñadir
            // 
            this.btnAñadir.Location = new System.Drawing.Point(244, 173);
            this.btnAñadir.Name = "btnAñadir";
            this.btnAñadir.Size = new System.Drawing.Size(21, 23);
            this.btnAñadir.TabIndex = 3;
            this.btnAñadir.Text = ">";
            this.btnAñadir.UseVisualStyleBackColor = true;
            this.btnAñadir.Click += new System.EventHandler((object sender, EventArgs e) =>
            {
                foreach (string atributoClienteAAñadir in lbAtributos.SelectedItems)
                {
                    AtributosCliente atributoCliente;

                    if (Enum.TryParse(atributoClienteAAñadir, out atributoCliente))
                    {
                        _seleccionados.Add(new DatosCliente_LabelGroupElement { AtributoCliente = atributoCliente });
                    }
                }
                refreshView();
            } );
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(244, 218);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(21, 23);
            this.btnRemove.TabIndex = 4;
            this.btnRemove.Text = "<";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(510, 31);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(50, 23);
            this.btnUp.TabIndex = 5;
            this.btnUp.Text = "Arriba ▲";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler((object sender, EventArgs e) => {
                updateButtonsState();
                if (lbElementosSeleccionados.SelectedItems.Count != 1)
                    return; // no debería pasar
                int index = lbElementosSeleccionados.SelectedIndex;
                if (index < 1 || index > lbElementosSeleccionados.Items.Count - 1)
                    return;
                DatosCliente_LabelGroupElement elem = _seleccionados[index];
                _seleccionados.RemoveAt(index);
                _seleccionados.Insert(index - 1, elem);
                refreshView();
                lbElementosSeleccionados.SelectedIndex = index - 1;
            } );
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(510, 60);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(50, 23);
            this.btnDown.TabIndex = 6;
            this.btnDown.Text = "Abajo ▼";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler((object sender, EventArgs e) =>
            {
                updateButtonsState();
                if (lbElementosSeleccionados.SelectedItems.Count != 1)
                    return; // no debería pasar
                int index = lbElementosSeleccionados.SelectedIndex;
                if (index < 0 || index > lbElementosSeleccionados.Items.Count - 2)
                    return;
                DatosCliente_LabelGroupElement elem = _seleccionados[index];
                _seleccionados.RemoveAt(index);
                _seleccionados.Insert(index + 1, elem);
                refreshView();
                lbElementosSeleccionados.SelectedIndex = index + 1;
            });
            // 
            // labelAtributosDisponibles
            // 
            this.labelAtributosDisponibles.AutoSize = true;
            this.labelAtributosDisponibles.Location = new System.Drawing.Point(9, 15);
            this.labelAtributosDisponibles.Name = "labelAtributosDisponibles";
            this.labelAtributosDisponibles.Size = new System.Drawing.Size(113, 13);
            this.labelAtributosDisponibles.TabIndex = 7;
            this.labelAtributosDisponibles.Text = "Atributos disponibles:";
            // 
            // labelAtributosSeleccionados
            // 
            this.labelAtributosSeleccionados.AutoSize = true;
            this.labelAtributosSeleccionados.Location = new System.Drawing.Point(301, 15);
            this.labelAtributosSeleccionados.Name = "labelAtributosSeleccionados";
            this.labelAtributosSeleccionados.Size = new System.Drawing.Size(129, 13);
            this.labelAtributosSeleccionados.TabIndex = 8;
            this.labelAtributosSeleccionados.Text = "Atributos seleccionados:";
            // 
            // btnOK
            // 
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnOK.Location = new System.Drawing.Point(335, 439);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "Aceptar";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // DatosCliente_LabelGroupElementCollectionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(572, 474);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.labelAtributosSeleccionados);
            this.Controls.Add(this.labelAtributosDisponibles);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAñadir);
            this.Controls.Add(this.lbElementosSeleccionados);
            this.Controls.Add(this.lbAtributos);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DatosCliente_LabelGroupElementCollectionDialog";
            this.Text = "DatosCliente_LabelGroupElementCollectionDialog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
    public class DatosCliente_LabelGroupElementCollectionEditor : System.Drawing.Design.UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }


        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Change notifications are raised even when no editor service is found and the value
            // comes back unchanged.
            context.OnComponentChanging();
            IWindowsFormsEditorService svc = null;
            if (provider != null)
                svc = provider.GetService(typeof(IWindowsFormsEditorService))
                         as IWindowsFormsEditorService;

            if (svc != null)
            {
                DatosCliente_LabelGroupElementCollectionDialog dlg = new DatosCliente_LabelGroupElementCollectionDialog(value);
                // On OK the original list instance is cleared and refilled, not replaced, so the
                // same object is returned. On cancel it is left as it was.
                if (svc.ShowDialog(dlg) == DialogResult.OK)
                {
                    ((List<DatosCliente_LabelGroupElement>)value).Clear();
                    ((List<DatosCliente_LabelGroupElement>)value).AddRange(dlg.seleccionados);
                }
            }
            context.OnComponentChanged();
            return value;
        }
    }
}
