/*
 * Declares a vehicle record of fifteen string fields, and an enum naming the same fields in the
 * same order, followed by a count member.
 */
using System.Windows.Forms;
using System.Xml.Xsl;
using Microsoft.Office.Interop.Excel;

namespace DALVINEX
{
    internal enum FIELD_LST
    {
        ID,
        BRAND,
        MODEL,
        MODEL_DESC,
        ENGINE,
        HP,
        FUEL,
        ENGINE_DESC,
        ECU_MODEL,
        ECU_VERSION,
        PROTOCOL,
        PROTOCOL_ID,
        OPTION,
        MANUAL,
        DBDIFF,
        /// <summary>
        /// Coming after the last field, TOT_FIELDS takes the value 15: ID is 0 and DBDIFF is 14.
        /// </summary>
        TOT_FIELDS,
    }

    /// <summary>
    /// Every member is a string, so values such as HP stay text, and a default instance has all
    /// fields null.
    /// </summary>
    public struct s_VEHICLE
    {
        public string ID;
        public string Brand;
        public string Model;
        public string ModelDesc;
        public string Engine;
        public string HP;
        public string Fuel;
        public string EngineDesc;
        public string ECUModel;
        public string ECUVersion;
        public string Protocol;
        public string ProtocolID;
        public string Option;
        public string Manual;
        public string DBDiff;
    }

}
