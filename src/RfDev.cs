using System.Data.SqlClient;
using System.IO.Compression;
using System.Windows.Forms;


namespace evmeTo
{
    /// <summary>
    /// Plain data holder; fields are public and unchecked.
    /// </summary>
    class RfDev
    {
        public string name;  // Device name
        public byte type;   // Device type AirCondition = 0, Switch = 1
        public int id;       // Device id

        public const int AirCondition = 0;
        public const int Switcher = 1;

        public RfDev()
        {
            name = null;
            // 0xFF lies outside both kind constants, so a new entry matches neither AirCondition
            // nor Switcher until set.
            type = 0xFF;    // Unknown
        }
    }
}
