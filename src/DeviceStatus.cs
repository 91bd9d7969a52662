/*
 * Plain container for one device's status snapshot: identity, online flag, session IDs, power,
 * projector, audio, microphone and fault states, usage times, configured volumes and raw RF status
 * bytes.
 */
namespace evmeTo
{
    public class DeviceStatus
    {
        public string DeviceID;
        public string DeviceName; 			
        public string Remark;		
	
        /// <summary>
        /// The class checks no ranges; every int field is stored exactly as assigned.
        /// </summary>
        public int OnLine;						
        public int ActualSessionID;		            
        public int State_SysPower;				    
        public int State_ProjectorStatus;		
        public int State_ProjectorLampStatus;	
        public int State_ExDevice1Status;		
        public int State_ExDevice2Status;		
        public int State_CurrProjectorSrc;		
        public int State_CurrAudio;			
        public int State_CurrAudioVolume;		
        public int State_CurrMicVolume;		
        public int State_FaultStatus;			
        public int State_MicState;		
        public int State_Mute;                  
        public int State_CentralUsedTime;		  
        public int State_ProjectorUsedTime;	
        public int State_LightUsedTime;		
        public string IpAddress;		
        public int Cfg_DefAudioVol;				
        public int Cfg_DefMicVol;				
        public int 	ShouldSessionID;	
        public int 	PlayType;	        
        public int 	Priority;			
        public string 	SessionName;		
        public string 	ModeName;		
        public int 	ParentID;

        /// <summary>
        /// Kept as unparsed bytes; it stays null until assigned because no constructor sets it.
        /// </summary>
        public byte[] RfDevStatus;
    }
}
