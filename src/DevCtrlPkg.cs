/*
 * Constants that frame a control packet: head start and end bytes, a tail byte and the head
 * length.
 */
namespace evmeTo
{
    class DevCtrlPkg
    {
        public const byte PkgHeadBegin = 0x68;
        public const byte PkgHeadEnd = 0x68;
        public const byte PkgTail = 0x03;
        public const int PkgHeadLen = 4;

        
    }
}
