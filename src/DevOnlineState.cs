/*
 * Records a sub-device's identity and reported version fields. The constructor derives platform
 * and firmware-type codes from the device ID and can then override the firmware type.
 */
using System;

namespace evmeTo
{
    class DevOnlineState
    {
        public byte SubDevID = 0xfe;
        public byte Platform = 0x50;
        public byte FwType = 0x51;

        public UInt32 AppVersion;
        public byte KernelVersion;
       
        public byte AppType;
        public byte RfDevType;
        public byte RfDevSubType;
        public UInt32 RfDevSubParam;

        /// <summary>
        /// Field initializers run before this body, so unmatched IDs keep 0x50 and 0x51; for
        /// example, ID 0x20 gives Platform 0x50 and FwType 0x51.
        /// </summary>
        public DevOnlineState(byte DevID, byte _FwType = 0)
        {
            SubDevID = DevID;
            switch(DevID)
            {
                case 0x00:
                    Platform = 0xA1;
                    FwType = 0xA0;
                    break;
              
                case 0xFE:
                    Platform = 0x50;
                    FwType = 0x51;
                    break;
                    
                case 0x80:
                    Platform = 0xA0;
                    FwType = 0xA4;
                    break;

                case 0x81:
                    Platform = 0xA0;
                    FwType = 0xA4;
                    break;

                case 0xFA:
                    Platform = 0xA3;
                    FwType = 0xA5;
                    break;

                case 0xFB:
                    Platform = 0xA3;
                    FwType = 0xA8;
                    break;

                // Stacked case labels give 0xFC and 0xFD the same mapping.
                case 0xFC:
                case 0xFD:
                    Platform = 0xA3;
                    FwType = 0xA9;
                    break;

                default:
                    // Only IDs 0x02 through 0x0F match here; 0x01 and 0x10 keep the defaults.
                    if(DevID < 0x10 && DevID >= 0x02)
                    {
                        Platform = 0xA0;
                        FwType = 0xA1;
                    }
                    break;
            }
            // Zero means "no override", so firmware type 0 can't be forced; for example, ID 0x80
            // with 0xB0 gives FwType 0xB0 and leaves Platform 0xA0.
            if(_FwType != 0)
            {
                FwType = _FwType;
            }
            
        }
    }
}
