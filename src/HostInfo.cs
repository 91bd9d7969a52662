namespace evmeTo
{
    /// <summary>
    /// A network card of this machine: its name and IPv4 address.
    /// </summary>
    public class HostInfo
    {
        public string name;
        public string address;
    }
}
