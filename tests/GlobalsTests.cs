/*
 * Exercises the static helpers of StaticGlobals on the UI thread through UI.Run, except the last
 * test, which calls its function directly. The helpers share process-wide state: ProtocolsDir,
 * GroupList, the theme index, the language, the message handle and the shared progress form. Tests
 * therefore set that state up through Group and similar calls, and put back theme and language
 * when they finish. MainForm records the callbacks the globals forward to it, Row builds vehicle
 * records, and Device reads uploaded files back from a device. Answer closes modal dialogs that
 * would otherwise block a call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using PWGGlobals;
using PWGTEMPLATE;
using VELRIRIX;
using Xunit;
using static PWGGlobals.StaticGlobals;

namespace Parts.Tests
{
    /// <summary>
    /// Each method appends its name and argument to Calls, so a test can check which forwarded
    /// calls arrived, in what order and with what text.
    /// </summary>
    public class MainForm : Form
    {
        public List<string> Calls = new List<string>();
        public void DisplayStatus(string text) { Calls.Add("DisplayStatus " + text); }
        public void DisplayDeviceInfo(string text) { Calls.Add("DisplayDeviceInfo " + text); }
        public void DisplayBackground(bool visible) { Calls.Add("DisplayBackground " + visible); }
        public void EnableTreeMenu(byte flag) { Calls.Add("EnableTreeMenu " + flag); }
        public void DisableTreeMenu() { Calls.Add("DisableTreeMenu"); }
        public void ResetTreeMenu() { Calls.Add("ResetTreeMenu"); }
    }

    public class GlobalsTests
    {
        /// <summary>
        /// Error text expected from every operation that returns CVelriRix.REFUSED.
        /// </summary>
        private const string Refused = "The licence server refused the request";

        /// <summary>
        /// Creates a uniquely named temp directory and points the global ProtocolsDir at it. It
        /// also replaces GroupList with a single group of the given ID, so later queries see only
        /// that group's files.
        /// </summary>
        private static string Group(string id)
        {
            string dir = Path.Combine(Path.GetTempPath(), "parts-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            ProtocolsDir = dir;
            GroupList = new List<s_GROUP> { new s_GROUP { ID = id } };
            return dir;
        }

        /// <summary>
        /// Builds one CRLF-terminated record of 15 semicolon-separated fields, with the protocol at
        /// index 10 and the protocol ID at index 11. For example, Row("2", "Fiat", "PF0200",
        /// "PI0300") gives "2;Fiat;Model;Desc;Engine;90;Petrol;EngDesc;ECU;1.0;PF0200;PI0300;;;".
        /// </summary>
        private static string Row(string id, string brand, string protocol = "PF0100", string protocolID = "000")
        {
            return string.Join(";", id, brand, "Model", "Desc", "Engine", "90", "Petrol", "EngDesc", "ECU", "1.0", protocol, protocolID, "", "", "") + "\r\n";
        }

        /// <summary>
        /// Reads a file back from the device at the given index. It returns the bytes when
        /// DownloadFile reports 0 and null on any other status, so absence can be checked with
        /// Assert.Null.
        /// </summary>
        private static byte[] Device(string path, int index = 0)
        {
            byte[] data = null;
            return PWGIII.DownloadFile(index, path, ref data) == 0 ? data : null;
        }

        /// <summary>
        /// Encodes a bitmap as BMP bytes so it can be stored as a zip entry.
        /// </summary>
        private static byte[] Bmp(Bitmap bitmap)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Answers the modal dialogs as they open, in order, and records their captions.
        /// </summary>
        private static System.Windows.Forms.Timer Answer(List<string> captions, params DialogResult[] answers)
        {
            // Answers are used in the order the dialogs appear; once the queue is empty, later
            // dialogs are left open.
            Queue<DialogResult> queue = new Queue<DialogResult>(answers);
            // A Windows Forms timer ticks on the UI thread. The modal loop of ShowDialog keeps
            // pumping messages, so ticks still fire while the call under test is blocked.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // Picks the first visible modal form. Setting its DialogResult closes it and lets
                // the blocked call continue.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                if (box != null && queue.Count > 0)
                {
                    captions.Add(box.Text);
                    box.DialogResult = queue.Dequeue();
                }
            };
            timer.Start();
            // Callers wrap the timer in using, so it stops when the block ends.
            return timer;
        }

        [Fact]
        public void ThemeColoursThePanelsAndTheirTitles()
        {
            UI.Run(() =>
            {
                Panel parent = new Panel(), child = new Panel();
                Label parentTitle = new Label(), childTitle = new Label();
                var panels = new List<s_PANEL> { new s_PANEL(parent, parentTitle), new s_PANEL(child, childTitle) };

                // At index 0, the first s_PANEL gets the parent style: a light blue panel and a
                // bold italic title with a single border. The second gets the child style: a
                // silver title with no border.
                SetThemeIndex(0);
                SetTheme(panels);
                Assert.Equal(Color.FromArgb(233, 241, 252), parent.BackColor);
                Assert.Equal(Color.FromArgb(191, 219, 255), parentTitle.BackColor);
                Assert.Equal(BorderStyle.FixedSingle, parentTitle.BorderStyle);
                Assert.Equal(FontStyle.Bold | FontStyle.Italic, parentTitle.Font.Style);
                Assert.Equal(Color.Silver, childTitle.BackColor);
                Assert.Equal(BorderStyle.None, childTitle.BorderStyle);

                // The first s_THEME_PANEL styles the parent panel and its title, the second styles
                // the child. Index 7 is then selected so the assigned theme is applied.
                AssignTheme(new s_THEME(new s_THEME_PANEL(Color.Red, new s_THEME_LABEL(Color.Green, Color.White, BorderStyle.Fixed3D, FontStyle.Underline)),
                                        new s_THEME_PANEL(Color.Blue, new s_THEME_LABEL(Color.Yellow, Color.Black, BorderStyle.None, FontStyle.Regular))));
                SetThemeIndex(7);
                SetTheme(panels);
                Assert.Equal(Color.Red, parent.BackColor);
                Assert.Equal(Color.Green, parentTitle.BackColor);
                Assert.Equal(Color.White, parentTitle.ForeColor);
                Assert.Equal(Color.Blue, child.BackColor);
                Assert.Equal(Color.Yellow, childTitle.BackColor);
                // The theme index is static, so it is put back for other tests.
                SetThemeIndex(0);
            });
        }

        [Fact]
        public void CallbacksReachTheMainFormsMethods()
        {
            UI.Run(() =>
            {
                MainForm main = new MainForm();
                // After registration, the static display and tree-menu helpers forward to this
                // form.
                SetGlobalMain(main);
                SetLanguage("en");
                // A string key is passed in. The form receives the English text "Cars", while
                // lastStatusMessage keeps the untranslated key.
                DisplayStatus("IDS_VEHICLES_CARS");
                DisplayDeviceInfo("SN 42");
                DisplayBackground(true);
                EnableTreeMenu((byte)NODE_MASK.DEVICE);
                DisableTreeMenu();
                ResetTreeMenu();
                Assert.Equal(new[] { "DisplayStatus Cars", "DisplayDeviceInfo SN 42", "DisplayBackground True", "EnableTreeMenu 2", "DisableTreeMenu", "ResetTreeMenu" }, main.Calls);
                Assert.Equal("IDS_VEHICLES_CARS", lastStatusMessage);
            });
        }

        [Fact]
        public void SetLanguageSwitchesStringsAndRetranslatesOpenForms()
        {
            UI.Run(() =>
            {
                using (Form form = new Form())
                {
                    // Only a control whose Tag is a known key is retranslated; a Tag that is not a
                    // key leaves Text untouched. The tagged label sits inside a panel, so nested
                    // controls must also be reached.
                    Label tagged = new Label { Tag = "IDS_VEHICLES_BOATS" }, plain = new Label { Text = "keep", Tag = "not a key" };
                    Panel panel = new Panel();
                    panel.Controls.Add(tagged);
                    form.Controls.Add(panel);
                    form.Controls.Add(plain);
                    // Showing the form puts it among the open forms that SetLanguage walks.
                    form.Show();
                    try
                    {
                        SetLanguage("it");
                        Assert.Equal("Riprova", LOC.GetString("IDS_ILK_RETRY"));
                        Assert.Equal("Barche", tagged.Text);
                        Assert.Equal("keep", plain.Text);
                        // An unknown key comes back unchanged.
                        Assert.Equal("Device error 5", LOC.GetString("Device error 5"));
                        SetLanguage("en");
                        Assert.Equal("Boats", tagged.Text);
                    }
                    finally { SetLanguage("en"); }
                }
            });
        }

        [Fact]
        public void DeviceSecurityEndsAtTheLicenceServersRefusal()
        {
            UI.Run(() =>
            {
                string error = "";
                // Unlock, erase and signature all stop at the server's refusal and report it
                // through the ref error string.
                Assert.Equal(CVelriRix.REFUSED, UnlockDevice(0, ref error));
                Assert.Equal(Refused, error);
                error = "";
                Assert.Equal(CVelriRix.REFUSED, EraseDevice(0, ref error));
                Assert.Equal(Refused, error);
                error = "";
                Assert.Equal(CVelriRix.REFUSED, MakeSignature(0, ref error));
                Assert.Equal(Refused, error);
            });
        }

        [Fact]
        public void DownloadsEndAtTheLicenceServersRefusal()
        {
            UI.Run(() =>
            {
                string dir = Group("CAR"), error = "";
                Assert.Equal(CVelriRix.REFUSED, DownloadUpdater("Updater", dir, ref error));
                Assert.Equal(Refused, error);
                error = "";
                Assert.Equal(CVelriRix.REFUSED, DownloadInstallation("PWG3", dir, ref error));
                Assert.Equal(Refused, error);
                // DownloadTestProtocols has no error parameter; only its status is checked.
                Assert.Equal(CVelriRix.REFUSED, DownloadTestProtocols(dir, new List<s_REPORT>()));

                List<string> captions = new List<string>();
                // DownloadDLLs reports the refusal in a dialog captioned "Error", which Answer
                // closes with OK.
                using (Answer(captions, DialogResult.OK))
                    Assert.Equal(CVelriRix.REFUSED, DownloadDLLs(dir));
                Assert.Equal(new[] { "Error" }, captions);
                // The target directory stays empty, so nothing is written when a download is
                // refused.
                Assert.Empty(Directory.GetFileSystemEntries(dir));
            });
        }

        [Fact]
        public void ProtocolQueriesFollowTheUsersGroups()
        {
            UI.Run(() =>
            {
                string dir = Group("CAR");
                // Rows 1 and 3 share PF0100 with protocol ID "000"; row 2 uses PF0200 and PI0300.
                File.WriteAllText(Path.Combine(dir, "AUTOUSR.dat"), Row("1", "Alfa") + Row("2", "Fiat", "PF0200", "PI0300") + Row("3", "Fiat"));
                List<string> list = new List<string>();
                MakeAvailableProtocolList(ref list);
                // The list holds each protocol value once and leaves out the "000" protocol ID.
                Assert.Equal(new[] { "PF0100", "PF0200", "PI0300" }, list);

                ProtocolsList = list;
                // With ProtocolsList set, a file named in the list gives false, an unlisted name
                // with a lower-case pf prefix gives true, and an XX prefix gives false.
                Assert.False(IsProtocolInstalled(@"Protocol\Car\PF0200.bin"));
                Assert.True(IsProtocolInstalled(@"Protocol\Car\pf0999.bin"));
                Assert.False(IsProtocolInstalled(@"Protocol\Car\XX0999.bin"));

                // Only CAR is in GroupList, so a Bike folder under Protocol counts as disabled. A
                // path without a Protocol folder does not.
                Assert.True(IsProtocolOfDisabledVehicle(@"C:\Data\Protocol\Bike\PF0100.bin"));
                Assert.False(IsProtocolOfDisabledVehicle(@"C:\Data\Protocol\Car\PF0100.bin"));
                Assert.False(IsProtocolOfDisabledVehicle(@"C:\Data\Other\PF0100.bin"));
                // moto.lst belongs to a group the user lacks, while AUTOUSR.lst matches CAR.
                Assert.True(IsWrongVehicleList("moto.lst"));
                Assert.False(IsWrongVehicleList("AUTOUSR.lst"));
                Assert.Equal("TRTT", DefaultVehiclesFileName("TRACT"));

                foreach (string name in new[] { "AUTO.lst", "MOTO.lst", "MOTOUSR.lst", "Other.lst", "BOAT.dat" })
                    File.WriteAllText(Path.Combine(dir, name), "");
                // Of the files created, only MOTO.lst is deleted. The CAR lists, the user list
                // MOTOUSR.lst, the unrelated Other.lst and the .dat files stay.
                ClearUnusedVehicleList();
                Assert.Equal(new[] { "AUTO.lst", "AUTOUSR.dat", "BOAT.dat", "MOTOUSR.lst", "Other.lst" },
                             Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(x => x, StringComparer.Ordinal));
            });
        }

        [Fact]
        public void TemplateVehicleListInfoListsBrands()
        {
            UI.Run(() =>
            {
                string[] brands = { "Alfa", "Bmw", "Citroen", "Dacia", "Fiat", "Ford", "Jeep" };
                // Version 1.00 templates carry their own VehicleList instead of reading a file.
                s_TEMPLATE old = new s_TEMPLATE { Version = "1.00", VehicleList = brands.Select(b => new s_TEMPLATE_VEHICLE { Brand = b }).ToList() };
                string nl = Environment.NewLine;
                // Without the full flag, seven brands are cut to the first five, each followed by
                // a newline, then "...".
                Assert.Equal(string.Concat(brands.Take(5).Select(b => b + nl)) + "...", TemplateVehicleListInfo(old, false));
                Assert.Equal(string.Concat(brands.Select(b => b + nl)), TemplateVehicleListInfo(old, true));

                string dir = Group("CAR");
                File.WriteAllText(Path.Combine(dir, "AUTO.lst"), Row("1", "Alfa") + Row("2", "Fiat") + Row("3", "Fiat"));
                File.WriteAllText(Path.Combine(dir, "Mine.lst"), Row("1", "Jeep"));
                // Version 2.00 reads the group's default list AUTO.lst and gives each brand once:
                // the records Alfa, Fiat, Fiat yield Alfa and Fiat.
                Assert.Equal("Alfa" + nl + "Fiat" + nl, TemplateVehicleListInfo(new s_TEMPLATE { Version = "2.00", VehicleGroup = "CAR" }, false));
                // A VehiclesFileName makes it read Mine.lst instead.
                Assert.Equal("Jeep" + nl, TemplateVehicleListInfo(new s_TEMPLATE { Version = "2.00", VehicleGroup = "CAR", VehiclesFileName = "Mine" }, false));
            });
        }

        [Fact]
        public void CustomVehicleListFollowsTheDevicesFile()
        {
            UI.Run(() =>
            {
                string dir = Group("CAR"), local = Path.Combine(dir, "AUTOUSR.dat");
                byte[] onDevice = Encoding.Default.GetBytes(Row("1", "Alfa") + Row("3", "Fiat"));
                // Places the user vehicle list on device 0.
                PWGIII.UploadFile(0, @"\user\AUTOUSR.dat", onDevice, onDevice.Length);

                // Finding the list on the device also copies it to AUTOUSR.dat in ProtocolsDir.
                Assert.True(IsCustomVehicleListPresent(0));
                Assert.Equal(onDevice, File.ReadAllBytes(local));
                DateTime written = new DateTime(2020, 1, 1);
                // Content is unchanged, so the local copy is not rewritten and its write time
                // stays as set.
                File.SetLastWriteTime(local, written);
                Assert.True(IsCustomVehicleListPresent(0));
                Assert.Equal(written, File.GetLastWriteTime(local));
                // A local copy that differs is overwritten with the device's bytes.
                File.WriteAllText(local, "changed");
                Assert.True(IsCustomVehicleListPresent(0));
                Assert.Equal(onDevice, File.ReadAllBytes(local));

                File.WriteAllText(Path.Combine(dir, "AUTO.lst"), Row("1", "Alfa") + Row("2", "Bmw") + Row("3", "Fiat"));
                // AUTOUSR.lst receives only the AUTO.lst rows matching the device list: rows 1 and
                // 3 survive and the Bmw row 2 is dropped.
                Assert.Equal(0, CreateCustomVehicleList());
                Assert.Equal(Row("1", "Alfa") + Row("3", "Fiat"), File.ReadAllText(Path.Combine(dir, "AUTOUSR.lst")));

                // The path differs in case and leading slash from the upload path, yet it removes
                // the same device file.
                PWGIII.Delete_File(0, @"USER\AUTOUSR.dat");
                // Once the device lacks the list, the local copy is deleted and no AUTOUSR.lst is
                // produced.
                Assert.False(IsCustomVehicleListPresent(0));
                Assert.False(File.Exists(local));
                Assert.Equal(0, CreateCustomVehicleList());
                Assert.False(File.Exists(Path.Combine(dir, "AUTOUSR.lst")));
            });
        }

        [Fact]
        public void TemplateUploadsLeaveTheirFilesOnTheDevice()
        {
            UI.Run(() =>
            {
                string dir = Group("CAR");
                progressForm.Show();
                using (ZipFile graphics = new ZipFile())
                {
                    // Only the image under img/ is expected in the device's IMAGES folder; the
                    // text entry is skipped.
                    graphics.AddEntry("img/Cmmnu01.bmp", Bmp(ComponentsTests.Filled(Color.Red, 4, 4)));
                    graphics.AddEntry("readme.txt", "text");
                    graphics.Save(Path.Combine(dir, "Gfx.GPH"));
                }
                File.WriteAllText(Path.Combine(dir, "Custom.LNG"), "lng");
                File.WriteAllText(Path.Combine(dir, "Custom.DLG"), "dlg");
                s_TEMPLATE template = new s_TEMPLATE
                {
                    DeviceName = "Garage Rossi", VehicleGroup = "CAR", GraphicsFileName = "Gfx",
                    LanguageList = new List<s_TEMPLATE_LANGUAGE>
                    {
                        new s_TEMPLATE_LANGUAGE { ID = "en" },
                        new s_TEMPLATE_LANGUAGE { ID = "it", FileName = "Custom", DlfileName = "Custom", Startup = true }
                    },
                    VehicleList = new List<s_TEMPLATE_VEHICLE> { new s_TEMPLATE_VEHICLE { Brand = "Alfa" }, new s_TEMPLATE_VEHICLE { Brand = "Citroën" } }
                };

                Assert.Equal(0, UpgradeTemplateGraphics(dir, template, 0));
                Assert.NotNull(Device(@"IMAGES\Cmmnu01.bmp"));
                Assert.Null(Device(@"IMAGES\readme.txt"));
                // The index gets one line per template language, in template order.
                Assert.Equal(0, UpgradeTemplateLanguageIndex(template, 0));
                Assert.Equal("M8000;ENG1;English\r\nM8001;ITA1;Italiano\r\n".Replace("\r\n", Environment.NewLine), Encoding.Default.GetString(Device(@"LANGUAGE\LANGUAGE.IDX")));
                // Only the language that names FileName and DlfileName gets custom files:
                // Custom.LNG becomes ITA2.LNG and Custom.DLG becomes DATALOG\ITA2.DLG.
                Assert.Equal(0, UpgradeTemplateCustomLanguages(dir, template, 0));
                Assert.Equal("lng", Encoding.Default.GetString(Device(@"LANGUAGE\ITA2.LNG")));
                Assert.Equal(0, UpgradeTemplateCustomDatalogging(dir, template, 0));
                Assert.Equal("dlg", Encoding.Default.GetString(Device(@"DATALOG\ITA2.DLG")));
                Assert.Equal(0, UpgradeTemplateReseller(template, 0));
                Assert.Equal("Garage Rossi", Encoding.Default.GetString(Device(@"\user\Reseller.dat")));
                // The language flagged Startup is written to Startup.dat; passing 1 targets the
                // second device.
                Assert.Equal(0, UpgradeTemplateStartupLanguage(template, 0));
                Assert.Equal("ITA", Encoding.Default.GetString(Device(@"SYSTEM\Startup.dat")));
                Assert.Equal(0, UpgradeTemplateStartupLanguage(template, 1));
                Assert.Equal("ITA", Encoding.Default.GetString(Device(@"SYSTEM\Startup.dat", 1)));

                // A one-byte custom list is placed first to show that the next upload removes it.
                PWGIII.UploadFile(0, @"\user\AUTOUSR.dat", new byte[1], 1);
                // With no VehiclesFileName, the custom list is removed and the template's brands
                // go to Automfg.dat one per line. The non-ASCII brand round-trips through
                // Encoding.Default.
                Assert.Equal(0, UpgradeTemplateVehicleList(dir, template, 0, false));
                Assert.Null(Device(@"\user\AUTOUSR.dat"));
                Assert.Equal("Alfa" + Environment.NewLine + "Citroën" + Environment.NewLine, Encoding.Default.GetString(Device(@"\user\Automfg.dat")));

                // With VehiclesFileName set, Mine.lst is copied locally to AUTOUSR.lst. The device
                // copy keeps each record's id and protocol fields, and every line ends in ";1.0".
                template.VehiclesFileName = "Mine";
                File.WriteAllText(Path.Combine(dir, "Mine.lst"), Row("7", "Jeep", "PF0700", "PI0701") + Row("8", "Jeep"));
                Assert.Equal(0, UpgradeTemplateVehicleList(dir, template, 0, false));
                Assert.Equal(File.ReadAllText(Path.Combine(dir, "Mine.lst")), File.ReadAllText(Path.Combine(dir, "AUTOUSR.lst")));
                string[] lines = Encoding.Default.GetString(Device(@"USER\AUTOUSR.dat")).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(new[] { "7", "8" }, lines.Select(l => l.Split(';')[0]));
                Assert.Equal(new[] { "PF0700", "PF0100" }, lines.Select(l => l.Split(';')[10]));
                Assert.Equal(new[] { "PI0701", "000" }, lines.Select(l => l.Split(';')[11]));
                Assert.All(lines, l => Assert.EndsWith(";1.0", l));
                // AUTO.lst becomes Mine's rows plus a Fiat row 9, and only Mine's rows pass into
                // AUTOUSR.lst.
                File.WriteAllText(Path.Combine(dir, "AUTO.lst"), File.ReadAllText(Path.Combine(dir, "Mine.lst")) + Row("9", "Fiat"));
                Assert.Equal(0, CreateCustomVehicleList());
                Assert.Equal(File.ReadAllText(Path.Combine(dir, "Mine.lst")), File.ReadAllText(Path.Combine(dir, "AUTOUSR.lst")));
                // The transfer messages shown in the progress form's text boxes mention
                // Automfg.dat.
                Assert.Contains("Automfg.dat", Controls(progressForm).OfType<TextBox>().Select(t => t.Text).Aggregate((a, b) => a + b));
                // The progress form is shared, so its messages are cleared and it is hidden for
                // later tests.
                progressForm.ClearMessage();
                progressForm.Hide();
            });
        }

        /// <summary>
        /// Enumerates every descendant depth-first, each parent before its children.
        /// </summary>
        private static IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        [Fact]
        public void DeviceTransfersReportToTheMessageHandle()
        {
            UI.Run(() =>
            {
                MainForm main = new MainForm();
                // Forces the form's handle to be created before it is registered.
                main.CreateControl();
                SetGlobalMain(main);
                progressForm.Show();
                // Exactly one percentage control is expected on the progress form.
                Control percent = Controls(progressForm).OfType<CommonComponents.TranspControl>().Single();
                s_TEMPLATE template = new s_TEMPLATE { DeviceName = "Shop" };
                try
                {
                    // With the progress form's handle registered, a reseller upload drives the
                    // percentage to 100%.
                    SetMessageHandle(progressForm.Handle);
                    UpgradeTemplateReseller(template, 0);
                    Assert.Equal("100%", percent.Text);

                    // After this message and ResetMessageHandle, a further upload leaves the
                    // percentage at 0%.
                    new CommonResources.CommonFunctions().SendMessage(progressForm.Handle, 32769, IntPtr.Zero, IntPtr.Zero);
                    ResetMessageHandle();
                    UpgradeTemplateReseller(template, 0);
                    Assert.Equal("0%", percent.Text);
                }
                finally
                {
                    // Clears the device layer's handle directly, so a failed assertion cannot
                    // leave it posting to the shared form.
                    PWGIII.SetMessageHandle(IntPtr.Zero);
                    progressForm.Hide();
                }
            });
        }

        [Fact]
        public void ShowHelpShowsTheHelpForm()
        {
            UI.Run(() =>
            {
                ShowHelp("Loading help", "/tmp/help.mht");
                Assert.True(HelpForm.Visible);
                // The help form's single label shows the message passed to ShowHelp.
                Assert.Equal("Loading help", Controls(HelpForm).OfType<Label>().Single().Text);
                HelpForm.Close();
                Assert.False(HelpForm.Visible);
            });
        }

        [Fact]
        public void MakePreviewDrawsLogoAndMenuIntoAThumbnail()
        {
            UI.Run(() =>
            {
                string dir = Group("CAR"), file = Path.Combine(dir, "Template.zip");
                // A 320 by 240 red logo with a black 80 by 60 block in its bottom-right corner,
                // plus a 60 by 60 lime menu icon.
                Bitmap logo = ComponentsTests.Filled(Color.Red, 320, 240);
                using (Graphics g = Graphics.FromImage(logo))
                    g.FillRectangle(Brushes.Black, 240, 180, 80, 60);
                using (ZipFile template = new ZipFile())
                {
                    template.AddEntry("LOGO.BMP", Bmp(logo));
                    template.AddEntry("menu/Cmmnu01.bmp", Bmp(ComponentsTests.Filled(Color.Lime, 60, 60)));
                    template.Save(file);
                }

                Image preview = null;
                MakePreview(file, ref preview);
                Bitmap thumb = (Bitmap)preview;
                // The preview is scaled to 100 by 75, 3.2 source pixels per thumbnail pixel.
                Assert.Equal(new Size(100, 75), thumb.Size);
                // The centre shows the red logo, and near the top left the lime menu icon is drawn
                // over it.
                Assert.True(thumb.GetPixel(50, 40).R > 200 && thumb.GetPixel(50, 40).G < 50);
                Assert.True(thumb.GetPixel(15, 12).G > 200 && thumb.GetPixel(15, 12).R < 50);
                // Pixel (92, 70) maps to about (294, 224), inside the black block. It must not
                // come out opaque black.
                Color keyed = thumb.GetPixel(92, 70);
                Assert.False(keyed.A == 255 && keyed.R + keyed.G + keyed.B == 0);
            });
        }

        [Fact]
        public void WriteSoftwareLogAddsTheExceptionToTheProtectedLog()
        {
            UI.Run(() =>
            {
                string previous = Environment.CurrentDirectory;
                // The log is written relative to the current directory, so a fresh temp directory
                // isolates it.
                Environment.CurrentDirectory = Group("CAR");
                try
                {
                    List<string> captions = new List<string>();
                    // Each log call is expected to raise an Error dialog, answered OK, then a
                    // Question, answered No.
                    using (Answer(captions, DialogResult.OK, DialogResult.No, DialogResult.OK, DialogResult.No))
                    {
                        WriteSoftwareLog(new InvalidOperationException("boom"));
                        // Keeps the two calls more than a second apart; the test then expects two
                        // separate entries.
                        Thread.Sleep(1100);
                        WriteSoftwareLog(new ArgumentException("bang"));
                    }
                    Assert.Equal(new[] { "Error", "Question", "Error", "Question" }, captions);
                    using (ZipFile log = ZipFile.Read("SwLog.err"))
                    {
                        // Both exceptions land as encrypted entries of one zip, SwLog.err, and no
                        // other file is left.
                        Assert.Equal(2, log.Entries.Count);
                        Assert.All(log.Entries, e => Assert.True(e.UsesEncryption));
                    }
                    Assert.Equal(new[] { "SwLog.err" }, Directory.GetFiles(".").Select(Path.GetFileName));
                }
                finally { Environment.CurrentDirectory = previous; }
            });
        }

        [Fact]
        public void TranslateRuleSelectsPWGAssemblies()
        {
            // The rule accepts PWGCommand and rejects Parts.
            Assert.True(translateRuleFunction("PWGCommand"));
            Assert.False(translateRuleFunction("Parts"));
        }
    }
}
