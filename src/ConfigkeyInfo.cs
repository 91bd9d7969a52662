/*
 * Holds a device ID, an RF ID and a type string, all set to null on construction.
 */
using System;


namespace evmeTo
{
    public class ConfigkeyInfo
    {
        public string DeviceId;
        public string RfId;
        public string Type;

        public ConfigkeyInfo()
        {
            DeviceId = null;
            RfId = null;
            Type = null; 
        }
    }
}
