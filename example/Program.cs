/*
 * Starts the example. It builds the main window and passes it to StaticGlobals together with the
 * language, the theme index and the theme. It then creates Protocols and Update folders under the
 * temp directory and runs the window's message loop. The device work waits for the window's Shown
 * event. Only then is the link set to OFF, the shared progress form shown with the window as
 * owner, and the form's handle passed to SetMessageHandle. UpgradeTemplateReseller runs last, so
 * progress messages from the upload have a window to reach.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CommonComponents;
using PWGGlobals;
using PWGTEMPLATE;

namespace Example
{
    /// <summary>
    /// The caller's main window: StaticGlobals calls its DisplayStatus and DisplayDeviceInfo.
    /// </summary>
    public class MainWindow : Form
    {
        private readonly Label status = new Label { Dock = DockStyle.Bottom, Height = 24 };
        private readonly Label deviceInfo = new Label { Dock = DockStyle.Top, Height = 24 };
        public readonly Label Title = new Label { Text = "Parts example", Dock = DockStyle.Top, Height = 24 };
        public readonly GradientPanel Panel = new GradientPanel { Dock = DockStyle.Fill, UpperColor = Color.White, LowerColor = Color.SteelBlue };
        public readonly InternetLinkControl Link = new InternetLinkControl { Location = new Point(20, 20) };

        public MainWindow()
        {
            Text = "Parts example";
            ClientSize = new Size(480, 240);
            // Docked controls are laid out in reverse order of adding. So status docks first at
            // the bottom, deviceInfo next at the very top, Title below it, and Panel, added first,
            // fills what is left.
            Panel.Controls.Add(Link);
            Controls.Add(Panel);
            Controls.Add(Title);
            Controls.Add(deviceInfo);
            Controls.Add(status);
            // A click on the link control's button only marks the link as ON.
            Link.ButtonLinkClick += (sender, e) => Link.LinkStatus = ILC_LINK_STATUS.ON;
        }

        public void DisplayStatus(string text) { status.Text = text; }

        public void DisplayDeviceInfo(string text) { deviceInfo.Text = text; }
    }

    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            MainWindow window = new MainWindow();
            StaticGlobals.SetGlobalMain(window);
            StaticGlobals.SetLanguage("en");
            StaticGlobals.SetThemeIndex(0);
            StaticGlobals.SetTheme(new List<StaticGlobals.s_PANEL> { new StaticGlobals.s_PANEL(window.Panel, window.Title) });

            string home = Path.Combine(Path.GetTempPath(), "parts-example");
            // CreateDirectory also makes the parts-example folder, and it does not fail when a
            // folder already exists, so repeated runs reuse the same folders.
            StaticGlobals.ProtocolsDir = Directory.CreateDirectory(Path.Combine(home, "Protocols")).FullName;
            StaticGlobals.UpdateDir = Directory.CreateDirectory(Path.Combine(home, "Update")).FullName;

            window.Shown += (sender, e) =>
            {
                window.Link.LinkStatus = ILC_LINK_STATUS.OFF;
                StaticGlobals.progressForm.Show(window);
                StaticGlobals.SetMessageHandle(StaticGlobals.progressForm.Handle);
                StaticGlobals.progressForm.SetTitle("Template upload");
                StaticGlobals.UpgradeTemplateReseller(new s_TEMPLATE { DeviceName = "Example reseller" }, 0);
                StaticGlobals.DisplayStatus("Reseller name uploaded to the device stand-in");
                StaticGlobals.DisplayDeviceInfo("Device: in-memory stand-in");
            };
            Application.Run(window);
        }
    }
}
