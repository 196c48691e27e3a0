using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DALVINEX
{
    /// <summary>
    /// The vehicle catalogue of one vehicle group.
    /// </summary>
    public struct s_VEHICLE_FILE
    {
        public string VehicleGroup;     // DefaultValue of a VEHICLE_TYPE, such as "CAR"
        public List<s_VEHICLE> Vehicles;

        public s_VEHICLE_FILE(string VehicleGroup)
        {
            this.VehicleGroup = VehicleGroup;
            this.Vehicles = new List<s_VEHICLE>();
        }
    }

    /// <summary>
    /// Reads and writes vehicle catalogues: one row per vehicle, the fields in FIELD_LST order
    /// joined by ';', CRLF line ends.
    /// </summary>
    public class DalviNex
    {
        public readonly string DefaultListFileExt = ".lst";
        public readonly string DefaultDataFileExt = ".dat";
        public readonly string DefaultCustomSuffix = "USR";

        private const char Separator = ';';
        private const string LineEnd = "\r\n";

        public void LoadFromFile(string path, ref s_VEHICLE_FILE data)
        {
            data.Vehicles = File.ReadAllText(path, Encoding.Default)
                .Split(new[] { LineEnd }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => FromFields(line.Split(Separator)))
                .ToList();
        }

        public void SaveToFile(s_VEHICLE_FILE data, string path)
        {
            Write(data, path, "");
        }

        /// <summary>
        /// The device's data file: each catalogue row with the data version appended as a last
        /// field, so that every line keeps the catalogue's field positions.
        /// </summary>
        public void SaveToDAT(s_VEHICLE_FILE data, string path, Version version)
        {
            Write(data, path, Separator + version.ToString(2));
        }

        private static void Write(s_VEHICLE_FILE data, string path, string tail)
        {
            File.WriteAllBytes(path, Encoding.Default.GetBytes(string.Concat(data.Vehicles.Select(v => string.Join(Separator.ToString(), ToFields(v)) + tail + LineEnd))));
        }

        private static string[] ToFields(s_VEHICLE v)
        {
            return new[] { v.ID, v.Brand, v.Model, v.ModelDesc, v.Engine, v.HP, v.Fuel, v.EngineDesc,
                           v.ECUModel, v.ECUVersion, v.Protocol, v.ProtocolID, v.Option, v.Manual, v.DBDiff };
        }

        private static s_VEHICLE FromFields(string[] f)
        {
            Array.Resize(ref f, Math.Max(f.Length, (int)FIELD_LST.TOT_FIELDS));
            return new s_VEHICLE
            {
                ID = f[(int)FIELD_LST.ID], Brand = f[(int)FIELD_LST.BRAND], Model = f[(int)FIELD_LST.MODEL],
                ModelDesc = f[(int)FIELD_LST.MODEL_DESC], Engine = f[(int)FIELD_LST.ENGINE], HP = f[(int)FIELD_LST.HP],
                Fuel = f[(int)FIELD_LST.FUEL], EngineDesc = f[(int)FIELD_LST.ENGINE_DESC], ECUModel = f[(int)FIELD_LST.ECU_MODEL],
                ECUVersion = f[(int)FIELD_LST.ECU_VERSION], Protocol = f[(int)FIELD_LST.PROTOCOL], ProtocolID = f[(int)FIELD_LST.PROTOCOL_ID],
                Option = f[(int)FIELD_LST.OPTION], Manual = f[(int)FIELD_LST.MANUAL], DBDiff = f[(int)FIELD_LST.DBDIFF]
            };
        }
    }
}
