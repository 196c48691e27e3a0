using System.Windows.Forms;

namespace CommonComponents
{
	public partial class ProgressControl : UserControl
	{
		CommonResources.CommonFunctions Common = new CommonResources.CommonFunctions();

		/// <summary>
		/// Overriding of the WndProc
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m)
		{
			// Messages with this id update the bar and the percentage. They are consumed here and
			// never reach the base handler.
			if (m.Msg == 32769)
			{
				// Gestisce i messaggi di avanzamento
				Common.ProgressMessage(m,this.progressBar,this.progressPercent);
				return;
			}

			// Richiama il gestore base dei messaggi
			base.WndProc(ref m);
		}

		public ProgressControl()
		{
			InitializeComponent();
		}
	}
}
