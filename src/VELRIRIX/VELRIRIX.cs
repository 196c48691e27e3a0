namespace VELRIRIX
{
    /// <summary>
    /// Vehicle groups a licence contract covers.
    /// </summary>
    public enum CONTRACTS
    {
        CAR,
        MOTO,
        TRACT,
        BOAT
    }

    /// <summary>
    /// A group of vehicles the user may use; ID is a VEHICLE_TYPE DefaultValue such as "CAR".
    /// </summary>
    public struct s_GROUP
    {
        public string ID;
    }

    public struct s_LICENSE
    {
    }

    /// <summary>
    /// A file of a download list: its name, MD5 as hex and CRC-32.
    /// </summary>
    public struct s_UPDFILEINFO
    {
        public string Name;
        public string MD5;
        public uint CRC32;
    }

    /// <summary>
    /// A test protocol already held locally.
    /// </summary>
    public struct s_REPORT
    {
        public string FileName;
        public uint CRC32;
    }
}
