/*
 * Exposes an inner Email_Editor as one expandable property object, with every property and method
 * forwarding to that editor, so reads and writes go straight to its state and no copy is kept
 * here. Object-valued members such as Headers, SmtpServer, Attachments, the two buttons and
 * Templates return the editor's own instances. Their Content serialization tells the designer to
 * persist their inner properties. View state passes through as well: TrackViewState, SaveViewState
 * and LoadViewState move the editor's state in and out of slot 0 of a one-item array.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Text;
using System.Web.UI;
using JalveTix.VisualEvolutionLibrary.Design;
using JalveTix.VisualEvolutionLibrary.Utils;

namespace JalveTix.VisualEvolutionLibrary.Base{
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class HcEmail_Editor : IStateManager{

        internal Email_Editor editor;
        bool _marked;

        public HcEmail_Editor(){ 
            // The nested initializer sets Visible on the CancelButton the editor already holds
            // rather than assigning a new button, so the cancel button starts visible.
            editor = new Email_Editor { CancelButton = { Visible = true } };
        }

        [Description(@"Propiedades de las cabeceras del correo (To, From, CC, Bcc, Subject).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        [PersistenceMode(PersistenceMode.Attribute)]
        public HeadersEmailEditor Headers{get{ return editor.Headers; } }

        [Description("Propiedades del servidor de correo SMTP.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        [PersistenceMode(PersistenceMode.Attribute)]
        public SmtpServer SmtpServer{get { return editor.SmtpServer; }}

        [Description("Propiedades de los adjuntos.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        [PersistenceMode(PersistenceMode.Attribute)]
        public Attachments Attachments { get { return editor.Attachments; } }

        [Description("Propiedades del botón que vuelve al visor.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        [PersistenceMode(PersistenceMode.Attribute)]
        public HcButton CancelButton{get { return editor.CancelButton; }}

        [DefaultValue(@"Contenido del correo.")]
        [Localizable(true)]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        public string Text{get { return editor.Text; }set{ editor.Text = value; }}
        
        [DefaultValue(null)]
        [Localizable(true)]
        [NotifyParentProperty(true)]
        [Browsable(false)]
        public Encoding SendBodyEncoding { get { return editor.SendBodyEncoding; } set { editor.SendBodyEncoding = value; } }

        [DefaultValue(null)]
        [Localizable(true)]
        [NotifyParentProperty(true)]
        [Browsable(false)]
        public Encoding SendSubjectEncoding { get { return editor.SendSubjectEncoding; } set { editor.SendSubjectEncoding = value; } }
        
        [DefaultValue(null)]
        [Localizable(true)]
        [NotifyParentProperty(true)]
        [Browsable(false)]
        public Encoding SendHeadersEncoding { get { return editor.SendHeadersEncoding; } set { editor.SendHeadersEncoding = value; } }

        [Description(@"Destino de la navegación cuando el correo se envía correctamente.")]
        [Category("Evolution")]
        [DefaultValue("")]
        [Editor(typeof(FilterUrlEditor), typeof(UITypeEditor))]
        [Localizable(true)]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        [UrlProperty]
        public string NavigateUrl { get { return editor.NavigateUrl; } set { editor.NavigateUrl = value; } }

        [LocalizedDescription(@"HcEmail_Editor_IsBodyHtml_Desc")]
        [DefaultValue(true)]
        [Localizable(true)]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        public bool IsBodyHtml { get { return editor.IsBodyHtml; } set { editor.IsBodyHtml = value; } }

        [Description(@"Archivo que contiene la firma del correo del correo.")]
        [Category("Evolution")]
        [DefaultValue("")]
        [Editor(typeof(FilterUrlEditor), typeof(UITypeEditor))]
        [Localizable(true)]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        public string SignatureFile { get { return editor.SignatureFile; } set { editor.SignatureFile = value; } }

        [DefaultValue(ToolbarLayouts.Email)]
        [Localizable(true)]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        public ToolbarLayouts ToolbarLayout { get { return editor.ToolbarLayout; } set { editor.ToolbarLayout = value; } }

        [Description("Propiedades del botón que envía.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        [PersistenceMode(PersistenceMode.Attribute)]
        public HcButton SendButton { get { return editor.SendButton; } }

        [Description("Propiedades de las plantillas.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        [PersistenceMode(PersistenceMode.Attribute)]
        public ResourcesList Templates { get { return editor.Templates; } }

        [Browsable(false)]
        public string LastErrorMessage { get { return editor.LastErrorMessage; } }

        [DefaultValue(EditorType.CKEditor)]
        [Localizable(true)]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        public EditorType EditorType { get { return editor.EditorType; } set { editor.EditorType = value; } }

        [Browsable(false)]
        public Control WYSIWYGControl { get { return editor.WYSIWYGControl; } }

        /// <summary>
        /// Each of these methods passes straight to the editor, so their effects and any exceptions
        /// are the editor's.
        /// </summary>
        public void SignatureFileLoad() { editor.SignatureFileLoad(); }

        /// <summary>
        /// Returns the editor's result unchanged; this wrapper adds no handling of its own.
        /// </summary>
        public bool Send() { return editor.Send(); }

        public void Cancel() { editor.Cancel(); }

        public void TemplateLoad(string item) { editor.TemplateLoad(item); }

        /// <summary>
        /// Returns empty so the object shows no text when converted to a string, as in a designer
        /// grid row.
        /// </summary>
        public override string ToString(){
            return string.Empty;
        }


        #region ViewState

        void IStateManager.LoadViewState(object state){
            if (state != null) {
                // The state is expected to be the one-item array built by SaveViewState, with the
                // editor's state in slot 0; a null slot leaves the editor untouched.
                var states = (object[])state;
                if (states[0] != null) {
                    if (editor != null)
                        ((IStateManager)editor).LoadViewState(states[0]);
                }
            }
        }
        Object IStateManager.SaveViewState() {
            var state = new object[1];
            // Always returns a one-item array, even when the editor's state is null, so the layout
            // LoadViewState reads stays fixed.
            state[0] = this.editor != null ? ((IStateManager)this.editor).SaveViewState() : null;
            return state;
        }
        void IStateManager.TrackViewState() {
            // _marked only answers IsTrackingViewState, because the state being tracked lives in
            // the editor.
            _marked = true;
            if (editor != null)
                ((IStateManager) editor).TrackViewState();
        }
        bool IStateManager.IsTrackingViewState {
            get { return _marked; }
        }

        #endregion
        
    }
}
