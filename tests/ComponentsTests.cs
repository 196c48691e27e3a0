/*
 * Drives the WinForms components through their public members and through simulated clicks, then
 * checks what they show: child controls' text, visibility and size, pixel colours, the events
 * raised and the dialog results. Find locates child controls in a control tree, and Click raises
 * Click without a mouse. Filled makes plain bitmaps whose identity or colour shows which image a
 * control picked. Every test body runs inside UI.Run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommonComponents;
using CommonResources;
using MelviFen;
using Xunit;

namespace Parts.Tests
{
    public class ComponentsTests
    {
        /// <summary>
        /// Searches depth first in Controls order, so each child is tried before its own
        /// descendants and before later siblings. Returns null when nothing matches; with a name,
        /// only a T with that Name counts.
        /// </summary>
        internal static T Find<T>(Control parent, string name = null) where T : Control
        {
            return parent.Controls.OfType<Control>()
                .SelectMany(c => new[] { c as T }.Concat(new[] { Find<T>(c, name) }))
                .FirstOrDefault(c => c != null && (name == null || c.Name == name));
        }

        internal static void Click(Control control)
        {
            // OnClick is protected, so reflection calls it. This raises Click on any control,
            // including picture boxes and panels, which have no PerformClick, and needs the
            // control neither visible nor enabled.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { EventArgs.Empty });
        }

        internal static Bitmap Filled(Color color, int width = 8, int height = 8)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }

        [Fact]
        public void GradientPanelFillsFromUpperToLowerColour()
        {
            UI.Run(() =>
            {
                GradientPanel panel = new GradientPanel { Size = new Size(20, 100), UpperColor = Color.Red, LowerColor = Color.Blue };
                Bitmap shot = new Bitmap(20, 100);
                // DrawToBitmap renders the panel without a shown window. The top row must be near
                // red and the bottom row near blue, with a margin of 15 for the gradient's end
                // rows.
                panel.DrawToBitmap(shot, new Rectangle(0, 0, 20, 100));
                Assert.True(shot.GetPixel(10, 0).R > 240 && shot.GetPixel(10, 0).B < 15);
                Assert.True(shot.GetPixel(10, 99).B > 240 && shot.GetPixel(10, 99).R < 15);
            });
        }

        /// <summary>
        /// The link sits on a shown form because a control's Visible reads false while its parent
        /// is hidden. The form is disposed when body returns.
        /// </summary>
        private static void ShownLink(Action<InternetLinkControl> body)
        {
            UI.Run(() =>
            {
                using (Form form = new Form())
                {
                    InternetLinkControl link = new InternetLinkControl();
                    form.Controls.Add(link);
                    form.Show();
                    body(link);
                }
            });
        }

        [Fact]
        public void InternetLinkStatusSetsRetryButtonAndPicture()
        {
            ShownLink(link =>
            {
                Button retry = Find<Button>(link);
                PictureBox picture = Find<PictureBox>(link);

                // Expected per status: OFF shows an enabled retry button and no picture, and
                // LINKING a disabled button and a blue picture. ON and UNKNOWN hide the button but
                // show a picture, green for ON. ERROR, set below, shows an enabled button and a
                // red picture.
                link.LinkStatus = ILC_LINK_STATUS.OFF;
                Assert.True(retry.Visible && retry.Enabled);
                Assert.False(picture.Visible);

                link.LinkStatus = ILC_LINK_STATUS.LINKING;
                Assert.True(retry.Visible && !retry.Enabled && picture.Visible);
                Assert.Equal(Color.FromArgb(0, 90, 200), ((Bitmap)picture.Image).GetPixel(0, 0));

                link.LinkStatus = ILC_LINK_STATUS.ON;
                Assert.True(!retry.Visible && picture.Visible);
                Assert.Equal(Color.FromArgb(0, 160, 0), ((Bitmap)picture.Image).GetPixel(0, 0));

                link.LinkStatus = ILC_LINK_STATUS.UNKNOWN;
                Assert.True(!retry.Visible && picture.Visible);

                // From a worker thread, while this thread pumps messages.
                Task worker = Task.Run(() => link.LinkStatus = ILC_LINK_STATUS.ERROR);
                UI.PumpUntil(() => worker.IsCompleted);
                // The change made on the worker must already show in the child controls here.
                Assert.True(retry.Visible && retry.Enabled && picture.Visible);
                Assert.Equal(Color.FromArgb(200, 0, 0), ((Bitmap)picture.Image).GetPixel(0, 0));
            });
        }

        [Fact]
        public void InternetLinkRetryRaisesButtonLinkClick()
        {
            ShownLink(link =>
            {
                int clicks = 0;
                link.ButtonLinkClick += (sender, e) => clicks++;
                // OFF comes first because PerformClick clicks only a button that is visible and
                // enabled, which OFF gives.
                link.LinkStatus = ILC_LINK_STATUS.OFF;
                Find<Button>(link).PerformClick();
                Assert.Equal(1, clicks);
            });
        }

        [Fact]
        public void ProgressFormSetsTitleAppendsAndClearsMessages()
        {
            UI.Run(() =>
            {
                using (ProgressForm.ProgressForm form = new ProgressForm.ProgressForm())
                {
                    form.Show();
                    form.SetTitle("Upload");
                    Assert.Equal("Upload", Find<TextBox>(form, "textBoxTitleProgress").Text);

                    TextBox log = Find<TextBox>(form, "textBoxMessage");
                    // Each SetMessage adds its text plus a line end and leaves the caret after the
                    // last line.
                    form.SetMessage("one");
                    form.SetMessage("two");
                    Assert.Equal("one" + Environment.NewLine + "two" + Environment.NewLine, log.Text);
                    Assert.Equal(log.Text.Length, log.SelectionStart);

                    form.ClearMessage();
                    Assert.Equal("", log.Text);
                }

                // With TopLevel false the progress form can sit inside a panel, where it is
                // expected to centre itself. In this 800 by 600 panel, a 300 by 200 form would go
                // to 250, 200.
                using (Form main = new Form())
                using (ProgressForm.ProgressForm child = new ProgressForm.ProgressForm { TopLevel = false })
                {
                    Panel parent = new Panel { Size = new Size(800, 600) };
                    parent.Controls.Add(child);
                    main.Controls.Add(parent);
                    main.Show();
                    child.Show();
                    Point centre = new Point((800 - child.Width) / 2, (600 - child.Height) / 2);
                    UI.PumpUntil(() => child.Location == centre, 2000);
                    Assert.Equal(centre, child.Location);
                }
            });
        }

        [Fact]
        public void ProgressMessagesReachTheLogAndTheProgressControl()
        {
            UI.Run(() =>
            {
                using (ProgressForm.ProgressForm form = new ProgressForm.ProgressForm())
                {
                    form.Show();
                    CommonFunctions common = new CommonFunctions();
                    // The text is put in unmanaged Unicode memory, and its address travels as
                    // LParam with WParam 3. Freeing it right after is possible because SendMessage
                    // delivers to the form's WndProc before it returns, directly or through
                    // Invoke.
                    IntPtr text = Marshal.StringToHGlobalUni("Reseller");
                    try { common.SendMessage(form.Handle, 32769, (IntPtr)3, text); }
                    finally { Marshal.FreeHGlobal(text); }
                    Assert.Equal("Reseller" + Environment.NewLine, Find<TextBox>(form, "textBoxMessage").Text);

                    ProgressBar bar = Find<ProgressBar>(form);
                    TranspControl percent = Find<TranspControl>(form);
                    // WParam 1 sets LParam percent of the bar's range. With a 0 to 100 range, 0 +
                    // 100 * 40 / 100 gives 40, and the percent control shows 40%. WParam 2 then
                    // fills the bar and WParam 0 empties it.
                    common.SendMessage(form.Handle, 32769, (IntPtr)1, (IntPtr)40);
                    Assert.Equal(40, bar.Value);
                    Assert.Equal("40%", percent.Text);
                    common.SendMessage(form.Handle, 32769, (IntPtr)2, IntPtr.Zero);
                    Assert.Equal(bar.Maximum, bar.Value);
                    Assert.Equal("100%", percent.Text);
                    common.SendMessage(form.Handle, 32769, (IntPtr)0, IntPtr.Zero);
                    Assert.Equal(0, bar.Value);
                    Assert.Equal("0%", percent.Text);
                }
            });
        }

        /// <summary>
        /// Pairs each name, in order, with the bitmap that image gives for it.
        /// </summary>
        private static List<PictureGridControl.s_DISPLAY_IMAGE> Images(IEnumerable<string> names, Func<string, Bitmap> image)
        {
            return names.Select(n => new PictureGridControl.s_DISPLAY_IMAGE { ImageName = n, ImageData = image(n) }).ToList();
        }

        [Fact]
        public void ButtonGridControlShowsTheNamedImageAtThePositionsSize()
        {
            UI.Run(() =>
            {
                ButtonGridControl grid = new ButtonGridControl();
                Bitmap wanted = Filled(Color.Red);
                // Only the CMDLG02 name gets the red bitmap, so Assert.Same shows the image was
                // found by name, not by its place in the list.
                var images = Images(new[] { "other.bmp", "CMDLG02.bmp", "bmove01.png" }, n => n.StartsWith("CMDLG02") ? wanted : Filled(Color.Blue));
                PictureBox picture = Find<PictureBox>(grid);

                grid.SetControl(1, 0, "Menu", images);
                Assert.Same(wanted, picture.BackgroundImage);
                Assert.Equal(new Size(30, 30), picture.Size);
                Assert.Equal("Menu", Find<Label>(grid).Text);

                grid.SetControl(7, 1, "Move", images);
                Assert.Equal(new Size(50, 24), picture.Size);

                Assert.Throws<InvalidOperationException>(() => grid.SetControl(3, 0, "None", images));

                int clicks = 0;
                grid.SmallPictChangeRequest += (sender, args) => clicks++;
                Click(picture);
                Assert.Equal(1, clicks);

                Bitmap image = Filled(Color.Green);
                // The picture must get the very bitmap passed in, not a copy.
                grid.SubsSmallBackground(image, grid);
                Assert.Same(image, picture.BackgroundImage);
            });
        }

        [Fact]
        public void PictureGridControlNamesAndPicksImagesInGridOrder()
        {
            UI.Run(() =>
            {
                PictureGridControl grid = new PictureGridControl();
                DataTable table = new DataTable();
                // IconName lists 20 file names in grid order: the four Cmmnu names come first, so
                // Cmtun01 is row 4.
                grid.IconName(ref table);
                Assert.Equal(20, table.Rows.Count);
                Assert.Equal("Cmmnu01", table.Rows[0]["FileName"]);
                Assert.Equal("Cmmnu04", table.Rows[3]["FileName"]);
                Assert.Equal("Cmtun01", table.Rows[4]["FileName"]);

                var images = Images(new[] { "cmtun04.bmp", "Cmtun02.BMP", "Cmtun01.bmp", "Cmtun03.bmp", "Cmmnu01.bmp" }, n => Filled(Color.White));
                // For grid row 1 only the Cmtun names are kept, matched without regard to case and
                // sorted 01 to 04. Each name keeps its own spelling, and Cmmnu01 is left out.
                var row = grid.SetPictSubList(1, images);
                Assert.Equal(new[] { "Cmtun01.bmp", "Cmtun02.BMP", "Cmtun03.bmp", "cmtun04.bmp" }, row.Select(x => x.ImageName));
            });
        }

        [Fact]
        public void PictureGridControlDisplaysImagesWithBlackMadeTransparent()
        {
            UI.Run(() =>
            {
                PictureGridControl grid = new PictureGridControl();
                // Each 40 by 40 source is black on its left half and white on its right. The shown
                // image must match its box's size, with the black part fully transparent and the
                // white part opaque. The right-most column is expected to be transparent as well.
                var images = Images(new[] { "a", "b", "c", "d" }, n =>
                {
                    Bitmap b = Filled(Color.White, 40, 40);
                    using (Graphics g = Graphics.FromImage(b))
                        g.FillRectangle(Brushes.Black, 0, 0, 20, 40);
                    return b;
                });
                grid.DisplayImage(images);
                foreach (PictureBox box in grid.Controls[0].Controls.OfType<PictureBox>())
                {
                    Bitmap shown = (Bitmap)box.BackgroundImage;
                    Assert.Equal(box.Size, shown.Size);
                    Assert.Equal(0, shown.GetPixel(1, 1).A);
                    Assert.Equal(Color.FromArgb(255, 255, 255, 255), shown.GetPixel(shown.Width - 2, 1));
                    Assert.Equal(0, shown.GetPixel(shown.Width - 1, 1).A);
                }
            });
        }

        [Fact]
        public void PictureGridControlSizesPicturesForEachScreen()
        {
            UI.Run(() =>
            {
                PictureGridControl grid = new PictureGridControl();
                PictureBox[] boxes = grid.Controls[0].Controls.OfType<PictureBox>().ToArray();
                Label label = grid.Controls[0].Controls.OfType<Label>().First();
                Size labelSize = label.Size;

                // Row 0 of SYRIMEXScreenDimension.ImageDimensions scales width and height by 4
                // over 3, so 96 by 48 becomes 128 by 64. Row 1 holds only ones, so 50 by 40 stays
                // as given. The label's size must not change.
                grid.SetPictDimension(0, 96, 48);
                Assert.All(boxes, b => Assert.Equal(new Size(128, 64), b.Size));
                Assert.Equal(labelSize, label.Size);

                grid.SetPictDimension(1, 50, 40);
                Assert.All(boxes, b => Assert.Equal(new Size(50, 40), b.Size));
            });
        }

        [Fact]
        public void PictureGridControlReportsClicksWithTheirPositions()
        {
            UI.Run(() =>
            {
                PictureGridControl grid = new PictureGridControl();
                TableLayoutPanel table = (TableLayoutPanel)grid.Controls[0];
                List<Point> positions = new List<Point>();
                grid.PictChangeRequest += (sender, args) => positions.Add(args.pictControlPosition);
                int back = 0;
                grid.BackChangeRequest += (sender, args) => back = args.backControlSize;

                // Each control clicked at these cells must report its own column and row, in click
                // order. A click on the table itself raises BackChangeRequest with size 1.
                foreach (Point cell in new[] { new Point(0, 0), new Point(1, 0), new Point(0, 2), new Point(1, 2) })
                    Click(table.GetControlFromPosition(cell.X, cell.Y));
                Click(table);

                Assert.Equal(new[] { new Point(0, 0), new Point(1, 0), new Point(0, 2), new Point(1, 2) }, positions);
                Assert.Equal(1, back);

                Bitmap image = Filled(Color.Green);
                // SubsImage puts the bitmap on the control at the position in the arguments, and
                // SubsBackground on the control passed. Both must keep the very bitmap given.
                grid.SubsImage(image, new PictureGridControl.PictClickArgs { pictControlPosition = new Point(1, 2) });
                Assert.Same(image, table.GetControlFromPosition(1, 2).BackgroundImage);
                grid.SubsBackground(image, table);
                Assert.Same(image, table.BackgroundImage);
            });
        }

        [Fact]
        public void HelpFileFormNavigatesOnlyWhenTheFileChangesAndHidesOnClose()
        {
            UI.Run(() =>
            {
                HelpFileForm.HelpFileForm help = new HelpFileForm.HelpFileForm();
                help.Show();
                Panel loading = Find<Panel>(help, "panelLoad");

                // Init shows the loading panel with its text when it starts on a file. Called
                // again with the same file, it must leave the panel alone, while a different file
                // shows the panel again.
                help.Init("Loading help", "/tmp/first.mht");
                Assert.Equal("Loading help", Find<Label>(help, "labelLoading").Text);
                Assert.True(loading.Visible);

                loading.Visible = false;
                help.Init("Loading help", "/tmp/first.mht");
                Assert.False(loading.Visible);
                help.Init("Loading help", "/tmp/second.mht");
                Assert.True(loading.Visible);

                // Close only hides the form so it can be shown again, but a close for
                // ApplicationExitCall must not be cancelled. That close is raised through the
                // protected OnFormClosing by reflection. Dispose comes last, since Close left the
                // form alive.
                help.Close();
                Assert.False(help.Visible);
                Assert.False(help.IsDisposed);

                FormClosingEventArgs exit = new FormClosingEventArgs(CloseReason.ApplicationExitCall, false);
                typeof(Form).GetMethod("OnFormClosing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(help, new object[] { exit });
                Assert.False(exit.Cancel);
                help.Dispose();
            });
        }

        [Fact]
        public void SkipUpdateFormCountsDownToNo()
        {
            UI.Run(() =>
            {
                using (SkipUpdateForm form = new SkipUpdateForm())
                {
                    // ShowDialog returns only once the form closes itself. It must answer No after
                    // 5 to 9 seconds, with the countdown label left at -1.
                    Stopwatch watch = Stopwatch.StartNew();
                    Assert.Equal(DialogResult.No, form.ShowDialog());
                    Assert.InRange(watch.ElapsedMilliseconds, 5000, 9000);
                    Assert.Equal("-1", Find<Label>(form, "SkipNumber").Text);
                }
            });
        }

        [Fact]
        public void SkipUpdateFormSkipControlsCloseWithYes()
        {
            UI.Run(() =>
            {
                // A click on each of the three controls must close a form with Yes, so each name
                // gets a fresh form. Localize sets the SkipText label's text.
                foreach (string name in new[] { "SkipButton", "SkipText", "SkipNumber" })
                {
                    SkipUpdateForm form = new SkipUpdateForm();
                    form.Localize("Skip now");
                    Assert.Equal("Skip now", Find<Label>(form, "SkipText").Text);
                    form.Show();
                    Click(Find<Control>(form, name));
                    Assert.Equal(DialogResult.Yes, form.DialogResult);
                    Assert.False(form.Visible);
                }
            });
        }
    }
}
