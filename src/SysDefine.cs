/*
 * Shared enumerations of device kinds and connection states.
 */
namespace evmeTo
{
    public enum DeviceType
    {
        DEV_TYPE_UNKNOWN = 0,
        /// <summary>
        /// The values after this one count up implicitly, so DEV_TYPE_GROUP is 7.
        /// </summary>
        DEV_TYPE_CENTRAL_NON_BRD = 1,
        DEV_TYPE_CENTRAL_BRD,
        DEV_TYPE_BRD_DECODER,
        DEV_TYPE_PC_CALLER,
        DEV_TYPE_EMBEDED_CALLER,
        DEV_TYPE_BRD_CABINET,
        DEV_TYPE_GROUP
    }
    public enum DevConnState
    {
        State_Idle = 0,
        /// <summary>
        /// Implicit numbering runs from 1 here to State_QueryComplete at 11.
        /// </summary>
        State_Connecting,
        State_Connected,
        State_WaitIapRsp,
        State_DownLoading,
        State_DownComplete,
        State_UpLoadCfg,
        State_UploadComplete,
        State_Downloadcfg,
        State_DownloadcfgComplete,
        State_QueryOnlineDevs,
        State_QueryComplete
    }
}
