/*
 * Both enums tag every member with a short code through DefaultValue and a display label through
 * Description, and numeric values are explicit, so declaration order does not set them.
 */
namespace VELRIRIX
{
    using System.ComponentModel;

    public enum LICENSE_TYPE
    {
        /// <summary>
        /// MASTER's code is C and its label Decoder, neither of which matches its name.
        /// </summary>
        [DefaultValue("C"), Description("Decoder")]
        MASTER = 2,
        [Description("Pro"), DefaultValue("P")]
        PRO = 1,
        [DefaultValue("U"), Description("User")]
        USER = 0
    }

    public enum VEHICLE_TYPE
    {
        [Description("Boat"), DefaultValue("BOAT")]
        BOAT = 3,
        [Description("Bike"), DefaultValue("BIKE")]
        BIKE = 1,
        [DefaultValue("CAR"), Description("Car")]
        CAR = 0,
        [DefaultValue("TRACT"), Description("Tractor")]
        TRACTOR = 2
    }
}
