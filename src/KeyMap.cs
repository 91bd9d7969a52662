namespace evmeTo
{
    /// <summary>
    /// One key of the 86-box panel. A new entry is an unset key: no device, no mapping, no curtain
    /// delay and no line.
    /// </summary>
    public class KeyMap
    {
        public int rfId = 0xff;
        public int ctrlType = 0xff;
        public int param = 0xff;
        public int lineId = 0;
    }
}
