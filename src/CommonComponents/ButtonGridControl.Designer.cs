using System.Drawing;
using System.Windows.Forms;

namespace CommonComponents
{
    partial class ButtonGridControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableBtnPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lblTextImgSmall = new System.Windows.Forms.Label();
            this.pictBoxImgSmall = new System.Windows.Forms.PictureBox();
            this.tableBtnPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxImgSmall)).BeginInit();
            this.SuspendLayout();
            // 
            // tableBtnPanel
            // 
            this.tableBtnPanel.BackColor = System.Drawing.Color.Transparent;
            this.tableBtnPanel.ColumnCount = 1;
            this.tableBtnPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.tableBtnPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableBtnPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableBtnPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableBtnPanel.Controls.Add(this.lblTextImgSmall, 0, 1);
            this.tableBtnPanel.Controls.Add(this.pictBoxImgSmall, 0, 0);
            this.tableBtnPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableBtnPanel.Location = new System.Drawing.Point(0, 0);
            this.tableBtnPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tableBtnPanel.Name = "tableBtnPanel";
            this.tableBtnPanel.RowCount = 2;
            this.tableBtnPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableBtnPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableBtnPanel.Size = new System.Drawing.Size(70, 66);
            this.tableBtnPanel.TabIndex = 0;
            // 
            // lblTextImgSmall
            // 
            this.lblTextImgSmall.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTextImgSmall.BackColor = System.Drawing.Color.LemonChiffon;
            this.lblTextImgSmall.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblTextImgSmall.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTextImgSmall.ForeColor = System.Drawing.Color.Black;
            this.lblTextImgSmall.Location = new System.Drawing.Point(7, 42);
            this.lblTextImgSmall.Name = "lblTextImgSmall";
            this.lblTextImgSmall.Size = new System.Drawing.Size(56, 17);
            this.lblTextImgSmall.TabIndex = 1;
            this.lblTextImgSmall.Text = "Testo1";
            this.lblTextImgSmall.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictBoxImgSmall
            // 
            this.pictBoxImgSmall.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictBoxImgSmall.Location = new System.Drawing.Point(16, 3);
            this.pictBoxImgSmall.Name = "pictBoxImgSmall";
            this.pictBoxImgSmall.Size = new System.Drawing.Size(38, 30);
            this.pictBoxImgSmall.TabIndex = 5;
            this.pictBoxImgSmall.TabStop = false;
            this.pictBoxImgSmall.Click += new System.EventHandler(this.pictBoxImgSmall_Click);
            // 
            // ButtonGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableBtnPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ButtonGridControl";
            this.Size = new System.Drawing.Size(70, 66);
            this.tableBtnPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxImgSmall)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


        private System.Windows.Forms.TableLayoutPanel tableBtnPanel;
        private System.Windows.Forms.Label lblTextImgSmall;
        private System.Windows.Forms.PictureBox pictBoxImgSmall;
    }
}
