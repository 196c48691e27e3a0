/*
 * Each property setter and each text change only stores the value and calls Invalidate. OnPaint
 * then redraws the whole client area in a fixed order, so later layers cover earlier ones: image,
 * fill, glass highlight, border, text. Flags turns TextAlign into TextRenderer flags.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CommonComponents
{
	/// <summary>
	/// Label-like control that paints BackImage (TranspKey left transparent), a fill of FillColor
	/// at Opacity percent, a glass highlight in GlassColor when GlassMode is on, a border
	/// LineWidth wide in ForeColor, and Text in TextColor at TextAlign.
	/// </summary>
	public class TranspControl : Control
	{
		private Image backImage;
		private Color fillColor = Color.Transparent;
		private Color glassColor = Color.White;
		private bool glassMode;
		private int lineWidth;
		private int opacity = 100;
		private ContentAlignment textAlign = ContentAlignment.MiddleCenter;
		private Color textColor = Color.Black;
		private Color transpKey = Color.Transparent;

		public TranspControl()
		{
			// UserPaint with AllPaintingInWmPaint leaves all drawing to OnPaint, and double
			// buffering keeps the layers from flickering. ResizeRedraw repaints everything after a
			// resize, since the image is stretched to the client size.
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer |
					 ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		public Image BackImage { get { return backImage; } set { backImage = value; Invalidate(); } }
		public Color FillColor { get { return fillColor; } set { fillColor = value; Invalidate(); } }
		public Color GlassColor { get { return glassColor; } set { glassColor = value; Invalidate(); } }
		public bool GlassMode { get { return glassMode; } set { glassMode = value; Invalidate(); } }
		public int LineWidth { get { return lineWidth; } set { lineWidth = value; Invalidate(); } }
		public int Opacity { get { return opacity; } set { opacity = value; Invalidate(); } }
		public ContentAlignment TextAlign { get { return textAlign; } set { textAlign = value; Invalidate(); } }
		public Color TextColor { get { return textColor; } set { textColor = value; Invalidate(); } }
		public Color TranspKey { get { return transpKey; } set { transpKey = value; Invalidate(); } }

		protected override void OnTextChanged(System.EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			Rectangle area = ClientRectangle;

			if (backImage != null)
			{
				using (ImageAttributes attributes = new ImageAttributes())
				{
					attributes.SetColorKey(transpKey, transpKey);
					g.DrawImage(backImage, area, 0, 0, backImage.Width, backImage.Height, GraphicsUnit.Pixel, attributes);
				}
			}

			// The fill's alpha is FillColor's alpha scaled by Opacity percent, so alpha 200 at
			// Opacity 50 gives 100. The default Transparent fill has alpha 0 and paints nothing.
			// FromArgb throws when the result leaves 0 to 255, as with Opacity 200 and alpha 255.
			using (Brush fill = new SolidBrush(Color.FromArgb(fillColor.A * opacity / 100, fillColor)))
				g.FillRectangle(fill, area);

			// At height 1 the upper half would be 0 pixels high, which LinearGradientBrush
			// rejects. The gradient runs from three quarters of GlassColor's alpha to a quarter of
			// it: 191 to 63 for opaque white.
			if (glassMode && area.Height > 1)
			{
				Rectangle upper = new Rectangle(area.X, area.Y, area.Width, area.Height / 2);
				using (Brush glass = new LinearGradientBrush(upper, Color.FromArgb(glassColor.A * 3 / 4, glassColor),
															 Color.FromArgb(glassColor.A / 4, glassColor), LinearGradientMode.Vertical))
					g.FillRectangle(glass, upper);
			}

			if (lineWidth > 0)
			{
				using (Pen border = new Pen(ForeColor, lineWidth) { Alignment = PenAlignment.Inset })
					g.DrawRectangle(border, area.X, area.Y, area.Width - 1, area.Height - 1);
			}

			TextRenderer.DrawText(g, Text, Font, area, textColor, Flags(textAlign));
		}

		private static TextFormatFlags Flags(ContentAlignment align)
		{
			TextFormatFlags flags = TextFormatFlags.SingleLine;
			int a = (int)align;
			// ContentAlignment holds one bit per cell. The lowest hex digit is the top row, the
			// next the middle row, the third the bottom row, and within each digit 1, 2 and 4 mean
			// left, centre and right. MiddleRight, 0x40, thus gives VerticalCenter and Right.
			if ((a & 0x007) != 0) flags |= TextFormatFlags.Top;
			else if ((a & 0x070) != 0) flags |= TextFormatFlags.VerticalCenter;
			else flags |= TextFormatFlags.Bottom;
			if ((a & 0x111) != 0) flags |= TextFormatFlags.Left;
			else if ((a & 0x222) != 0) flags |= TextFormatFlags.HorizontalCenter;
			else flags |= TextFormatFlags.Right;
			return flags;
		}
	}
}
