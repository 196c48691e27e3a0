using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using CalbeNo;

namespace CommonComponents
{
	public partial class InternetLinkControl : UserControl
	{
		#region EVENTS

		public event ButtonLinkClickHandler ButtonLinkClick;

		/// <summary>
		/// Ritraduce tutti i controlli
		/// </summary>
		public void translateCallBack(string resourceRoot)
		{
			// The resource base name is resourceRoot + ".Resources", looked up in the entry
			// assembly rather than this library. Each caption's resource key is the control's Tag.
			System.Resources.ResourceManager ResMan =
			new System.Resources.ResourceManager(
			resourceRoot + ".Resources",
			System.Reflection.Assembly.GetEntryAssembly());

			// Invoke runs the update on the thread that owns the control, so callers on other
			// threads can retranslate.
			labelInternet.Invoke((MethodInvoker)(() => labelInternet.Text = ResMan.GetString((string)labelInternet.Tag)));
			buttonRetry.Invoke((MethodInvoker)(() => buttonRetry.Text = ResMan.GetString((string)buttonRetry.Tag)));
		}

		#endregion

		#region PRIVATE_VARIABLE

		/// <summary>
		/// Until the first assignment, the status picture keeps the image set by the designer.
		/// </summary>
		private ILC_LINK_STATUS linkStatus = ILC_LINK_STATUS.UNKNOWN;
		
		#endregion

		#region PUBLIC_VARIABLE

		[Browsable(true)]
		public ILC_LINK_STATUS LinkStatus
		{
			get { return this.linkStatus; }
			set
			{
				// Any exception from the Invoke calls is caught here, so the setter does not throw
				// and Invalidate below still runs.
				try
				{
					this.linkStatus = value;
					// Each state sets all three properties. LINKING shows Retry but disabled, so
					// it cannot be pressed while a link attempt is running. UNKNOWN falls to
					// default and leaves the controls as they were.
					switch (this.linkStatus)
					{
						case ILC_LINK_STATUS.OFF:
							this.buttonRetry.Invoke((MethodInvoker)(() => this.buttonRetry.Visible = true));
							this.buttonRetry.Invoke((MethodInvoker)(() => this.buttonRetry.Enabled = true));
							this.pictureBoxStatus.Invoke((MethodInvoker)(() => this.pictureBoxStatus.Visible = false));
							break;
						case ILC_LINK_STATUS.LINKING:
							this.buttonRetry.Invoke((MethodInvoker)(() => this.buttonRetry.Visible = true));
							this.buttonRetry.Invoke((MethodInvoker)(() => this.buttonRetry.Enabled = false));
							this.pictureBoxStatus.Invoke((MethodInvoker)(() => this.pictureBoxStatus.Visible = true));
							this.pictureBoxStatus.Invoke((MethodInvoker)(() => this.pictureBoxStatus.Image = CalbeNo.Properties.Resources.World));
							break;
						case ILC_LINK_STATUS.ON:
							this.buttonRetry.Invoke((MethodInvoker)(() => this.buttonRetry.Visible = false));
							this.buttonRetry.Invoke((MethodInvoker)(() => this.buttonRetry.Enabled = false));
							this.pictureBoxStatus.Invoke((MethodInvoker)(() => this.pictureBoxStatus.Visible = true));
							this.pictureBoxStatus.Invoke((MethodInvoker)(() => this.pictureBoxStatus.Image = CalbeNo.Properties.Resources.ok));
							break;
						case ILC_LINK_STATUS.ERROR:
							this.buttonRetry.Invoke((MethodInvoker)(() => this.buttonRetry.Visible = true));
							this.buttonRetry.Invoke((MethodInvoker)(() => this.buttonRetry.Enabled = true));
							this.pictureBoxStatus.Invoke((MethodInvoker)(() => this.pictureBoxStatus.Visible = true));
							this.pictureBoxStatus.Invoke((MethodInvoker)(() => this.pictureBoxStatus.Image = CalbeNo.Properties.Resources.error));
							break;
						default:
							break;
					}
				}
				catch (Exception ex)
				{
					String error = ex.Message;
				}
				this.Invalidate();
			}
		}
	
		#endregion

		#region CONSTRUCTOR

		public InternetLinkControl()
		{
			InitializeComponent();
		}

		#endregion

		#region GUI_EVENTS

		private void buttonRetry_Click(object sender, EventArgs e)
		{
			// Solleva evento
			if (this.ButtonLinkClick != null)
			{
				// The event fires only when there are subscribers, and its arguments carry no
				// data.
				this.ButtonLinkClick(this, new ButtonLinkClickEventArgs());
			}
		}
		
		#endregion

		#region DELEGATE

		public delegate void ButtonLinkClickHandler(object sender, ButtonLinkClickEventArgs e);
		
		#endregion 
	}
}
