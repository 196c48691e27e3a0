namespace ProgressForm
{
    partial class ProgressForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm));
            this.textBoxTitleProgress = new System.Windows.Forms.TextBox();
            this.textBoxMessage = new System.Windows.Forms.TextBox();
            this.progressControl = new CommonComponents.ProgressControl();
            this.SuspendLayout();
            // 
            // textBoxTitleProgress
            // 
            this.textBoxTitleProgress.BackColor = System.Drawing.Color.LightGray;
            this.textBoxTitleProgress.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxTitleProgress.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            resources.ApplyResources(this.textBoxTitleProgress, "textBoxTitleProgress");
            this.textBoxTitleProgress.Name = "textBoxTitleProgress";
            this.textBoxTitleProgress.ReadOnly = true;
            // 
            // textBoxMessage
            // 
            this.textBoxMessage.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            resources.ApplyResources(this.textBoxMessage, "textBoxMessage");
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.ReadOnly = true;
            // 
            // progressControl
            // 
            this.progressControl.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.progressControl, "progressControl");
            this.progressControl.Name = "progressControl";
            // 
            // ProgressForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.textBoxMessage);
            this.Controls.Add(this.progressControl);
            this.Controls.Add(this.textBoxTitleProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.ProgressForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
