/*
 * Counts down once a second from 5 and closes with No when the count drops below zero, or with Yes
 * as soon as the button, caption or number is clicked.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MelviFen
{
    public partial class SkipUpdateForm : Form
    {
		private int _skipValue = 5;

		public SkipUpdateForm()
		{
			if (Parent != null)
				Location = new Point((Parent.Width - Width)/2, (Parent.Height - Height)/2);
			BringToFront();
			InitializeComponent();
		}

		public void SkipUpdate()
		{
			DialogResult = DialogResult.Yes;
			Close();
		}

		private void SkipTimer_Tick(object sender, EventArgs e)
		{
			_skipValue--;
			SkipNumber.Text = _skipValue.ToString();
			// Ticks show 4, 3, 2, 1, 0 and close on the sixth, so the wait is about six seconds.
			if (_skipValue < 0)
			{
				DialogResult = DialogResult.No;
				Close();
			}
		}

		private void SkipButton_Click(object sender, EventArgs e)
		{
			SkipUpdate();
		}

		private void SkipText_Click(object sender, EventArgs e)
		{
			SkipUpdate();
		}

		private void SkipNumber_Click(object sender, EventArgs e)
		{
			SkipUpdate();
		}

		public void Localize(string translatedText)
		{
		    SkipText.Text = translatedText;
		}
	}
}
