using System.Collections.Generic;
using System.Linq;

namespace PWGTEMPLATE
{
    public struct s_TEMPLATE_LANGUAGE
    {
        public string ID;           // culture name, such as "it"
        public string FileName;     // custom language file, without extension
        public string DlfileName;   // custom datalogging language file, without extension
        public bool Startup;
    }

    public struct s_TEMPLATE_VEHICLE
    {
        public string Brand;
    }

    public struct s_TEMPLATE
    {
        public string Version;
        public string DeviceName;
        public string VehicleGroup;     // DefaultValue of a VEHICLE_TYPE, such as "CAR"
        public string VehiclesFileName;
        public string GraphicsFileName;
        public List<s_TEMPLATE_LANGUAGE> LanguageList;
        public List<s_TEMPLATE_VEHICLE> VehicleList;
    }

    public class PWGTemplate
    {
        // Culture name, device code, name shown by the device.
        private static readonly string[,] Languages =
        {
            { "en", "ENG", "English" },
            { "it", "ITA", "Italiano" },
            { "de", "DEU", "Deutsch" },
            { "fr", "FRA", "Francais" },
            { "es", "ESP", "Espanol" }
        };

        /// <summary>
        /// The device's language index file, without extension.
        /// </summary>
        public readonly string DefaultLanguageFileName = "LANGUAGE";

        public string GetDefaultExtension(string ID)
        {
            return Languages[Row(ID), 1];
        }

        public string GetDeviceDesc(string ID)
        {
            return Languages[Row(ID), 2];
        }

        private static int Row(string ID)
        {
            return Enumerable.Range(0, Languages.GetLength(0)).First(i => Languages[i, 0] == ID);
        }
    }
}
