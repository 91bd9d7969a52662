/*
 * Describes a file entry by type and platform bytes, version, length and offset.
 */
using System;

namespace evmeTo
{
    class FileDescriptor
    {
        public byte FwType;       
        public byte PlatForm;
        public uint Version;
        public uint FileLen;
        public uint Offset;
    }
}
