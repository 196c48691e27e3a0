namespace CommonComponents
{
	partial class ProgressControl
	{
		/// <summary> 
		/// Variabile di progettazione necessaria.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Pulire le risorse in uso.
		/// </summary>
		/// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Codice generato da Progettazione componenti

		/// <summary> 
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressControl));
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.progressPercent = new TranspControl();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			// 
			// progressPercent
			// 
			this.progressPercent.BackColor = System.Drawing.Color.Transparent;
			this.progressPercent.BackImage = null;
			resources.ApplyResources(this.progressPercent, "progressPercent");
			this.progressPercent.FillColor = System.Drawing.Color.Transparent;
			this.progressPercent.ForeColor = System.Drawing.Color.Transparent;
			this.progressPercent.GlassColor = System.Drawing.Color.Transparent;
			this.progressPercent.GlassMode = true;
			this.progressPercent.LineWidth = 2;
			this.progressPercent.Name = "progressPercent";
			this.progressPercent.Opacity = 100;
			this.progressPercent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.progressPercent.TextColor = System.Drawing.Color.Black;
			this.progressPercent.TranspKey = System.Drawing.Color.Transparent;
			// 
			// ProgressControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.progressPercent);
			this.Controls.Add(this.progressBar);
			this.Name = "ProgressControl";
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ProgressBar progressBar;
		private TranspControl progressPercent;



	}
}
