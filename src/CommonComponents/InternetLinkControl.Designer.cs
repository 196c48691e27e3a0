namespace CommonComponents
{
    partial class InternetLinkControl
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label labelInternet;
        private System.Windows.Forms.Button buttonRetry;
        private System.Windows.Forms.PictureBox pictureBoxStatus;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InternetLinkControl));
            this.labelInternet = new System.Windows.Forms.Label();
            this.buttonRetry = new System.Windows.Forms.Button();
            this.pictureBoxStatus = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // labelInternet
            // 
            resources.ApplyResources(this.labelInternet, "labelInternet");
            this.labelInternet.Name = "labelInternet";
            this.labelInternet.Tag = "IDS_ILK_INTERNET_LINK";
            // 
            // buttonRetry
            // 
            resources.ApplyResources(this.buttonRetry, "buttonRetry");
            this.buttonRetry.Name = "buttonRetry";
            this.buttonRetry.Tag = "IDS_ILK_RETRY";
            this.buttonRetry.UseVisualStyleBackColor = true;
            this.buttonRetry.Click += new System.EventHandler(this.buttonRetry_Click);
            // 
            // pictureBoxStatus
            // 
            resources.ApplyResources(this.pictureBoxStatus, "pictureBoxStatus");
            this.pictureBoxStatus.Image = global::CommonResources.Properties.Resources.ok;
            this.pictureBoxStatus.Name = "pictureBoxStatus";
            this.pictureBoxStatus.TabStop = false;
            // 
            // InternetLinkControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.pictureBoxStatus);
            this.Controls.Add(this.buttonRetry);
            this.Controls.Add(this.labelInternet);
            this.Name = "InternetLinkControl";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatus)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
