using System;
using System.Windows.Forms;
using System.Linq;
using System.IO;

namespace HelpFileForm
{
    public partial class HelpFileForm : Form
    {
        private string mhtFile = "";
        private bool refreshConnection;

		public HelpFileForm()
		{
			InitializeComponent();
		}

		public void Init(string text, string mht)
        {
            labelLoading.Text = text;
            // Navigation happens only when the path changes, so repeat calls with the same file
            // keep the loaded page; mht must not be null.
            refreshConnection = !mht.Equals(mhtFile);
			mhtFile = mht;
            if(refreshConnection)
            {
                ShowHelpStart();
				webBrowser.Navigate(mhtFile, false);
			}
        }
		private void ShowHelpStart()
		{
			webBrowser.Visible=false;
			webBrowser.DocumentCompleted -= wb_DocumentCompleted;
			webBrowser.DocumentCompleted += wb_DocumentCompleted;
			panelLoad.Visible=true;
		}
		private void wb_DocumentCompleted(object sender, EventArgs e)
		{
			panelLoad.Visible = false;
			webBrowser.Visible = true;
			webBrowser.Dock = DockStyle.Fill;
		}

	    private void DeleteCache()
	    {
	        try
	        {
	            var dir = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache));
	            dir.GetFiles("*.mht", SearchOption.AllDirectories).ToList().ForEach(file => { file.Delete(); });
	        }
	        catch (Exception)
			{ }
	    }

		private void HelpFileForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			DeleteCache();
			// The user's close is cancelled and the form hidden so the instance can be reused; an
			// application exit, owner close or shutdown closes it. Cached .mht copies are deleted
			// first, ignoring failures.
			if (e.CloseReason != CloseReason.UserClosing)
				return;
			Hide();
			e.Cancel = true;
		}
    }
}
