using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonComponents
{
    /// <summary>
    /// Panel that fills its whole client area with a top-to-bottom gradient from UpperColor to
    /// LowerColor.
    /// </summary>
    public class GradientPanel : Panel
    {
        private Color _upperColor = Color.LightGray;
        private Color _lowerColor = Color.LightGray;

        public GradientPanel()
        {
            // Prevent flickering.
            DoubleBuffered = true;
        }

        /// <summary>
        /// Top color of gradient
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public Color UpperColor
        {
            get { return _upperColor; }
            set
            {
                _upperColor = value;
                // Repaint at once so the new top colour shows without waiting for another paint.
                Invalidate();
            }
        }

        /// <summary>
        /// Bottom color of gradient
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public Color LowerColor
        {
            get { return _lowerColor; }
            set
            {
                _lowerColor = value;
                // Repaint at once so the new bottom colour shows.
                Invalidate();
            }
        }

        // Override the OnPaint method.
        protected override void OnPaint(PaintEventArgs e)
        {
            // Call the OnPaint method of the base class.
            base.OnPaint(e);

            // Declare and instantiate a new LinearGradientBrush, disposed once it has painted.
            using (Brush b = new System.Drawing.Drawing2D.LinearGradientBrush(
               this.ClientRectangle, UpperColor, LowerColor,
               System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                // Fill the panel's surface with the LinearGradientBrush.
                e.Graphics.FillRectangle(b, this.ClientRectangle);
            }
        }
        /// <summary>
        /// The gradient spans the whole client rectangle, so a resize changes every band. Without a
        /// full repaint, old bands would stay at their previous height.
        /// </summary>
        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            Invalidate();
        }
    }
}
