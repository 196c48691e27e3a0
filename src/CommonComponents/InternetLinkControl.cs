/*
 * Shows the state of a network link as a retry button plus a status picture, and tells the host
 * when the user asks to retry. Setting LinkStatus stores the value, then moves the visibility,
 * enabled state and image changes onto the UI thread. OnHandleCreated reapplies the stored value
 * once the handle exists. translateCallBack replaces the label and button texts with strings found
 * under the keys held in their Tag properties. A Retry click becomes a ButtonLinkClick event.
 */
using CommonResources.Properties;
using System;
using System.Windows.Forms;

namespace CommonComponents
{
    public partial class InternetLinkControl : UserControl
    {
        /// <summary>
        /// Starts as UNKNOWN, for which the setter changes no control, so the controls keep what
        /// InitializeComponent gave them, including the ok image.
        /// </summary>
        private ILC_LINK_STATUS linkStatus = ILC_LINK_STATUS.UNKNOWN;

        [System.ComponentModel.Browsable(true)]
        public ILC_LINK_STATUS LinkStatus
        {
            get { return this.linkStatus; }

            set
            {
                this.linkStatus = value;

                // Each change goes through Invoke, so the setter may be called from worker
                // threads. Exceptions from these updates are caught and discarded, and the new
                // value is stored first either way; a value set before the handle exists is shown
                // by OnHandleCreated.
                try
                {
                    // OFF shows an enabled retry button and hides the picture. LINKING shows the
                    // World image with the button visible but disabled. ON hides the button and
                    // shows ok. ERROR shows the error image with an enabled button.
                    switch (linkStatus)
                    {
                        case ILC_LINK_STATUS.OFF:
                            buttonRetry.Invoke((MethodInvoker)delegate { this.buttonRetry.Visible = true; });
                            buttonRetry.Invoke((MethodInvoker)delegate { this.buttonRetry.Enabled = true; });
                            pictureBoxStatus.Invoke((MethodInvoker)delegate { this.pictureBoxStatus.Visible = false; });
                            break;

                        case ILC_LINK_STATUS.LINKING:
                            buttonRetry.Invoke((MethodInvoker)delegate { this.buttonRetry.Visible = true; });
                            buttonRetry.Invoke((MethodInvoker)delegate { this.buttonRetry.Enabled = false; });
                            pictureBoxStatus.Invoke((MethodInvoker)delegate { this.pictureBoxStatus.Visible = true; });
                            pictureBoxStatus.Invoke((MethodInvoker)delegate { this.pictureBoxStatus.Image = Resources.World; });
                            break;

                        case ILC_LINK_STATUS.ON:
                            buttonRetry.Invoke((MethodInvoker)delegate { this.buttonRetry.Visible = false; });
                            buttonRetry.Invoke((MethodInvoker)delegate { this.buttonRetry.Enabled = false; });
                            pictureBoxStatus.Invoke((MethodInvoker)delegate { this.pictureBoxStatus.Visible = true; });
                            pictureBoxStatus.Invoke((MethodInvoker)delegate { this.pictureBoxStatus.Image = Resources.ok; });
                            break;

                        case ILC_LINK_STATUS.ERROR:
                            buttonRetry.Invoke((MethodInvoker)delegate { this.buttonRetry.Visible = true; });
                            buttonRetry.Invoke((MethodInvoker)delegate { this.buttonRetry.Enabled = true; });
                            pictureBoxStatus.Invoke((MethodInvoker)delegate { this.pictureBoxStatus.Visible = true; });
                            pictureBoxStatus.Invoke((MethodInvoker)delegate { this.pictureBoxStatus.Image = Resources.error; });
                            break;

                        // UNKNOWN touches nothing, so switching back to it leaves whatever the
                        // previous state displayed.
                        case ILC_LINK_STATUS.UNKNOWN:
                            break;
                    }
                }
                catch (Exception)
                {
                }

                // Invalidate sits outside the try, so the control is repainted even when one of
                // the Invoke calls threw.
                Invalidate();
            }
        }

        public delegate void ButtonLinkClickHandler(object sender, ButtonLinkClickEventArgs e);

        public event ButtonLinkClickHandler ButtonLinkClick;

        /// <summary>
        /// Looks up strings in the entry assembly, the running executable, not in this library,
        /// under the base name resourceRoot plus ".Resources"; for example "App" gives
        /// "App.Resources". Each control's Tag holds its key, such as IDS_ILK_RETRY for the button.
        /// Both updates go through Invoke, so the handle must already exist, and the method may be
        /// called from another thread.
        /// </summary>
        public void translateCallBack(string resourceRoot)
        {
            System.Resources.ResourceManager ResMan = new System.Resources.ResourceManager(resourceRoot + ".Resources", System.Reflection.Assembly.GetEntryAssembly());                       
            labelInternet.Invoke((MethodInvoker)delegate { this.labelInternet.Text = ResMan.GetString((string)this.labelInternet.Tag); });
            buttonRetry.Invoke((MethodInvoker)delegate { this.buttonRetry.Text = ResMan.GetString((string)this.buttonRetry.Tag); });
        }

        public InternetLinkControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Invoke needs the handle, so a status set before it existed is shown now.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            LinkStatus = linkStatus;
        }

        /// <summary>
        /// The event is copied to a local before the null check, so a handler removed between the
        /// check and the call cannot lead to a null call. The args carry no data, so subscribers
        /// learn only that Retry was pressed.
        /// </summary>
        private void buttonRetry_Click(object sender, EventArgs e)
        {
            ButtonLinkClickHandler handler = ButtonLinkClick;
            if (handler != null)
                handler(this, new ButtonLinkClickEventArgs());
        }
    }

    public class ButtonLinkClickEventArgs : EventArgs
    {
    }
}
