/*
 * A grid cell that shows a small picture above a caption. SetControl sizes the picture by grid
 * position and takes its bitmap from a supplied image list by matching file name. A click on the
 * picture raises SmallPictChangeRequest with the picture's current size.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace CommonComponents
{
    public partial class ButtonGridControl : UserControl
    {
	    public class SmallPictClickArgs : EventArgs
	    {
		    public Size pictControlSize { get; set; }
	    }
	    public delegate void SmallPictChangeRequestHandler(object sender, SmallPictClickArgs args);
	    public event SmallPictChangeRequestHandler SmallPictChangeRequest;

        /// <summary>
        /// SetControl indexes this with i_size, so i_size must be 0 or 1; it is used only for
        /// positions 7 and up.
        /// </summary>
        public Size[]
                 SmallImageDimensions = { new Size(38, 30), new Size(50, 24) };    // The two small images depends on the size of the button grid
        public Size 
                 FixedImageDimensions = new Size(30, 30);   // Fixed image size for common buttons

        /// <summary>
        /// SetControl indexes this with i_pos, so the first seven names use the fixed size.
        /// </summary>
        public string [] 
                SmallBitMapName = new[] { "Cmdlg01", "Cmdlg02",  "Cmdlg03",  "Cmdlg04", "Cmdlg05", "Cmdlg06", "Cmdlg07",
                                          "Bmove01", "Bmove02" , "Bmove03" , "Bmove04"  };

		public ButtonGridControl()
        {
            InitializeComponent();
        }

        private void pictBoxImgSmall_Click(object sender, EventArgs e)
        {
			SmallPictClickArgs Args = new SmallPictClickArgs();
			Args.pictControlSize = pictBoxImgSmall.Size;
			OnSmallPictChangeRequest(Args);
        }
		protected void OnSmallPictChangeRequest(SmallPictClickArgs args)
		{
			if (SmallPictChangeRequest != null)
				SmallPictChangeRequest(this, args);
		}
         public void SetControl(int i_pos, int i_size, string i_text, System.Collections.Generic.List<PictureGridControl.s_DISPLAY_IMAGE> i_display)
         {
			// Example: i_pos 3 gives 30x30, and i_pos 8 with i_size 1 gives 50x24.
			pictBoxImgSmall.Size = i_pos < 7
				? FixedImageDimensions
				: SmallImageDimensions[i_size];
 
	         lblTextImgSmall.Text = i_text;

			 // First throws if no image name, minus folder and extension, matches
			 // SmallBitMapName[i_pos] ignoring case.
			 pictBoxImgSmall.BackgroundImage = i_display[i_display.IndexOf(
                      i_display.First(x => string.Compare(Path.GetFileNameWithoutExtension(x.ImageName), SmallBitMapName[i_pos],
					  StringComparison.CurrentCultureIgnoreCase) == 0))].ImageData ;

			 pictBoxImgSmall.BackgroundImageLayout = ImageLayout.Stretch;
        }
         /// <summary>
         /// Changes the PCT instance passed in, not necessarily this one.
         /// </summary>
         public void SubsSmallBackground(Image image, ButtonGridControl PCT)
        {
            PCT.pictBoxImgSmall.BackgroundImage = image;
            PCT.pictBoxImgSmall.BackgroundImageLayout = ImageLayout.Stretch;
        }

    }
}
