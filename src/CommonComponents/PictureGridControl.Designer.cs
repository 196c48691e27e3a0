using System.Drawing;
using System.Windows.Forms;

namespace CommonComponents
{
	partial class PictureGridControl
	{
		/// <summary> 
		/// Variabile di progettazione necessaria.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		protected System.Windows.Forms.TableLayoutPanel tableImgPanel;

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
			this.tableImgPanel = new System.Windows.Forms.TableLayoutPanel();
			this.lblBottomRight = new System.Windows.Forms.Label();
			this.lblBottomLeft = new System.Windows.Forms.Label();
			this.lblTopRight = new System.Windows.Forms.Label();
			this.pictBoxTopRight = new System.Windows.Forms.PictureBox();
			this.pictBoxTopLeft = new System.Windows.Forms.PictureBox();
			this.pictBoxBottomLeft = new System.Windows.Forms.PictureBox();
			this.pictBoxBottomRight = new System.Windows.Forms.PictureBox();
			this.lblTopLeft = new System.Windows.Forms.Label();
			this.tableImgPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictBoxTopRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictBoxTopLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictBoxBottomLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictBoxBottomRight)).BeginInit();
			this.SuspendLayout();
			// 
			// tableImgPanel
			// 
			this.tableImgPanel.BackColor = System.Drawing.Color.Transparent;
			this.tableImgPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.tableImgPanel.ColumnCount = 2;
			this.tableImgPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableImgPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableImgPanel.Controls.Add(this.lblBottomRight, 1, 3);
			this.tableImgPanel.Controls.Add(this.lblBottomLeft, 0, 3);
			this.tableImgPanel.Controls.Add(this.lblTopRight, 1, 1);
			this.tableImgPanel.Controls.Add(this.pictBoxTopRight, 1, 0);
			this.tableImgPanel.Controls.Add(this.pictBoxTopLeft, 0, 0);
			this.tableImgPanel.Controls.Add(this.pictBoxBottomLeft, 0, 2);
			this.tableImgPanel.Controls.Add(this.pictBoxBottomRight, 1, 2);
			this.tableImgPanel.Controls.Add(this.lblTopLeft, 0, 1);
			this.tableImgPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableImgPanel.Location = new System.Drawing.Point(0, 0);
			this.tableImgPanel.Margin = new System.Windows.Forms.Padding(0);
			this.tableImgPanel.Name = "tableImgPanel";
			this.tableImgPanel.RowCount = 4;
			this.tableImgPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 36F));
			this.tableImgPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9F));
			this.tableImgPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
			this.tableImgPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.66667F));
			this.tableImgPanel.Size = new System.Drawing.Size(400, 300);
			this.tableImgPanel.TabIndex = 1;
			this.tableImgPanel.Click += new System.EventHandler(this.tableImgPanel_Click);
			// 
			// lblBottomRight
			// 
			this.lblBottomRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
			this.lblBottomRight.AutoSize = true;
			this.lblBottomRight.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblBottomRight.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
			this.lblBottomRight.Location = new System.Drawing.Point(247, 270);
			this.lblBottomRight.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.lblBottomRight.Name = "lblBottomRight";
			this.lblBottomRight.Size = new System.Drawing.Size(105, 30);
			this.lblBottomRight.TabIndex = 9;
			this.lblBottomRight.Text = "BottomRight";
			// 
			// lblBottomLeft
			// 
			this.lblBottomLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
			this.lblBottomLeft.AutoSize = true;
			this.lblBottomLeft.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblBottomLeft.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
			this.lblBottomLeft.Location = new System.Drawing.Point(52, 270);
			this.lblBottomLeft.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.lblBottomLeft.Name = "lblBottomLeft";
			this.lblBottomLeft.Size = new System.Drawing.Size(95, 30);
			this.lblBottomLeft.TabIndex = 8;
			this.lblBottomLeft.Text = "BottomLeft";
			// 
			// lblTopRight
			// 
			this.lblTopRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
			this.lblTopRight.AutoSize = true;
			this.lblTopRight.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTopRight.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
			this.lblTopRight.Location = new System.Drawing.Point(262, 107);
			this.lblTopRight.Name = "lblTopRight";
			this.lblTopRight.Size = new System.Drawing.Size(76, 26);
			this.lblTopRight.TabIndex = 7;
			this.lblTopRight.Text = "TopRight";
			// 
			// pictBoxTopRight
			// 
			this.pictBoxTopRight.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
			this.pictBoxTopRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.pictBoxTopRight.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictBoxTopRight.Location = new System.Drawing.Point(252, 35);
			this.pictBoxTopRight.Margin = new System.Windows.Forms.Padding(0);
			this.pictBoxTopRight.Name = "pictBoxTopRight";
			this.pictBoxTopRight.Size = new System.Drawing.Size(96, 72);
			this.pictBoxTopRight.TabIndex = 1;
			this.pictBoxTopRight.TabStop = false;
			this.pictBoxTopRight.Click += new System.EventHandler(this.pictBoxTopRight_Click);
			// 
			// pictBoxTopLeft
			// 
			this.pictBoxTopLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
			this.pictBoxTopLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.pictBoxTopLeft.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictBoxTopLeft.Location = new System.Drawing.Point(52, 35);
			this.pictBoxTopLeft.Margin = new System.Windows.Forms.Padding(0);
			this.pictBoxTopLeft.Name = "pictBoxTopLeft";
			this.pictBoxTopLeft.Size = new System.Drawing.Size(96, 72);
			this.pictBoxTopLeft.TabIndex = 0;
			this.pictBoxTopLeft.TabStop = false;
			this.pictBoxTopLeft.Click += new System.EventHandler(this.pictBoxTopLeft_Click);
			// 
			// pictBoxBottomLeft
			// 
			this.pictBoxBottomLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
			this.pictBoxBottomLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.pictBoxBottomLeft.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictBoxBottomLeft.Location = new System.Drawing.Point(52, 195);
			this.pictBoxBottomLeft.Margin = new System.Windows.Forms.Padding(0);
			this.pictBoxBottomLeft.Name = "pictBoxBottomLeft";
			this.pictBoxBottomLeft.Size = new System.Drawing.Size(96, 72);
			this.pictBoxBottomLeft.TabIndex = 4;
			this.pictBoxBottomLeft.TabStop = false;
			this.pictBoxBottomLeft.Click += new System.EventHandler(this.pictBoxBottomLeft_Click);
			// 
			// pictBoxBottomRight
			// 
			this.pictBoxBottomRight.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
			this.pictBoxBottomRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.pictBoxBottomRight.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictBoxBottomRight.Location = new System.Drawing.Point(252, 195);
			this.pictBoxBottomRight.Margin = new System.Windows.Forms.Padding(0);
			this.pictBoxBottomRight.Name = "pictBoxBottomRight";
			this.pictBoxBottomRight.Size = new System.Drawing.Size(96, 72);
			this.pictBoxBottomRight.TabIndex = 5;
			this.pictBoxBottomRight.TabStop = false;
			this.pictBoxBottomRight.Click += new System.EventHandler(this.pictBoxBottomRight_Click);
			// 
			// lblTopLeft
			// 
			this.lblTopLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
			this.lblTopLeft.AutoSize = true;
			this.lblTopLeft.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTopLeft.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
			this.lblTopLeft.Location = new System.Drawing.Point(67, 107);
			this.lblTopLeft.Name = "lblTopLeft";
			this.lblTopLeft.Size = new System.Drawing.Size(66, 26);
			this.lblTopLeft.TabIndex = 6;
			this.lblTopLeft.Text = "TopLeft";
			// 
			// PictureGridControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Controls.Add(this.tableImgPanel);
			this.Name = "PictureGridControl";
			this.Size = new System.Drawing.Size(400, 300);
			this.tableImgPanel.ResumeLayout(false);
			this.tableImgPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictBoxTopRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictBoxTopLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictBoxBottomLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictBoxBottomRight)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private PictureBox pictBoxTopRight;
		private PictureBox pictBoxBottomLeft;
		private PictureBox pictBoxBottomRight;
		private PictureBox pictBoxTopLeft;
		public Label lblBottomRight;
		public Label lblTopLeft;
		public Label lblBottomLeft;
		public Label lblTopRight;
	}
}
