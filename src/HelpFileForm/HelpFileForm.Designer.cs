using System.Drawing;
using System.Windows.Forms;

namespace HelpFileForm
{
	partial class HelpFileForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpFileForm));
		    this.panelLoad = new System.Windows.Forms.Panel();
		    this.labelLoading = new System.Windows.Forms.Label();
		    this.progressBar = new System.Windows.Forms.ProgressBar();
		    this.webBrowser = new System.Windows.Forms.WebBrowser();
		    this.panelLoad.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // panelLoad
		    // 
		    this.panelLoad.BackColor = System.Drawing.Color.Transparent;
		    this.panelLoad.Controls.Add(this.labelLoading);
		    this.panelLoad.Controls.Add(this.progressBar);
		    resources.ApplyResources(this.panelLoad, "panelLoad");
		    this.panelLoad.Name = "panelLoad";
		    // 
		    // labelLoading
		    // 
		    resources.ApplyResources(this.labelLoading, "labelLoading");
		    this.labelLoading.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.labelLoading.Name = "labelLoading";
		    // 
		    // progressBar
		    // 
		    resources.ApplyResources(this.progressBar, "progressBar");
		    this.progressBar.Name = "progressBar";
		    this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
		    // 
		    // webBrowser
		    // 
		    resources.ApplyResources(this.webBrowser, "webBrowser");
		    this.webBrowser.Name = "webBrowser";
		    // 
		    // HelpFileForm
		    // 
		    resources.ApplyResources(this, "$this");
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.BackColor = System.Drawing.SystemColors.Control;
		    this.Controls.Add(this.panelLoad);
		    this.Controls.Add(this.webBrowser);
		    this.MaximizeBox = false;
		    this.MinimizeBox = false;
		    this.Name = "HelpFileForm";
		    this.ShowIcon = false;
		    this.ShowInTaskbar = false;
		    this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
		    this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HelpFileForm_FormClosing);
		    this.panelLoad.ResumeLayout(false);
		    this.ResumeLayout(false);

		}

		#endregion

		private Panel panelLoad;
		private ProgressBar progressBar;
		private Label labelLoading;
		private WebBrowser webBrowser;
	}
}
