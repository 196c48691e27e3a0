using System.Drawing;
using System.Windows.Forms;

namespace MelviFen
{
	partial class SkipUpdateForm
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
		    this.components = new System.ComponentModel.Container();
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SkipUpdateForm));
		    this.SkipButton = new System.Windows.Forms.Button();
		    this.SkipText = new System.Windows.Forms.Label();
		    this.SkipNumber = new System.Windows.Forms.Label();
		    this.pictureBox1 = new System.Windows.Forms.PictureBox();
		    this.SkipTimer = new System.Windows.Forms.Timer(this.components);
		    ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
		    this.SuspendLayout();
		    // 
		    // SkipButton
		    // 
		    this.SkipButton.BackColor = System.Drawing.Color.Transparent;
		    this.SkipButton.Cursor = System.Windows.Forms.Cursors.Hand;
		    this.SkipButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
		    this.SkipButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
		    this.SkipButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.SkipButton.Location = new System.Drawing.Point(12, 300);
		    this.SkipButton.Name = "SkipButton";
		    this.SkipButton.Size = new System.Drawing.Size(628, 50);
		    this.SkipButton.TabIndex = 4;
		    this.SkipButton.UseVisualStyleBackColor = false;
		    this.SkipButton.Click += new System.EventHandler(this.SkipButton_Click);
		    // 
		    // SkipText
		    // 
		    this.SkipText.AutoSize = true;
		    this.SkipText.BackColor = System.Drawing.Color.Transparent;
		    this.SkipText.Cursor = System.Windows.Forms.Cursors.Hand;
		    this.SkipText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.SkipText.Location = new System.Drawing.Point(266, 317);
		    this.SkipText.Name = "SkipText";
		    this.SkipText.Size = new System.Drawing.Size(137, 17);
		    this.SkipText.TabIndex = 5;
		    this.SkipText.Text = "Press to skip update";
		    this.SkipText.Click += new System.EventHandler(this.SkipText_Click);
		    // 
		    // SkipNumber
		    // 
		    this.SkipNumber.AutoSize = true;
		    this.SkipNumber.BackColor = System.Drawing.Color.Transparent;
		    this.SkipNumber.Cursor = System.Windows.Forms.Cursors.Hand;
		    this.SkipNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    this.SkipNumber.Location = new System.Drawing.Point(243, 317);
		    this.SkipNumber.Name = "SkipNumber";
		    this.SkipNumber.Size = new System.Drawing.Size(17, 17);
		    this.SkipNumber.TabIndex = 6;
		    this.SkipNumber.Text = "5";
		    this.SkipNumber.Click += new System.EventHandler(this.SkipNumber_Click);
		    // 
		    // pictureBox1
		    // 
		    this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
		    this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
		    this.pictureBox1.InitialImage = null;
		    this.pictureBox1.Location = new System.Drawing.Point(-110, -90);
		    this.pictureBox1.Name = "pictureBox1";
		    this.pictureBox1.Size = new System.Drawing.Size(860, 500);
		    this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
		    this.pictureBox1.TabIndex = 7;
		    this.pictureBox1.TabStop = false;
		    // 
		    // SkipTimer
		    // 
		    this.SkipTimer.Enabled = true;
		    this.SkipTimer.Interval = 1000;
		    this.SkipTimer.Tick += new System.EventHandler(this.SkipTimer_Tick);
		    // 
		    // SkipUpdateForm
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.ClientSize = new System.Drawing.Size(652, 368);
		    this.ControlBox = false;
		    this.Controls.Add(this.SkipNumber);
		    this.Controls.Add(this.SkipText);
		    this.Controls.Add(this.SkipButton);
		    this.Controls.Add(this.pictureBox1);
		    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		    this.Name = "SkipUpdateForm";
		    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		    this.TopMost = true;
		    ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
		    this.ResumeLayout(false);
		    this.PerformLayout();

		}

		#endregion

		private Button SkipButton;
		private Label SkipText;
		private Label SkipNumber;
		private PictureBox pictureBox1;
		private Timer SkipTimer;
	}
}
