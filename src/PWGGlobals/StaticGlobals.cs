/*
 * Keeps the application-wide shared state and helper routines for a tool that talks to a connected
 * device through PWGIII and to a remote service through VelriRix. Static fields hold the single
 * instances of the command, server, translation, template, vehicle-list, progress and help
 * objects, plus folder paths and the enabled GroupList, so every method here reads and writes the
 * same state. Calls into the user interface reach the main form by reflection, which needs
 * SetGlobalMain to have run first. The download routines and EraseDevice run MakeSignature before
 * asking the server for a file list or key, and the template upload routines each push one part of
 * a template to a device, stopping at the first device error they do not tolerate and returning
 * its code.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.Text;
using System.Linq;
using Ionic.Zip;
using PWGCOMMAND;
using VELRIRIX;
using ProgressForm;
using HelpFileForm;
using System.Drawing;
using System.Drawing.Imaging;
using System.Media;
using MD5COMPUTE;
using CONVERT;
using CRCCOMPUTE;
using CommonResources;
using static CommonResources.CommonFunctions;
using TRANSLATE;
using PWGTEMPLATE;
using DALVINEX;

namespace PWGGlobals
{

    public class StaticGlobals
    {
        #region DECLARATIONS

        /// <summary>
        /// Target of every methodCallBack call and the handle source for ResetMessageHandle; it
        /// stays null until SetGlobalMain runs, so those calls throw if made earlier.
        /// </summary>
        private static Form Main = null;
        /// <summary>
        /// Holds the untranslated string key passed to the last DisplayStatus call, not the
        /// translated text shown on screen, so it can be translated again later.
        /// </summary>
        public static string lastStatusMessage = "";
        public static CommonFunctions Common = new CommonFunctions();
        public static Translate LOC = new Translate();
        public const string PowergateDeviceName = "Powergate";
        public static string ProductName = "PWG3";
        public static CVelriRix VelriRix = new CVelriRix();
        /// <summary>
        /// IDs of the enabled vehicle groups. Several methods take GroupList[0] or ElementAt(0) as
        /// the active group, so the list must hold at least one entry before they run, and a group
        /// missing from it counts as disabled.
        /// </summary>
        public static List<s_GROUP> GroupList = new List<s_GROUP>();
        public static List<s_LICENSE> LicenseList = new List<s_LICENSE>();
        /// <summary>
        /// Read by IsProtocolInstalled; MakeAvailableProtocolList fills whatever list is passed to
        /// it, which can be this one.
        /// </summary>
        public static List<string> ProtocolsList = new List<string>();
        public static PWGCommand PWGIII = new PWGCommand();
        /// <summary>
        /// Created with a raw device type cast from 255; EraseDevice later reads its Info.SN to
        /// request the erase key.
        /// </summary>
        public static s_DEVICE masterDevice = new s_DEVICE((DEV_TYPE)255);
        public static PWGTemplate PWGTemplate = new PWGTemplate();
        public static DalviNex VehicleList = new DalviNex();
        public static ProgressForm.ProgressForm progressForm = new ProgressForm.ProgressForm();
        public static HelpFileForm.HelpFileForm HelpForm = new HelpFileForm.HelpFileForm();

        /// <summary>
        /// Bit flags: ALWAYS is DEVICE | SERVICE (0b10 | 0b01 = 0b11), IDLE sets all eight bits and
        /// NEVER sets none.
        /// </summary>
        public enum NODE_MASK : byte
        {
            NEVER = 0b_0000_0000,
            IDLE = 0b1111_1111,
            ALWAYS = 0b0000_0011,
            DEVICE = 0b0000_0010,
            SERVICE = 0b0000_0001
        }

        /// <summary>
        /// One row of the vehicle table, tying a contract and vehicle group to the folder, node,
        /// string key and file base names used when building paths.
        /// </summary>
        public struct s_VEHICLE_INFO
        {
            public CONTRACTS VehicleType;
            public VEHICLE_TYPE VehicleGroup;
            public string SubDirName;
            public string NodeName;
            public string NodeIDS;
            public string VehiclesFileName;
            public string TemplateFileName;
            public string ImageFileName;
            public string ProtocolDir;
            public s_VEHICLE_INFO(CONTRACTS VehicleType, VEHICLE_TYPE VehicleGroup, string SubDirName, string NodeName, string NodeIDS, string VehiclesFileName, string TemplateFileName, string ImageFileName, string ProtocolDir)
            {
                this.VehicleType = VehicleType;
                this.VehicleGroup = VehicleGroup;
                this.SubDirName = SubDirName;
                this.NodeName = NodeName;
                this.NodeIDS = NodeIDS;
                this.VehiclesFileName = VehiclesFileName;
                this.TemplateFileName = TemplateFileName;
                this.ImageFileName = ImageFileName;
                this.ProtocolDir = ProtocolDir;
            }
        }
        /// <summary>
        /// Static lookup table searched by the vehicle and protocol helpers. Lookups through
        /// First() throw InvalidOperationException when no row matches. SubDirName is matched after
        /// "Protocol\" in paths, and VehiclesFileName is the base name of vehicle list files, for
        /// example "AUTO" plus DefaultCustomSuffix plus an extension for the car custom list.
        /// </summary>
        public static s_VEHICLE_INFO[] VehicleInfo =
        {
            /*----------CONTRACTS | VEHICLE_TYPE |    SubDirName |         NodeName |      NodeIDS |  VehiclesFileName |   TemplateFileName |  ImageFileName |  ProtocolDir  */
            new s_VEHICLE_INFO( CONTRACTS.CAR,   VEHICLE_TYPE.CAR,      "Car",        "Cars",  "IDS_VEHICLES_CARS",  "AUTO",   "DefaultTemplateCar",  "DefaultCars",      "Car"),
            new s_VEHICLE_INFO( CONTRACTS.MOTO,  VEHICLE_TYPE.BIKE,     "Bike",        "Bike",  "IDS_VEHICLES_BIKES", "MOTO",   "DefaultTemplateBike", "DefaultBike",      "Bike"),
            new s_VEHICLE_INFO( CONTRACTS.TRACT, VEHICLE_TYPE.TRACTOR,  "Tractor",     "Tractors", "IDS_VEHICLES_TRACTORS", "TRTT",   "DefaultTemplateTractor", "DefaultTractors",      "Tractor"),
            new s_VEHICLE_INFO( CONTRACTS.BOAT,  VEHICLE_TYPE.BOAT,     "Boat",        "Boat",  "IDS_VEHICLES_BOATS", "BOAT",   "DefaultTemplateBoat", "DefaultBoat",      "Boat")
        };

        /// <summary>
        /// Colours, border and font style applied to a title label by SetTheme.
        /// </summary>
        public struct s_THEME_LABEL
        {
            public Color backColor;
            public Color foreColor;
            public BorderStyle borderStyle;
            public FontStyle fontStyle;
            public s_THEME_LABEL(Color backColor, Color foreColor, BorderStyle borderStyle, FontStyle fontStyle)
            {
                this.backColor = backColor;
                this.foreColor = foreColor;
                this.borderStyle = borderStyle;
                this.fontStyle = fontStyle;
            }
        }

        /// <summary>
        /// Background colour of a panel together with the style of its title label.
        /// </summary>
        public struct s_THEME_PANEL
        {
            public Color backColor;
            public s_THEME_LABEL labelTitle;
            public s_THEME_PANEL(Color backColor, s_THEME_LABEL labelTitle)
            {
                this.backColor = backColor;
                this.labelTitle = labelTitle;
            }
        }

        /// <summary>
        /// panelForm styles the first entry given to SetTheme and panelChildren styles every later
        /// entry.
        /// </summary>
        public struct s_THEME
        {
            public s_THEME_PANEL panelForm;
            public s_THEME_PANEL panelChildren;
            public s_THEME(s_THEME_PANEL panelForm, s_THEME_PANEL panelChildren)
            {
                this.panelForm = panelForm;
                this.panelChildren = panelChildren;
            }
        }

        /// <summary>
        /// Pairs a container control with its title label; either part may be null, and SetTheme
        /// then skips that part.
        /// </summary>
        public struct s_PANEL
        {
            public Control panelName;
            public Label labelTitle;
            public s_PANEL(Control panelName, Label labelTitle)
            {
                this.panelName = panelName;
                this.labelTitle = labelTitle;
            }
        }
        /// <summary>
        /// Folder paths left unset here; ProtocolsDir holds vehicle lists and custom files, and
        /// StartInstallation passes UpdateDir to the updater.
        /// </summary>
        public static string UpdateDir;
        public static string WorkingDir;
        public static string TemplatesDir;
        public static string GraphicsDir;
        public static string LanguagesDir;
        public static string ProtocolsDir;
        public static string UserDir;
        public static string UpdateFmwDir;

        public static string TestDir;
        public static string DBDiffDir;
        public static string InstallDir;

        /// <summary>
        /// firstTheme stays true until AssignTheme runs, and SetTheme uses it to fall back to
        /// PWGTheme[0] when no theme was chosen.
        /// </summary>
        private static s_THEME currentTheme;
        private static bool firstTheme = true;
        /// <summary>
        /// Holds a single theme, so index 0 is the only value SetThemeIndex accepts.
        /// </summary>
        private static s_THEME[] PWGTheme =
    {
        new s_THEME(new s_THEME_PANEL(Color.FromArgb(233, 241, 252), new s_THEME_LABEL(Color.FromArgb(191, 219, 255), Color.Black, BorderStyle.FixedSingle, FontStyle.Bold | FontStyle.Italic)),
                    new s_THEME_PANEL(Color.FromArgb(233, 241, 252), new s_THEME_LABEL(Color.Silver, Color.Black, BorderStyle.None, FontStyle.Regular))),
    };

        #endregion DECLARATIONS

        #region GLOBAL METHODS

        /***********************************************************************************
        * Procedura : translateRuleFunction
        * Scopo     : Predicato per la selezione delle traduzioni in base all'assemblato
        * Parametri : assemblyName -> Codice dell'assemblato corrente
        * Ritorna   : VERO se l'assemblato deve essere incluso nella stampa delle stringhe
        ***********************************************************************************/
        public static Boolean translateRuleFunction(String assemblyName)
        {
            // Plain prefix test: "PWGGlobals" gives true, "System.Drawing" gives false; a null
            // name throws.
            return (assemblyName.StartsWith("PWG"));
        }

        /***********************************************************************************
        * Metodo	 : SetGlobalMain
        * Scopo     : Imposta il form principale dell'applicazione
        * Parametri : myMain -> form principale
        ***********************************************************************************/
        public static void SetGlobalMain(Form myMain)
        {
            // Must run before DisplayStatus, the tree menu calls, DisplayBackground,
            // DisplayDeviceInfo or ResetMessageHandle, because all of them dereference Main.
            Main = myMain;
        }

        /***********************************************************************************
        * Metodo	 : methodCallBack
        * Scopo     : Metodo chiamato da tutti pannelli per recuperare la pagina corrente
        * Parametri : control -> form principale
        *             methodName -> nome del metodo nei pannelli
        *             parameters -> array parametri
        ***********************************************************************************/
        private static void methodCallBack(Control control, string methodName, object[] parameters)
        {
            // GetMethod(name) finds only public methods and throws AmbiguousMatchException when
            // several overloads share the name. When no such method exists the call quietly does
            // nothing, so a renamed method on the main form gives no error. Invoke throws if the
            // argument count or types do not fit the target.
            MethodInfo method = control.GetType().GetMethod(methodName);
            if (method != null)
            {
                method.Invoke(control, parameters);
            }
        }

        /***********************************************************************************
        * Metodo	 : DisplayStatus
        * Scopo     : Imposta la stringa che verrà visualizzata nello status bar
        * Parametri : IDS -> stringa da visualizzare
        ***********************************************************************************/
        public static void DisplayStatus(string IDS)
        {
            // The raw key is stored before translation so lastStatusMessage can be shown again in
            // another language.
            lastStatusMessage = IDS;
            // The form receives the translated text, not the key.
            methodCallBack(Main, "DisplayStatus", new object[] { LOC.GetString(IDS) });
        }

        /***********************************************************************************
        * Metodo	 : DisplayDeviceInfo
        * Scopo     : Imposta la stringa che verrà visualizzata nella Collect Info
        * Parametri : Text -> testo da visualizzare
        ***********************************************************************************/
        public static void DisplayDeviceInfo(string Text)
        {
            // The text is passed as given, with no translation, unlike DisplayStatus.
            methodCallBack(Main, "DisplayDeviceInfo", new object[] { Text });
        }

        /***********************************************************************************
        * Metodo	 : DisplayBackground
        * Scopo     : Rende visibile un background trasparente che ricopre tutta il main in modo
        *             da evitare che l'utente possa cliccare all'esterno delle finestre them
        *             Se si vuole accedere a funzioni che richiedano dei controlli
        *             extra al form (ad esempio per l'upgrade del firmware) si richiama
        *             prima della ShowModal
        * Parametri : visible -> flag per abilitare o disabilitare la trasparenza
        ***********************************************************************************/
        public static void DisplayBackground(bool visible)
        {
            // Forwards the flag to the main form's DisplayBackground method; nothing happens if
            // the form lacks that method.
            methodCallBack(Main, "DisplayBackground", new object[] { visible });
        }

        /***********************************************************************************
        * Metodo	 : EnableTreeMenu
        * Scopo     : Abilita flag indicato in flags
        * Parametri : enableFlag -> flag da abilitare
        * Ritorna   : -
        ***********************************************************************************/
        public static void EnableTreeMenu(byte enableFlag)
        {
            // The byte is boxed and passed unchanged, so the form's EnableTreeMenu must accept it
            // as its only argument.
            methodCallBack(Main, "EnableTreeMenu", new object[] { enableFlag });
        }

        /***********************************************************************************
        * Metodo	 : DisableTreeMenu
        * Scopo     : Disabilita il tree menu
        * Parametri : 
        * Ritorna   : -
        ***********************************************************************************/
        public static void DisableTreeMenu()
        {
            // The empty argument array matches a parameterless DisableTreeMenu on the form.
            methodCallBack(Main, "DisableTreeMenu", new object[] { });
        }

        /***********************************************************************************
        * Metodo	 : ResetTreeMenu
        * Scopo     : Disabilita il tree menu, deseleziona evndenziazioni e resetta il container dei pannelli
        * Parametri : 
        * Ritorna   : -
        ***********************************************************************************/
        public static void ResetTreeMenu()
        {
            // Like the other forwarders, this relies on the form exposing a public ResetTreeMenu
            // with no parameters.
            methodCallBack(Main, "ResetTreeMenu", new object[] { });
        }

        /*****************************************************************************************************
        * Metodo	 : AssignTheme
        * Scopo     : Applica colori selezionati per i vari form nell'applicazione
        * Parametri : myTheme -> Nuovo tema da applicare
        * Ritorna   : -
        ****************************************************************************************************/
        public static void AssignTheme(s_THEME myTheme)
        {
            // Clearing firstTheme stops SetTheme from replacing this theme with PWGTheme[0] on its
            // next call.
            currentTheme = myTheme;
            firstTheme = false;
        }

        /*****************************************************************************************************
        * Metodo	 : SetThemeIndex
        * Scopo     : Applica colori selezionati per i vari form nell'applicazione
        * Parametri : index -> indice del tema da applicare
        * Ritorna   : -
        ****************************************************************************************************/
        public static void SetThemeIndex(int index)
        {
            // Out-of-range indexes leave the current theme untouched; with one theme,
            // SetThemeIndex(1) does nothing.
            if (0 <= index && index < PWGTheme.Length)
                AssignTheme(PWGTheme[index]);
        }

        /*****************************************************************************************************
        * Metodo	 : SetTheme
        * Scopo     : Applica colori selezionati per i vari form nell'applicazione
        * Parametri : panelList -> elenco dei pannelli a cui applicare il nuovo tema
        * Ritorna   : -
        ****************************************************************************************************/
        public static void SetTheme(ICollection<s_PANEL> panelList)
        {
            // Only the first call made without an earlier AssignTheme picks the default theme.
            if (firstTheme)
                AssignTheme(PWGTheme[0]);

            // The first entry is treated as the parent panel; panelList must be non-null and hold
            // at least one entry, or this line throws.
            s_PANEL parentPanel = panelList.ElementAt(0);

            if (parentPanel.labelTitle != null)
            {
                parentPanel.labelTitle.ForeColor = currentTheme.panelForm.labelTitle.foreColor;
                parentPanel.labelTitle.BackColor = currentTheme.panelForm.labelTitle.backColor;
                // Builds a new Font from the existing one, keeping its family and size and
                // changing only the style.
                parentPanel.labelTitle.Font = new Font(parentPanel.labelTitle.Font, currentTheme.panelForm.labelTitle.fontStyle);
                parentPanel.labelTitle.BorderStyle = currentTheme.panelForm.labelTitle.borderStyle;
            }

            if (parentPanel.panelName != null)
            {
                parentPanel.panelName.BackColor = currentTheme.panelForm.backColor;
            }

            if (panelList != null)
            {
                // Children start at index 1; a one-entry list runs the loop zero times and styles
                // only the parent.
                for (int panelCount = 1; panelCount < panelList.Count; panelCount++)
                {
                    s_PANEL panel = panelList.ElementAt(panelCount);
                    if (panel.labelTitle != null)
                    {
                        panel.labelTitle.ForeColor = currentTheme.panelChildren.labelTitle.foreColor;
                        panel.labelTitle.BackColor = currentTheme.panelChildren.labelTitle.backColor;
                        panel.labelTitle.Font = new Font(panel.labelTitle.Font, currentTheme.panelChildren.labelTitle.fontStyle);
                        panel.labelTitle.BorderStyle = currentTheme.panelChildren.labelTitle.borderStyle;
                    }

                    if (panel.panelName != null)
                    {
                        panel.panelName.BackColor = currentTheme.panelChildren.backColor;
                    }
                }
            }
        }



        /***********************************************************************************
        * Metodo	 : MakeSignature
        * Scopo     : Genera la firma sul device e la invia al server per la validazione
        * Parametri : DeviceIndex -> indice del device
        *             ErrorMessage -> messaggio di errore
        * Ritorna   : ret -> codice di ritorno
        ***********************************************************************************/
        private static DateTime lastTimeStamp = DateTime.MinValue;
        /// <summary>
        /// Cache shared by all callers: lastTimeStamp marks the last successful validation and
        /// lastSignature receives the signature produced by the device.
        /// </summary>
        private static byte[] lastSignature = null;
        /// <summary>
        /// Runs the seed, sign and validate exchange, or returns 0 at once when a signature was
        /// validated less than three minutes earlier. The cache is not tied to DeviceIndex, so a
        /// call for another device inside that window also returns 0 without contacting anything.
        /// </summary>
        public static int MakeSignature(int DeviceIndex, ref string ErrorMessage)
        {
            int ret;
            long seed;
            int count;

            // Example: a validation that succeeded at 10:00:00 lets a call at 10:02:59 return 0
            // straight away, while a call at 10:03:01 runs the full exchange again.
            if (lastTimeStamp == DateTime.MinValue || DateTime.Now.Subtract(lastTimeStamp) > TimeSpan.FromMinutes(3))
            {
                count = 0;
                do
                {
                    // The seed is reset before each request so a failed attempt cannot leave an
                    // old value behind.
                    seed = -1;
                    // A failure to get the seed or to generate the signature ends the method at
                    // once with no retry; only validation failures are retried.
                    ret = VelriRix.GetSignatureSeed(ref seed);
                    if (ret != 0)
                    {
                        ErrorMessage = VelriRix.ErrorText(ret);
                        return ret;
                    }
                    // Pauses 100 ms between the server step and the device step, and again before
                    // validation.
                    Thread.Sleep(100);
                                        
                    ret = PWGIII.Generate_Signature(DeviceIndex, seed, ref lastSignature);
                    if (ret != 0)
                    {
                        ErrorMessage = PWGIII.ErrorText(ret);
                        return ret;
                    }
                    Thread.Sleep(100);

                    ret = VelriRix.ValidateSignature(lastSignature);
                    if (ret != 0)
                    {
                        // Trace: the first failed validation raises count to 1 and loops, the
                        // second to 2 and loops, the third to 3 and falls through, so three
                        // attempts are made in all.
                        if (++count < 3)
                            continue;

                        // Reinizializzo il timer per validare la firma successivamente
                        lastTimeStamp = DateTime.MinValue;
                        ErrorMessage = VelriRix.ErrorText(ret);
                        return ret;
                    }
                    break;
                } while (true);
                // Set only after a successful validation, which opens the three-minute window
                // tested above.
                lastTimeStamp = DateTime.Now;
            }
            return (0);
        }


        /***********************************************************************************
        * Metodo	 : UnlockDevice
        * Scopo     : Effettua l'unlock del dispositivo e restituisce il codice di ritorno
        * Parametri : -
        * Ritorna   : ret -> codice di ritorno
        ***********************************************************************************/
        public static int UnlockDevice(int DeviceIndex, ref string ErrorMessage)
        {
            int ret;
            uint seedLong = 0;
            uint keyLong = 0;

            // Three steps that must run in order: the device gives a seed, the server turns it
            // into a key, and the key is sent back to the same device.
            ret = PWGIII.Get_Unlock_Seed(DeviceIndex, ref seedLong);
            if (ret != 0)
            {
                // Here error texts pass through LOC.GetString before being returned, unlike
                // MakeSignature and EraseDevice, which return the raw ErrorText.
                ErrorMessage = LOC.GetString(PWGIII.ErrorText(ret));
                return (ret);
            }

            ret = VelriRix.GetUnlockKey(seedLong, ref keyLong);
            if (ret != 0)
            {
                ErrorMessage = LOC.GetString(VelriRix.ErrorText(ret));
                return (ret);
            }

            ret = PWGIII.Unlock_Device(DeviceIndex, keyLong);
            if (ret != 0)
            {
                ErrorMessage = LOC.GetString(PWGIII.ErrorText(ret));
                return (ret);
            }

            return (0);
        }


        /***********************************************************************************
        * Metodo	 : EraseDevice
        * Scopo     : Cancella un device dalla memoria
        * Parametri : -
        * Ritorna   : ret -> codice di ritorno
        ***********************************************************************************/
        public static int EraseDevice(int DeviceIndex, ref string ErrorMessage)
        {
            int ret;
            byte[] protection = null;
            // The device returns a protection block whose payload provides the erase seed.
            ret = PWGIII.Erase_PWG_GetSeed(DeviceIndex, ref protection);
            if (ret != 0)
            {
                ErrorMessage = PWGIII.ErrorText(ret);
                return ret;
            }
            byte[] seed = new byte[640];
            // Skips the first three bytes and copies the next 640, so the block must be at least
            // 643 bytes long or Array.Copy throws.
            Array.Copy(protection, 3, seed, 0, 640);

            byte[] key = null;
            // The signature step runs after the device seed is read and before the server is asked
            // for the key.
            ret = MakeSignature(DeviceIndex, ref ErrorMessage);
            if (ret != 0) return ret;
            // The key is requested with the serial number of masterDevice, not one read from the
            // device at DeviceIndex.
            ret = VelriRix.GetEraseKey(masterDevice.Info.SN, seed, ref key);
            if (ret != 0)
            {
                ErrorMessage = VelriRix.ErrorText(ret);
                return ret;
            }
            // On success the device receives the key produced from its own seed.
            ret = PWGIII.Erase_PWG_SendKey(DeviceIndex, key);
            if (ret != 0)
            {
                ErrorMessage = PWGIII.ErrorText(ret);
                return (ret);
            }
            return (0);
        }

        /*****************************************************************************************************
        * Metodo	 : DownloadUpdater
        * Scopo     : Aggiorna in locale gli eseguibili necessari per effettuare l'installazione del software
        * Parametri : -
        * Ritorna   : 0 -> Successo
        *             Altro -> Insuccesso
        ****************************************************************************************************/
        public static int DownloadUpdater(string UpdaterName, string UpdateDir, ref string ErrorMessage)
        {
            int ret;
            List<s_UPDFILEINFO> fileList = new List<s_UPDFILEINFO>();
            string serverRelease = "";
            // Sets the package on the shared VelriRix instance before the signature and list
            // requests; the setting stays in place after this method returns.
            VelriRix.SetPackageID(UpdaterName);

            // Device index 0 is always used for the signature here, whatever device is connected
            // at other indexes.
            ret = MakeSignature(0, ref ErrorMessage);
            if (ret != 0)
                return ret;

            fileList.Clear();
            // A return of -7 is let through like 0, and ErrorMessage is left unchanged when a
            // non-zero code is returned here.
            ret = VelriRix.MakeDownloadList(ref fileList, ref serverRelease);
            if (ret != 0 && ret != -7)
                return ret;

            foreach (s_UPDFILEINFO updateInfo in fileList)
            {
                // Path.GetFileName drops any folders in the server name, so every file lands
                // directly in UpdateDir.
                string localFile = UpdateDir + @"\" + Path.GetFileName(updateInfo.Name);
                bool updateNeeded = false;
                if (File.Exists(localFile))
                {
                    byte[] localUpdater = File.ReadAllBytes(localFile);
                    MD5Comp MD5Calculate = new MD5Comp();
                    // updateNeeded takes the result of MD5Comp.Compare as it is; a missing local
                    // file always triggers a download.
                    updateNeeded = MD5Calculate.Compare(localUpdater, updateInfo.MD5);
                }
                else
                    updateNeeded = true;

                if (updateNeeded)
                {
                    byte[] fileUpdate = null;
                    // -7 is again accepted as success, and the downloaded bytes then overwrite any
                    // existing local copy.
                    ret = VelriRix.DownloadFile(updateInfo, ref fileUpdate);
                    if (ret != 0 && ret != -7)
                        return (ret);

                    File.WriteAllBytes(localFile, fileUpdate);
                }
            }
            return (0);
        }

        /*****************************************************************************************************
        * Metodo	 : DownloadInstallation
        * Scopo     : Download installation package from server
        * Parametri : -
        * Ritorna   : 0 -> Successo
        *             Altro -> Insuccesso
        ****************************************************************************************************/
        public static int DownloadInstallation(string InstallationName, string UpdateDir, ref string ErrorMessage)
        {
            int ret;
            List<s_UPDFILEINFO> fileList = new List<s_UPDFILEINFO>();
            string serverRelease = "";
            // Selects the installation package on the shared VelriRix instance before signing and
            // listing.
            VelriRix.SetPackageID(InstallationName);

            ret = MakeSignature(0, ref ErrorMessage);
            if (ret != 0)
                return ret;

            fileList.Clear();
            ret = VelriRix.MakeDownloadList(ref fileList, ref serverRelease);
            if (ret != 0 && ret != -7)
            {
                // Unlike DownloadUpdater, a listing failure here fills ErrorMessage with the
                // server's error text.
                ErrorMessage = VelriRix.ErrorText(ret);
                return ret;
            }

            if (new Version(serverRelease.Insert(2, ".")) > Assembly.GetEntryAssembly().GetName().Version)
            { 
                foreach (s_UPDFILEINFO updateInfo in fileList)
                {
                    // Unlike the other download routines, the full server name is kept, so
                    // relative subfolders are recreated under UpdateDir.
                    string localFile = UpdateDir + @"\" + updateInfo.Name;
                    // Entries that would resolve outside UpdateDir, for example through ".."
                    // segments, are skipped without any error.
                    if (!IsPathInsideDir(UpdateDir, localFile))
                        continue;

                    byte[] fileUpdate = null;
                    ret = VelriRix.DownloadFile(updateInfo, ref fileUpdate);
                    if (ret != 0 && ret != -7)
                        return (ret);

                    // Missing subfolders are created before the write; File.WriteAllBytes does not
                    // create them.
                    string localDir = Path.GetDirectoryName(localFile);
                    if (!Directory.Exists(localDir))
                        Directory.CreateDirectory(localDir);

                    File.WriteAllBytes(localFile, fileUpdate);
                }
            }
            return (0);
        }



        /// <summary>
        /// Example: with baseDir "C:\Upd" the root becomes "C:\Upd\", so "C:\Upd\a\b.exe" passes
        /// and "C:\UpdX\b.exe" fails. GetFullPath resolves ".." segments first, and the test
        /// ignores case.
        /// </summary>
        private static bool IsPathInsideDir(string baseDir, string path)
        {
            string root = Path.GetFullPath(baseDir + @"\");
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /*****************************************************************************************************
        * Metodo	 : DownloadDLLs
        * Scopo     : Aggiorna in locale le DLL necessarie per l'applicazione
        * Parametri : -
        * Ritorna   : 0 -> Successo
        *             Altro -> Insuccesso
        ****************************************************************************************************/
        public static int DownloadDLLs(string UpdateDir)
        {
            int ret;
            string errorMessage = "";
            List<s_UPDFILEINFO> fileList = new List<s_UPDFILEINFO>();
            string serverRelease = "";

            // Package name fixed in code; the shared VelriRix instance stays on this package
            // afterwards.
            VelriRix.SetPackageID("PWG3dll");

            ret = MakeSignature(0, ref errorMessage);
            if (ret != 0)
            {
                // Only a signature failure is shown to the user here; listing or download failures
                // return their code silently.
                LOC.ErrorMessage(errorMessage);
                return ret;
            }

            fileList.Clear();
            ret = VelriRix.MakeDownloadList(ref fileList, ref serverRelease);
            if (ret != 0 && ret != -7)
                return ret;

            foreach (s_UPDFILEINFO updateInfo in fileList)
            {
                bool updateNeeded = false;
                string localFile = "";
                // The two named DLLs, matched with case-sensitive Equals, are written next to the
                // executable; every other file goes to UpdateDir under its bare name.
                if (!updateInfo.Name.Equals("PWGChecksum.dll") && !updateInfo.Name.Equals("Cktrl.dll"))
                    localFile = UpdateDir + @"\" + Path.GetFileName(updateInfo.Name);
                else
                    localFile = Application.StartupPath + @"\" + Path.GetFileName(updateInfo.Name);
                if (File.Exists(localFile))
                {
                    byte[] localDLL = File.ReadAllBytes(localFile);
                    MD5Comp MD5Calculate = new MD5Comp();
                    // The MD5Comp.Compare result is used directly as the update decision, as in
                    // DownloadUpdater.
                    updateNeeded = MD5Calculate.Compare(localDLL, updateInfo.MD5);
                }
                else
                    updateNeeded = true;

                if (updateNeeded)
                {
                    byte[] fileUpdate = null;
                    ret = VelriRix.DownloadFile(updateInfo, ref fileUpdate);
                    if (ret != 0 && ret != -7)
                        return (ret);

                    string localDir = Path.GetDirectoryName(localFile);
                    if (!Directory.Exists(localDir))
                        Directory.CreateDirectory(localDir);

                    File.WriteAllBytes(localFile, fileUpdate);
                }
            }
            return (0);
        }

        /*****************************************************************************************************
        * Metodo	 : DownloadTestProtocols
        * Scopo     : Aggiorna in locale i protocolli di test
        * Parametri : -
        * Ritorna   : 0 -> Successo
        *             Altro -> Insuccesso
        ****************************************************************************************************/
        public static int DownloadTestProtocols(string UpdateDir, List<s_REPORT> ReportList)
        {
            int ret;
            string errorMessage = "";
            List<s_UPDFILEINFO> fileList = new List<s_UPDFILEINFO>();
            string serverRelease = "";

            // Selects the test protocol package; errorMessage is filled by MakeSignature but never
            // shown or returned.
            VelriRix.SetPackageID("PWG3Test");

            ret = MakeSignature(0, ref errorMessage);
            if (ret != 0)
                return ret;

            fileList.Clear();
            ret = VelriRix.MakeDownloadList(ref fileList, ref serverRelease);
            if (ret != 0 && ret != -7)
                return ret;

            foreach (s_UPDFILEINFO updateInfo in fileList)
            {
                bool updateNeeded = false;
                string localFile = UpdateDir + @"\" + Path.GetFileName(updateInfo.Name);

                //Cerco il file tra quelli già presenti per evitare di riscaricarlo
                int Index = ReportList.FindIndex(x => x.FileName.ToUpper().Contains(updateInfo.Name.ToUpper()));

                // FindIndex returns the first report whose name contains the server name, ignoring
                // case, so "X_PF01.PRT" matches a server entry "pf01.prt".
                if (Index >= 0)
                {
                    s_REPORT Test = ReportList.ElementAt(Index);
                    // A known file is downloaded again only when its stored CRC32 differs from the
                    // server's.
                    if (Test.CRC32 != updateInfo.CRC32)
                        { updateNeeded = true; }
                }
                else
                {
                    updateNeeded = true;
                }

                if (updateNeeded)
                {
                    byte[] fileUpdate = null;
                    ret = VelriRix.DownloadFile(updateInfo, ref fileUpdate);
                    // -7 is accepted like success before the file is written under its bare name
                    // in UpdateDir.
                    if (ret != 0 && ret != -7)
                        return (ret);

                    string localDir = Path.GetDirectoryName(localFile);
                    if (!Directory.Exists(localDir))
                        Directory.CreateDirectory(localDir);

                    File.WriteAllBytes(localFile, fileUpdate);
                }
            }
            return (0);
        }

        /*****************************************************************************************************
        * Metodo	 : StartInstallation
        * Scopo     : Avvia il programma di installazione
        * Parametri : -
        * Ritorna   : -
        ****************************************************************************************************/
        public static void StartInstallation(string InstallationName)
        {
            ProcessStartInfo updaterProcess = new ProcessStartInfo();
            // The updater is expected next to the running executable.
            updaterProcess.FileName = Path.GetDirectoryName(Application.ExecutablePath) + @"\Updater.exe";
            // The "runas" verb asks Windows to start the updater with elevated rights, which can
            // show a consent prompt.
            updaterProcess.Verb = "runas";

            String CurrentProcess = AppDomain.CurrentDomain.FriendlyName;
            string tail = ".vshost";

            // Removes the ".vshost" part so the name passed on matches the plain executable name.
            if (CurrentProcess.Contains(tail))
            {
                CurrentProcess = CurrentProcess.Replace(tail, "");
            }

            // Three quoted arguments in order: installation name, the static UpdateDir field (not
            // a parameter), and the current process name.
            updaterProcess.Arguments = "\"" + InstallationName + "\" \"" + UpdateDir + "\" \"" + CurrentProcess + "\"";
            // Starts the updater and returns without waiting for it.
            Process.Start(updaterProcess);
        }


        /*****************************************************************************************************
        * Metodo	 : IsProtocolOfDisabledVehicle
        * Scopo     : Verifica se il protocollo si riferisce ad un tipo di veicolo non accessibile
        * Parametri : -
        * Ritorna   : true/false
        ****************************************************************************************************/
        public static bool IsProtocolOfDisabledVehicle(String FileName)
        {
            bool flag = false;

            foreach (s_VEHICLE_INFO info in VehicleInfo)
            {
                // Only the first table row whose SubDirName appears after "Protocol\" in the path
                // decides the result; for example "...\Protocol\Tractor\..." matches the tractor
                // row.
                if (FileName.Contains("Protocol\\" + info.SubDirName))
                {
                    var myID = Common.GetEnumDefaultValue(info.VehicleGroup);
                    // The protocol counts as disabled when no enabled group carries the row's ID;
                    // paths matching no row return false.
                    flag = !GroupList.Any(x => x.ID == myID);
                    break;
                }
            }

            return (flag);
        }

        /*****************************************************************************************************
        * Metodo	 : IsCustomVehicleListPresent
        * Scopo     : Verifica la presenza del file personalizzato per il device
        * Parametri : -
        * Ritorna   : true/false
        ****************************************************************************************************/
        public static bool IsCustomVehicleListPresent(int DeviceIndex)
        {
            int ret;
            // Maps the first enabled group ID to a VEHICLE_TYPE and picks its table row; it throws
            // if GroupList is empty or no row matches.
            var vehicleInfo = VehicleInfo.First(x => x.VehicleGroup.Equals((VEHICLE_TYPE)Common.GetEnumItemFromDefaultValue(GroupList[0].ID, typeof(VEHICLE_TYPE))));

            // Builds the custom list name, VehiclesFileName plus DefaultCustomSuffix plus
            // DefaultDataFileExt, which is used both on the device under USER and locally in
            // ProtocolsDir.
            String UserFileName = vehicleInfo.VehiclesFileName + VehicleList.DefaultCustomSuffix + VehicleList.DefaultDataFileExt;
            String LocalFileName = Path.Combine(ProtocolsDir, UserFileName);
            String DevicePath = "USER\\" + UserFileName;

            // Return code 0 means the file exists on the device; any other code goes to the branch
            // that removes the local copy.
            ret = PWGIII.File_Exist(DeviceIndex, "USER", UserFileName);
            if (ret == 0)
            {
                if (File.Exists(LocalFileName))
                {

                    uint LocalCRC = 0;
                    // Despite its name, LocalCRC receives the CRC32 that the device reports for
                    // DevicePath; a read error returns false and leaves the local file untouched.
                    ret = PWGIII.File_CRC32(DeviceIndex, DevicePath, ref LocalCRC);
                    if (ret != 0) //Errore
                        return (false);

                    // The local file's CRC32 passes through ReverseUInt32 before comparison with
                    // the device value.
                    uint FileCRC = (new CONVERT.Convert()).ReverseUInt32((new CRC32()).Calculate(File.ReadAllBytes(LocalFileName)));
                    if (LocalCRC != FileCRC)
                    {
                        byte[] buffer = null;

                        // On a mismatch the device copy replaces the local file, and true is
                        // returned only if the download succeeds.
                        ret = PWGIII.DownloadFile(DeviceIndex, DevicePath, ref buffer);
                        if (ret != 0)
                            return false;
                        else
                        {
                            FileStream fs = new FileStream(Path.Combine(ProtocolsDir, UserFileName), FileMode.Create, FileAccess.ReadWrite);
                            fs.Write(buffer, 0, buffer.Length);
                            fs.Close();
                            return true;
                        }
                    }
                    else
                        return true;
                }
                else
                {
                    byte[] buffer = null;

                    // No local copy yet: it is downloaded from the device and written, and a
                    // download error returns false.
                    ret = PWGIII.DownloadFile(DeviceIndex, DevicePath, ref buffer);
                    if (ret != 0)
                        return (false);
                    else
                    {
                        FileStream fs = new FileStream(Path.Combine(ProtocolsDir, UserFileName), FileMode.Create, FileAccess.ReadWrite);
                        fs.Write(buffer, 0, buffer.Length);
                        fs.Close();

                        return true;
                    }
                }
            }
            else
            {
                // The device has no custom list, so any stale local copy is deleted and false is
                // returned.
                if (File.Exists(LocalFileName))
                    File.Delete(LocalFileName);

                return (false);
            }
        }

        /*****************************************************************************************************
        * Metodo	 : MakeAvailableProtocolList
        * Scopo     : Crea lista dei protocolli disponibili
        * Parametri : -
        * Ritorna   : -
        ****************************************************************************************************/
        public static void MakeAvailableProtocolList(ref List<string> ProtocolsList)
        {
            // Uses the first enabled group, as IsCustomVehicleListPresent does, so GroupList must
            // not be empty.
            var vehicleInfo = VehicleInfo.First(x => x.VehicleGroup.Equals((VEHICLE_TYPE)Common.GetEnumItemFromDefaultValue(GroupList[0].ID, typeof(VEHICLE_TYPE))));

            string UserFileName = vehicleInfo.VehiclesFileName + VehicleList.DefaultCustomSuffix + VehicleList.DefaultDataFileExt;
            string LocalFileName = Path.Combine(ProtocolsDir, UserFileName);

            // The local custom list must exist or ReadAllLines throws; IsCustomVehicleListPresent
            // returning true ensures that.
            string[] lines = File.ReadAllLines(LocalFileName);

            foreach (string line in lines)
            {
                // Each line is split on ';' and must contain both the PROTOCOL and PROTOCOL_ID
                // fields, or indexing throws.
                string TempRow = line.Split(';')[(int)FIELD_LST.PROTOCOL];
                string TempCode = line.Split(';')[(int)FIELD_LST.PROTOCOL_ID];

                ProtocolsList.Add(TempRow);
                // A code of "000" is not added; every protocol name is.
                if (!TempCode.Equals("000"))
                    ProtocolsList.Add(TempCode);
            }
            // The ref parameter is replaced by a new de-duplicated list, so the caller's variable
            // ends up pointing at a different list object.
            ProtocolsList = ProtocolsList.Distinct().ToList();
        }


        /*****************************************************************************************************
        * Metodo	 : IsProtocolInstalled
        * Scopo     : Verifica il protocollo è installato
        * Parametri : -
        * Ritorna   : true/false
        ****************************************************************************************************/
        public static bool IsProtocolInstalled(String FileName)
        {
            bool isValidated = false;

            // Only file names starting with one of these four prefixes, ignoring case, can return
            // true.
            string[] ProtocolTypes = { "PF", "PI", "RT", "RI" };
            if (ProtocolTypes.Any(x => Path.GetFileName(FileName).StartsWith(x, StringComparison.OrdinalIgnoreCase)))
            {
                // True when no entry of the static ProtocolsList occurs in the file name; with an
                // empty ProtocolsList every prefixed name gives true, and "PF123.X" with "123" in
                // the list gives false.
                isValidated = !ProtocolsList.Any(x => Path.GetFileName(FileName).Contains(x));
            }

            return (isValidated);
        }


        /*****************************************************************************************************
        * Metodo	 : IsWrongVehicleList
        * Scopo     : Verifica se la lista veicoli si riferisce ad un tipo di veicolo non accessibile
        * Parametri : -
        * Ritorna   : true/false
        ****************************************************************************************************/
        public static bool IsWrongVehicleList(String FileName)
        {
            bool isWrong = false;

            // The base name is uppercased so it can be compared with the uppercase
            // VehiclesFileName values.
            String InternalFileName = Path.GetFileNameWithoutExtension(FileName).ToUpper();

            foreach (s_VEHICLE_INFO vehicle in VehicleInfo)
            {
                // There is no break, so the last matching row decides; "automfg.lst" becomes
                // "AUTOMFG", contains "AUTO", and is checked against the car group. Names matching
                // no row return false.
                if (InternalFileName.Contains(vehicle.VehiclesFileName))
                {
                    isWrong = !GroupList.Any(x=> x.ID == Common.GetEnumDefaultValue(vehicle.VehicleGroup));
                }
            }
            return (isWrong);
        }

        /*****************************************************************************************************
        * Metodo	 : DefaultVehiclesFileName
        * Scopo     : Ritorna il nome del file Brand di default partendo dal gruppo di veicoli
        * Parametri : -
        * Ritorna   : Nome del file Brand
        ****************************************************************************************************/
        public static string DefaultVehiclesFileName(string VehicleGroup)
        {
            // Converts the group ID string to a VEHICLE_TYPE and returns that row's
            // VehiclesFileName; an ID with no matching row makes First() throw.
            var vehicleInfo = VehicleInfo.First(x => x.VehicleGroup == (VEHICLE_TYPE)Common.GetEnumItemFromDefaultValue(VehicleGroup, typeof(VEHICLE_TYPE)));
            return (vehicleInfo.VehiclesFileName);
        }

        /*****************************************************************************************************
        * Metodo	 : TemplateVehicleListInfo
        * Scopo     : Ritorna la lista dei veicoli nel template in modo da avere un estratto da mostrare a video
        * Parametri : -
        * Ritorna   : Lista estratta in stringa
        ****************************************************************************************************/
        static int maxVehicles = 5;
        /// <summary>
        /// Builds a newline-separated brand summary of a template, capped at maxVehicles (5) lines
        /// followed by "..." unless fullList is true.
        /// </summary>
        public static string TemplateVehicleListInfo(s_TEMPLATE Data, bool fullList)
        {
            bool VehicleExceeded;
            int endIndex;
            string displayText = "";

            // Version "1.00" templates carry their brand list inside the template; all others read
            // brands from a vehicle list file.
            if (Data.Version == "1.00")
            {
                if (fullList)
                    VehicleExceeded = false;
                else
                    VehicleExceeded = (Data.VehicleList.Count > maxVehicles);

                // Example: 7 brands with fullList false gives 5 lines plus "..."; exactly 5 brands
                // gives 5 lines and no "..." because the test is strictly greater.
                if (VehicleExceeded)
                    endIndex = maxVehicles;
                else
                    endIndex = Data.VehicleList.Count;

                for (int index = 0; index < endIndex; index++)
                    displayText += Data.VehicleList[index].Brand + Environment.NewLine;

                if (VehicleExceeded)
                    displayText += "...";
            }
            else
            {
                string vehiclesFileName;

                // An empty VehiclesFileName falls back to the group's default list name.
                if (!String.IsNullOrEmpty(Data.VehiclesFileName))
                    vehiclesFileName = Data.VehiclesFileName;
                else
                    vehiclesFileName = DefaultVehiclesFileName(Data.VehicleGroup);

                s_VEHICLE_FILE vehicleData = new s_VEHICLE_FILE(Data.VehicleGroup);
                // Loads the vehicle list from ProtocolsDir with DefaultListFileExt into
                // vehicleData.
                VehicleList.LoadFromFile(ProtocolsDir + "\\" + vehiclesFileName + VehicleList.DefaultListFileExt, ref vehicleData);

                // Grouping by brand collapses repeated brands into one line, keeping the order in
                // which each brand first appears.
                var groupedVehicles = vehicleData.Vehicles.GroupBy(x => x.Brand);
                if (fullList)
                    VehicleExceeded = false;
                else
                    VehicleExceeded = (groupedVehicles.Count() > maxVehicles);

                if (VehicleExceeded)
                    endIndex = maxVehicles;
                else
                    endIndex = groupedVehicles.Count();

                for (int index = 0; index < endIndex; index++)
                    displayText += groupedVehicles.ElementAt(index).Key + Environment.NewLine;

                if (VehicleExceeded)
                    displayText += "...";
            }
            return (displayText);
        }

        /*****************************************************************************************************
        * Metodo	 : CreateCustomVehicleList
        * Scopo     : Crea in locale la lista veicoli personalizzata in base al file presente sul device
        * Parametri : -
        * Ritorna   : 0 -> Successo
        *             Altro -> Errore
        ****************************************************************************************************/
        public static int CreateCustomVehicleList()
        {
            int ret;
            string FilePath;
            byte[] dataBuffer = null;

            // Reads from device index 0, using the first enabled group's custom list name and the
            // data file extension.
            FilePath = "\\user\\" + DefaultVehiclesFileName(GroupList.ElementAt(0).ID) + VehicleList.DefaultCustomSuffix + VehicleList.DefaultDataFileExt;
            ret = PWGIII.DownloadFile(0, FilePath, ref dataBuffer);
            if (ret != 0)
            {
                //Se il file non è presente sul device termino con successo
                if (ret == 65)
                {
                    // With code 65 any local custom list file, which uses the list extension, is
                    // deleted and the method reports success.
                    if (File.Exists(ProtocolsDir + "\\" + DefaultVehiclesFileName(GroupList.ElementAt(0).ID) + VehicleList.DefaultCustomSuffix + VehicleList.DefaultListFileExt))
                        File.Delete(ProtocolsDir + "\\" + DefaultVehiclesFileName(GroupList.ElementAt(0).ID) + VehicleList.DefaultCustomSuffix + VehicleList.DefaultListFileExt);
                    return (0);
                }
                else
                    return (ret);
            }
            else
            {
                // Decodes the device file with the system default encoding, splits it into CRLF
                // lines with empty ones dropped, and keeps the ID field of each line; a line with
                // too few fields throws.
                var filterCodes = new List<string>(Encoding.Default.GetString(dataBuffer)
                    .Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList()
                    .Select(x => x.Split(';')[(int)FIELD_LST.ID]));

                s_VEHICLE_FILE vehicleData = new s_VEHICLE_FILE(GroupList.ElementAt(0).ID);
                // Loads the full default list for the group from ProtocolsDir as the source of
                // vehicle entries.
                VehicleList.LoadFromFile(ProtocolsDir + "\\" + DefaultVehiclesFileName(GroupList.ElementAt(0).ID) + VehicleList.DefaultListFileExt, ref vehicleData);

                // Keeps only vehicles whose ID appears in the device file, so entries listed on
                // the device but absent from the full list are lost.
                vehicleData.Vehicles = vehicleData.Vehicles.Where(x => filterCodes.Contains(x.ID)).ToList();

                // Saves the filtered list as the local custom list, overwriting any earlier one.
                VehicleList.SaveToFile(vehicleData, ProtocolsDir + "\\" + DefaultVehiclesFileName(GroupList.ElementAt(0).ID) + VehicleList.DefaultCustomSuffix + VehicleList.DefaultListFileExt);
                return 0;
            }
        }

        /*****************************************************************************************************
        * Metodo	 : ClearUnusedVehicleList
        * Scopo     : Elimina dal local le vehicleList non utilizzate
        * Parametri : -
        * Ritorna   : -
        ****************************************************************************************************/
        public static void ClearUnusedVehicleList()
        {
            if (Directory.GetFiles(ProtocolsDir).Length > 0)
            {
                // Only files with the list extension are examined.
                List<string> filesList = Directory.GetFiles(ProtocolsDir, "*" + VehicleList.DefaultListFileExt).ToList();
                foreach (string FileName in filesList)
                {

                    // Exact base-name match, ignoring case, so custom files carrying
                    // DefaultCustomSuffix never match and are kept.
                    if (VehicleInfo.Any(x => x.VehiclesFileName.Equals(Path.GetFileNameWithoutExtension(FileName), StringComparison.OrdinalIgnoreCase)))
                    {
                        var VehicleID = Common.GetEnumDefaultValue(VehicleInfo.First(x => x.VehiclesFileName.Equals(Path.GetFileNameWithoutExtension(FileName), StringComparison.OrdinalIgnoreCase)).VehicleGroup);
                        // A default list whose group is not enabled is deleted.
                        if (!GroupList.Any(z => z.ID.Equals(VehicleID)))
                        {
                            File.Delete(FileName);
                        }
                    }
                }
            }
        }


        /*****************************************************************************************************
        * Metodo	 : ShowHelp
        * Scopo     : Mostra l'help all'utente
        * Parametri : -
        * Ritorna   : -
        ****************************************************************************************************/
        public static void ShowHelp(string MessageText, string FileName)
        {
            // The single shared HelpForm instance is reused, so a second call replaces the content
            // already shown.
            HelpForm.Init(MessageText, FileName);
            HelpForm.Show();
            HelpForm.BringToFront();
        }


        /*****************************************************************************************************
        * Metodo	 : SetMessageHandle
        * Scopo     : Imposta l handle a cui possono essere inviati messaggi dall esterno
        * Parametri : -
        * Ritorna   : -
        ****************************************************************************************************/
        public static void SetMessageHandle(IntPtr Handle)
        {
            // Both the device and server objects receive the same handle for their messages.
            PWGIII.SetMessageHandle(Handle);
            VelriRix.SetMessageHandle(Handle);
        }

        /*****************************************************************************************************
        * Metodo	 : ResetMessageHandle
        * Scopo     : Resetta l handle a cui possono essere inviati messaggi dall esterno
        * Parametri : -
        * Ritorna   : -
        ****************************************************************************************************/
        public static void ResetMessageHandle()
        {
            // Sends messages back to the main form; Main must have been set by SetGlobalMain.
            PWGIII.SetMessageHandle(Main.Handle);
            VelriRix.SetMessageHandle(Main.Handle);
        }

        /*****************************************************************************************************
        * Metodo	 : UpgradeTemplateGraphics
        * Scopo     : Carica sul device le immagini del file grafico del template
        * Parametri : -
        * Ritorna   : 0 -> Successo
        *             Altro -> Errore
        ****************************************************************************************************/
        public static int UpgradeTemplateGraphics(string dataPath, s_TEMPLATE TEMPLATE, int DeviceIndex)
        {
            int ret = 0;
            MemoryStream mStream;

            // The template graphics file is a zip archive named GraphicsFileName with the ".GPH"
            // extension in dataPath.
            ZipFile logoFile = new ZipFile(dataPath + "\\" + TEMPLATE.GraphicsFileName + ".GPH");
            ZipEntry logoImage = null;

            for (int index = 0; index < logoFile.Entries.Count; index++)
            {
                logoImage = logoFile.Entries.ElementAt(index);
                // Only a null entry ends the scan early; otherwise every entry is visited in
                // archive order.
                if (logoImage == null)
                    break;

                string fileName = Path.GetFileName(logoImage.FileName);
                // Only .bmp entries, matched ignoring case, are uploaded; other entries are
                // skipped.
                if (Path.GetExtension(fileName).Equals(".bmp", StringComparison.OrdinalIgnoreCase))
                {
                    mStream = new MemoryStream();
                    logoImage.Extract(mStream);
                    progressForm.SetMessage(fileName);
                    // The first failed upload stops the loop, and its code is returned after the
                    // archive is disposed; with no .bmp entries the result stays 0.
                    ret = PWGIII.Upload_Image(DeviceIndex, mStream, fileName);
                    if (ret != 0)
                    {
                        break;
                    }
                }
            }
            logoFile.Dispose();

            return (ret);
        }

        /*****************************************************************************************************
        * Metodo	 : UpgradeTemplateLanguageIndex
        * Scopo     : Carica sul device l'indice delle lingue del template
        * Parametri : -
        * Ritorna   : 0 -> Successo
        *             Altro -> Errore
        ****************************************************************************************************/
        public static int UpgradeTemplateLanguageIndex(s_TEMPLATE TEMPLATE, int DeviceIndex)
        {
            int ret;
            MemoryStream mStream;

            // Index lines are numbered from 8000 upward, one per language.
            int AddressCounter = 8000;
            mStream = new MemoryStream();
            foreach (s_TEMPLATE_LANGUAGE language in TEMPLATE.LanguageList)
            {
                // Example: the first language gives "M8000;" plus its default extension and "1;"
                // plus its device description, the second "M8001;…"; D4 pads to four digits.
                String langText = "M" + String.Format("{0:D4}", AddressCounter) + ";" +
                                  PWGTemplate.GetDefaultExtension(language.ID) + "1;" +
                                  PWGTemplate.GetDeviceDesc(language.ID) + Environment.NewLine;
                mStream.Write(Encoding.Default.GetBytes(langText), 0, Encoding.Default.GetByteCount(langText));
                AddressCounter++;
            }
            // The whole index goes up as one file named DefaultLanguageFileName plus ".IDX", even
            // when the language list is empty.
            string FileName = PWGTemplate.DefaultLanguageFileName + ".IDX";
            {
                progressForm.SetMessage(FileName);
                ret = PWGIII.Upload_Language(DeviceIndex, mStream.ToArray(), FileName);
                if (ret != 0) return ret;
            }
            return (0);
        }

        /*****************************************************************************************************
        * Metodo	 : UpgradeTemplateCustomLanguages
        * Scopo     : Carica sul device i file di lingua personalizzati del template
        * Parametri : -
        * Ritorna   : 0 -> Successo
        *             Altro -> Errore
        ****************************************************************************************************/
        public static int UpgradeTemplateCustomLanguages(string dataPath, s_TEMPLATE TEMPLATE, int DeviceIndex)
        {
            int ret;
            string FileName;

            foreach (s_TEMPLATE_LANGUAGE language in TEMPLATE.LanguageList)
            {
                // Languages without a custom file name are skipped.
                if (String.IsNullOrEmpty(language.FileName))
                    continue;

                // A named file missing from dataPath is skipped without error.
                FileName = dataPath + "\\" + language.FileName + ".LNG";
                if (File.Exists(FileName))
                {
                    progressForm.SetMessage(Path.GetFileName(FileName));
                    // Custom languages are stored under the language's default extension plus "2",
                    // where the index above uses "1".
                    ret = PWGIII.Upload_Language(DeviceIndex, FileName, PWGTemplate.GetDefaultExtension(language.ID) + "2");
                    if (ret != 0)
                        return ret;
                }
            }
            return (0);
        }

        /*****************************************************************************************************
        * Metodo	 : UpgradeTemplateCustomDatalogging
        * Scopo     : Carica sul device i file di lingua del datalogging del template
        * Parametri : -
        * Ritorna   : 0 -> Successo
        *             Altro -> Errore
        ****************************************************************************************************/
        public static int UpgradeTemplateCustomDatalogging(string dataPath, s_TEMPLATE TEMPLATE, int DeviceIndex)
        {
            int ret;
            string FileName;

            foreach (s_TEMPLATE_LANGUAGE language in TEMPLATE.LanguageList)
            {
                // Only languages with a datalogging file name are processed, and missing files are
                // skipped.
                if (String.IsNullOrEmpty(language.DlfileName))
                    continue;

                FileName = dataPath + "\\" + language.DlfileName + ".DLG";
                if (File.Exists(FileName))
                {
                    progressForm.SetMessage(Path.GetFileName(FileName));
                    // The datalogging file gets the same extension-plus-"2" target name as the
                    // custom language file.
                    ret = PWGIII.Upload_Datalogging_Language(DeviceIndex, FileName, PWGTemplate.GetDefaultExtension(language.ID) + "2");
                    if (ret != 0)
                        return ret;
                }
            }
            return (0);
        }

        /*****************************************************************************************************
        * Metodo	 : UpgradeTemplateReseller
        * Scopo     : Carica sul device il nome del rivenditore del template
        * Parametri : -
        * Ritorna   : 0 -> Successo
        *             Altro -> Errore
        ****************************************************************************************************/
        public static int UpgradeTemplateReseller(s_TEMPLATE TEMPLATE, int DeviceIndex)
        {
            int ret;
            string FilePath = "\\user\\Reseller.dat";
            // The template's DeviceName, encoded with the system default encoding, becomes the
            // whole content of Reseller.dat.
            byte[] dataBuffer = Encoding.Default.GetBytes(TEMPLATE.DeviceName);

            //Reseller
            progressForm.SetMessage(Path.GetFileNameWithoutExtension(FilePath));
            ret = PWGIII.UploadFile(DeviceIndex, FilePath, dataBuffer, dataBuffer.Length);
            if (ret != 0)
                return ret;

            return (0);
        }


        /*****************************************************************************************************
        * Metodo	 : UpgradeTemplateStartupLanguage
        * Scopo     : Imposta sul device la lingua di avvio del template
        * Parametri : -
        * Ritorna   : 0 -> Successo
        *             Altro -> Errore
        ****************************************************************************************************/
        public static int UpgradeTemplateStartupLanguage(s_TEMPLATE TEMPLATE, int DeviceIndex)
        {
            int ret;

            // The language flagged Startup is the one set on the device, through its default
            // extension bytes.
            s_TEMPLATE_LANGUAGE language = TEMPLATE.LanguageList.Find(x => x.Startup);
            progressForm.SetMessage("Startup: " + PWGTemplate.GetDeviceDesc(language.ID));
            ret = PWGIII.Set_Language(DeviceIndex, Encoding.Default.GetBytes(PWGTemplate.GetDefaultExtension(language.ID)));
            if (ret != 0)
                return ret;
            
            return (0);
        }

        /*****************************************************************************************************
        * Metodo	 : UpgradeTemplateVehicleList
        * Scopo     : Carica sul device la lista veicoli del template
        * Parametri : -
        * Ritorna   : 0 -> Successo
        *             Altro -> Errore
        ****************************************************************************************************/
        public static int UpgradeTemplateVehicleList(string dataPath, s_TEMPLATE TEMPLATE, int DeviceIndex, bool ToBeConfigured)
        {
            int ret;
            MemoryStream mStream;

            // Device path of the group's custom list, picked by matching the template's
            // VehicleGroup to a table row; First() throws when none matches.
            string FilePath = "\\user\\" + VehicleInfo.First(x => Common.GetEnumDefaultValue(x.VehicleGroup).Equals(TEMPLATE.VehicleGroup)).VehiclesFileName + VehicleList.DefaultCustomSuffix + VehicleList.DefaultDataFileExt;

            // A template without its own vehicle file configures the device from its brand list
            // instead.
            if (String.IsNullOrEmpty(TEMPLATE.VehiclesFileName))
            {
                // When ToBeConfigured is false any existing custom list on the device is deleted,
                // with code 73 tolerated.
                if (!ToBeConfigured)
                {
                    ret = PWGIII.Delete_File(DeviceIndex, FilePath);
                    if (ret != 0)
                        if (ret != 73)
                            return ret;
                }

                //Setta la lista di vehicles custom del device che deve contenere solo i brands personalizzati per il template
                string DeviceFileName = "\\user\\Automfg.dat";

                // No brands means Automfg.dat is removed, again only when ToBeConfigured is false
                // and with 73 tolerated; otherwise it is rewritten.
                if (TEMPLATE.VehicleList.Count == 0)
                {
                    if (!ToBeConfigured)
                    {
                        ret = PWGIII.Delete_File(DeviceIndex, DeviceFileName);
                        if (ret != 0)
                            if (ret != 73)
                                return ret;
                    }
                }
                else
                {
                    mStream = new MemoryStream();

                    foreach (s_TEMPLATE_VEHICLE Brand in TEMPLATE.VehicleList)
                    {
                        // One brand per line, encoded with the system default encoding.
                        String entryLine = Brand.Brand + Environment.NewLine;
                        mStream.Write(Encoding.Default.GetBytes(entryLine), 0, Encoding.Default.GetByteCount(entryLine));
                    }
                    progressForm.SetMessage(DeviceFileName);
                    ret = PWGIII.UploadFile(DeviceIndex, DeviceFileName, mStream.ToArray(), (int)mStream.Length);
                    if (ret != 0)
                        return ret;
                }
            }
            else
            {
                string localVehicleFilename = dataPath + "\\" + TEMPLATE.VehiclesFileName + VehicleList.DefaultListFileExt;
                string customVehicleFilename = ProtocolsDir + "\\" + VehicleInfo.First(x => Common.GetEnumDefaultValue(x.VehicleGroup).Equals(TEMPLATE.VehicleGroup)).VehiclesFileName + VehicleList.DefaultCustomSuffix + VehicleList.DefaultListFileExt;
                // The template's list is copied into ProtocolsDir as the local custom list,
                // overwriting any earlier copy.
                File.Copy(localVehicleFilename, customVehicleFilename, true);

                s_VEHICLE_FILE vData = new s_VEHICLE_FILE(TEMPLATE.VehicleGroup);
                VehicleList.LoadFromFile(localVehicleFilename, ref vData);

                // 0x0100 splits into major 0x0100 >> 8 = 1 and minor 0x0100 & 0xff = 0, so the
                // data file is written as version 1.0.
                UInt16 DefaultVersion = 0x0100;
                string DataVehiclesFile = dataPath + "\\" + TEMPLATE.VehiclesFileName + VehicleList.DefaultDataFileExt;
                VehicleList.SaveToDAT(vData, DataVehiclesFile, new Version(DefaultVersion >> 8, DefaultVersion & 0xff));

                progressForm.SetMessage(FilePath);
                // The data file just written is read back and uploaded to the device custom list
                // path.
                mStream = new MemoryStream(File.ReadAllBytes(DataVehiclesFile));
                ret = PWGIII.UploadFile(DeviceIndex, FilePath, mStream.ToArray(), (int)mStream.Length);

                if (ret != 0)
                    return ret;
                
            }
                       
            return (0);
        }


        /*****************************************************************************************************
        * Metodo	 : SetLanguage
        * Scopo     : Imposta la lingua corrente e traduce tutti i form
        * Parametri : currentLanguage -> lingua da impostare
        * Ritorna   : -
        ****************************************************************************************************/
        public static void SetLanguage(string currentLanguage)
        {
            // The language must be set before TranslateAll so the forms pick up the new strings.
            LOC.SetLanguage(currentLanguage);
            LOC.TranslateAll();
        }

        /*****************************************************************************************************
        * Metodo	 : MakePreview
        * Scopo     : Prendi la thumbnail da un template dato
        * Parametri : -
        * Ritorna   : Thumnail
        ****************************************************************************************************/
        public static void MakePreview(string FileName, ref Image previewImage)
        {
            ImageAttributes attributes = new ImageAttributes();
            // Pure black becomes transparent when drawing, so black areas of the overlaid images
            // let the layers below show through.
            attributes.SetColorKey(Color.Black, Color.Black, ColorAdjustType.Default);

            // A 320×240 canvas receives the logo first and the menu image over it.
            Bitmap newBitmap = new Bitmap(320, 240);

            ZipFile template = new ZipFile(FileName);
            foreach (ZipEntry fileEntry in template)
            {
                // Only the first entry named logo.bmp, ignoring case, is drawn, at the top-left
                // corner at its own size.
                if (Path.GetFileName(fileEntry.FileName).Equals("logo.bmp", StringComparison.OrdinalIgnoreCase))
                {
                    MemoryStream mStream = new MemoryStream();
                    fileEntry.Extract(mStream);
                    using (Image image = new Bitmap(mStream))
                    using (Graphics graphics = Graphics.FromImage(newBitmap))
                    {
                        graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
                    }
                    break;
                }
            }

            foreach (ZipEntry fileEntry in template)
            {
                if (Path.GetFileName(fileEntry.FileName).Equals("Cmmnu01.bmp", StringComparison.OrdinalIgnoreCase))
                {
                    MemoryStream mStream = new MemoryStream();
                    fileEntry.Extract(mStream);
                    using (Image image = new Bitmap(mStream))
                    using (Graphics graphics = Graphics.FromImage(newBitmap))
                    {
                        // The menu image is drawn 20 pixels right and 10 pixels down, over the
                        // logo.
                        graphics.DrawImage(image, new Rectangle(20, 10, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
                    }
                    break;
                }
            }

            Image.GetThumbnailImageAbort callB = new Image.GetThumbnailImageAbort(ThumbnailCallback);
            // 100×75 keeps the canvas's 4:3 ratio; the callback is required by GetThumbnailImage
            // and is never used to abort.
            previewImage = newBitmap.GetThumbnailImage(100, 75, callB, IntPtr.Zero);
            newBitmap.Dispose();
            attributes.Dispose();
            template.Dispose();
        }

        /// <summary>
        /// Always returns false, meaning no abort is requested.
        /// </summary>
        private static bool ThumbnailCallback()
        {
            return false;
        }


        /*****************************************************************************************************
        * Metodo	 : WriteSoftwareLog
        * Scopo     : Salva l'eccezione nell'archivio di log e permette all'utente di esportarlo
        * Parametri : Ex -> eccezione da registrare
        * Ritorna   : -
        ****************************************************************************************************/
        public static void WriteSoftwareLog(Exception Ex)
        {
            // Relative names, so the archive and the temporary log file live in the process's
            // current directory.
            string ErrLogName = "SwLog.err";
            bool fileExist = false;

            // Checked before anything is written, deciding whether to append to the archive or
            // create it.
            if (File.Exists(ErrLogName))
                fileExist = true;

            string message = Ex.Message;
            // The temporary file name is built from the current date and time.
            string FilePart = DateTime.Now.ToString("ddMMyyyyHms") + ".log";

            // The details are written to a temporary text file that is later added to the archive
            // and deleted.
            StreamWriter logFile = new StreamWriter(FilePart, false, Encoding.Default);

            logFile.WriteLine(DateTime.Now.ToString());
            logFile.WriteLine("");
            logFile.WriteLine("Exception: " + Ex.GetType().ToString());
            logFile.WriteLine("Error: " + Ex.Message);
            logFile.WriteLine("Source: " + Ex.Source);
            logFile.WriteLine("Inner: " + Ex.InnerException);
            logFile.WriteLine("Stack: " + Ex.StackTrace);
            logFile.Close();

            ZipFile logFiles;
            if (fileExist)
            {
                // Entries added after Password is set are encrypted with it; Save() writes back to
                // the archive that was read.
                logFiles = ZipFile.Read(ErrLogName);
                logFiles.Password = "<LOG_ARCHIVE_PASSWORD>";
                logFiles.AddFile(FilePart);

                logFiles.Save();
            }
            else
            {
                logFiles = new ZipFile();
                logFiles.Password = "<LOG_ARCHIVE_PASSWORD>";
                logFiles.AddFile(FilePart);
                // A new archive is created under ErrLogName containing the first log entry.
                logFiles.Save(ErrLogName);
            }

            logFiles.Dispose();
            // The temporary text file is removed once it is inside the archive.
            File.Delete(FilePart);

            // The user sees the message only after the log has been archived.
            MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            if (LOC.QuestionMessage("IDS_SAVE_LOG").Equals(DialogResult.Yes))
            {
                SaveFileDialog FileDialogue = new SaveFileDialog();
                FileDialogue.AddExtension = true;
                FileDialogue.Filter = "Log file (.Err)|*.Err";
                if (!FileDialogue.ShowDialog().Equals(DialogResult.OK))
                    return;

                // Copies the whole archive, with all earlier logs, to the chosen file, overwriting
                // it if present.
                File.Copy(ErrLogName, FileDialogue.FileName, true);
            }
        }

        #endregion GLOBAL METHODS
        
    }
}
