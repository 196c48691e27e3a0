/*
 * A topmost progress window with a title line, a message log that grows line by line, and a
 * ProgressControl. Callers update it either through SetTitle, SetMessage and ClearMessage, which
 * run their changes on the form's thread with Invoke, or by sending window message 32769 to the
 * form. WndProc passes that message either to CommonFunctions.ProgressMessage together with the
 * message box, or unchanged to the progress control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonResources.Properties;
using CommonResources;
using System.Resources;
using System.Reflection;

namespace ProgressForm
{
    public partial class ProgressForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox textBoxMessage;

        private System.Windows.Forms.TextBox textBoxTitleProgress;

        private CommonComponents.ProgressControl progressControl;

        public ProgressForm()
        {
            InitializeComponent();

            // Empties any text the designer resources may have set, so SetMessage starts appending
            // to an empty log.
            textBoxMessage.Text = "";
        }

        private void ProgressForm_Shown(object sender, EventArgs e)
        {
            // Check the StartPosition property and set
            // Control.Parent.Location.
            if (StartPosition == FormStartPosition.CenterScreen | StartPosition == FormStartPosition.CenterParent)
            {
                // Centering happens only when Parent is set; for a top-level form Parent is null
                // and the position from StartPosition stands. Example: a parent of 800x600 and a
                // form of 400x200 give (200, 200).
                if (Parent != null)
                    Location = new Point((Parent.Width - Width) / 2, (Parent.Height - Height) / 2);
            }
            BringToFront();
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 32769:
                    {
                        // A wParam of 4 or 3 goes to ProgressMessage with the message box; any
                        // other wParam is forwarded with the same message number and parameters.
                        // All other messages take the normal path through base.WndProc.
                        if ((int)m.WParam == 4 | (int)m.WParam == 3)
                        {
                            new CommonFunctions().ProgressMessage(m, null, null, textBoxMessage);
                        }
                        else
                        {
                            new CommonFunctions().SendMessage(progressControl.Handle,
                                (uint)m.Msg,
                                m.WParam,
                                m.LParam);
                        }

                        break;
                    }

                default:
                    {
                        base.WndProc(ref m);
                        break;
                    }
            }
        }

        // Set title text of progress form
        public void SetTitle(string Text)
        {
            this.Invoke(new MethodInvoker(delegate
            {
                textBoxTitleProgress.Text = Text;
            }));
            // Called on the UI thread during long work, DoEvents lets the new title paint before
            // the caller goes on.
            Application.DoEvents();
        }

        public void SetMessage(string Text)
        {
            // Appends the text and a line break, then focuses the box, moves the caret to the end
            // and scrolls to it, so the newest line stays in view.
            this.Invoke(new MethodInvoker(delegate
            {
                textBoxMessage.Text += Text + Environment.NewLine;
            }));
            this.Invoke(new MethodInvoker(delegate
            {
                textBoxMessage.Focus();
            }));
            this.Invoke(new MethodInvoker(delegate
            {
                textBoxMessage.SelectionStart = textBoxMessage.Text.Length;
            }));
            this.Invoke(new MethodInvoker(delegate
            {
                textBoxMessage.ScrollToCaret();
            }));
            Application.DoEvents();
        }

        public void ClearMessage()
        {
            // Unlike the two setters above, this makes no DoEvents call, so the emptied box
            // repaints at the next message pump.
            this.Invoke(new MethodInvoker(delegate
            {
                textBoxMessage.Text = "";
            }));
        }
    }
}
