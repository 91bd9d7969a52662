/*
 * Event payload carrying a connection state plus optional progress, app type and firmware type,
 * each defaulting to zero.
 */
using System;

namespace evmeTo
{
    public class MessageEventArgs : EventArgs
    {
        public DevConnState State;
        public UInt32 Progress;
        public byte AppType;
        public byte FwType;
        
        public MessageEventArgs(DevConnState state, uint Val = 0, byte type = 0, byte fwtype = 0)
        {
            this.State = state; this.Progress = Val; AppType = type; FwType = fwtype; 
        }
    }
}
