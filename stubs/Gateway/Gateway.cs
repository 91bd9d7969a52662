// Stand-in for the gateway device of evmeTo (the "host", module 0xFE) and the radio modules behind
// it. It is not the device's firmware: it listens on 127.0.0.1:8207, reads its state from a small
// data file (gateway.txt) and answers the program's UDP frames from that state and from what the
// program sends, so every job of the program can be run and tested on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Gateway
{
    public class Module
    {
        public byte Id;
        public byte AppType;
        public uint Version;
        public byte FwType;
        public byte RfType = 0xff;
        public byte LastAction;
        public byte Power = 0xff;
        public byte CurtainSubType;
        public uint CurtainParam;
        public List<byte> Learned = new List<byte>();
        public byte LastSent = 0xff;
        public byte[] IrTable = new byte[5120];
        public byte[] KeyTable = new byte[0];
        public long FwLength;
        public SortedDictionary<int, byte[]> FwChunks = new SortedDictionary<int, byte[]>();
        public byte[] FwImage;
    }

    public class GatewayStub
    {
        public string DeviceId;
        public byte HostType;
        public Dictionary<byte, Module> Modules = new Dictionary<byte, Module>();
        public string[] RfNames = new string[16];
        public byte[] RfTypes = Enumerable.Repeat((byte)0xff, 16).ToArray();
        private UdpClient udp;
        private int streamPort = 0x2204;

        public GatewayStub(string dataFile)
        {
            foreach (string line in File.ReadAllLines(dataFile))
            {
                string[] f = line.Trim().Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length < 2 || f[0].StartsWith("#"))
                    continue;
                switch (f[0])
                {
                    case "id": DeviceId = f[1]; break;
                    case "hosttype": HostType = byte.Parse(f[1]); break;
                    case "module":
                        Module m = new Module { Id = Hex(f[1]), AppType = Hex(f[2]) };
                        m.Version = Convert.ToUInt32(f[3].Split(' ')[0], 16);
                        m.FwType = Hex(f[3].Split(' ')[1]);
                        Modules[m.Id] = m;
                        break;
                    case "rf":
                        int id = int.Parse(f[1]);
                        RfTypes[id] = byte.Parse(f[2]);
                        RfNames[id] = f[3];
                        break;
                }
            }
        }

        private static byte Hex(string s)
        {
            return Convert.ToByte(s, 16);
        }

        public void Start()
        {
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 8207));
            new Thread(Run) { IsBackground = true }.Start();
        }

        private void Run()
        {
            while (true)
            {
                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try
                {
                    data = udp.Receive(ref remote);
                }
                catch (SocketException)
                {
                    continue;
                }
                lock (this)
                {
                    Handle(data, remote);
                }
            }
        }

        private static byte[] Frame(byte cmd, string deviceId, byte[] msg)
        {
            byte[] frame = new byte[msg.Length + 17];
            frame[0] = frame[3] = 0x68;
            frame[1] = (byte)(msg.Length + 12);
            frame[2] = (byte)((msg.Length + 12) >> 8);
            frame[4] = cmd;
            Encoding.ASCII.GetBytes(deviceId, 0, 10, frame, 5);
            msg.CopyTo(frame, 15);
            byte sum = 0;
            for (int i = 4; i < frame.Length - 2; i++)
                sum += frame[i];
            frame[frame.Length - 2] = sum;
            frame[frame.Length - 1] = 3;
            return frame;
        }

        private void Send(byte cmd, byte[] msg, IPEndPoint to)
        {
            byte[] frame = Frame(cmd, DeviceId, msg);
            udp.Send(frame, frame.Length, to);
        }

        private void Handle(byte[] data, IPEndPoint remote)
        {
            if (data.Length < 17 || data[0] != 0x68 || data[3] != 0x68 || data[data.Length - 1] != 3)
                return;
            int len = data[1] | (data[2] << 8);
            if (len + 5 != data.Length || Encoding.ASCII.GetString(data, 5, 10) != DeviceId)
                return;
            byte sum = 0;
            for (int i = 4; i < data.Length - 2; i++)
                sum += data[i];
            if (sum != data[data.Length - 2])
                return;
            byte[] msg = data.Skip(15).Take(data.Length - 17).ToArray();
            Module m;
            switch (data[4])
            {
                case 0x8B:
                    byte[] list = new byte[8 + 16 * 20];
                    for (int i = 0; i < 16; i++)
                    {
                        if (RfNames[i] != null)
                        {
                            byte[] name = Encoding.UTF8.GetBytes(RfNames[i]);
                            Array.Copy(name, 0, list, 8 + i * 20, Math.Min(name.Length, 16));
                        }
                        list[8 + i * 20 + 19] = RfTypes[i];
                    }
                    Send(0x8B, list, remote);
                    break;
                case 0xA2:
                    uint online = 0;
                    foreach (byte id in Modules.Keys.Where(k => k < 16))
                        online |= 1u << id;
                    Send(0xA2, new byte[] { HostType, (byte)(online >> 24), (byte)(online >> 16), (byte)(online >> 8), (byte)online },
                        new IPEndPoint(remote.Address, (msg[0] << 8) | msg[1]));
                    break;
                case 0xA1:
                    streamPort = (msg[2] << 8) | msg[3];
                    byte status = 1;
                    if (Modules.TryGetValue(msg[0], out m))
                    {
                        m.LastAction = msg[1];
                        if (msg[1] == 1 || msg[1] == 3)
                            status = 2;
                    }
                    Console.WriteLine("module {0:X2}: data stream action {1}, status {2}", msg[0], msg[1], status);
                    Send(0xA1, new byte[] { msg[0], status }, new IPEndPoint(remote.Address, streamPort));
                    break;
                case 0xA0:
                    if (Modules.TryGetValue(msg[0], out m) && msg.Length > 4)
                    {
                        byte[] answer = OnPayload(m, msg.Skip(3).ToArray());
                        if (answer != null)
                        {
                            byte[] reply = new byte[answer.Length + 4];
                            reply[0] = m.Id;
                            reply[1] = (byte)((answer.Length + 1) >> 8);
                            reply[2] = (byte)(answer.Length + 1);
                            reply[3] = (byte)answer.Length;
                            answer.CopyTo(reply, 4);
                            Send(0xA0, reply, new IPEndPoint(remote.Address, streamPort));
                        }
                    }
                    break;
            }
        }

        private static uint BigEndian(byte[] p, int at)
        {
            return (uint)((p[at] << 24) | (p[at + 1] << 16) | (p[at + 2] << 8) | p[at + 3]);
        }

        private byte[] OnPayload(Module m, byte[] p)
        {
            int offset;
            switch (p[1])
            {
                case 0x21:
                    byte[] version = { 0xA1, m.AppType, (byte)(m.Version >> 24), (byte)(m.Version >> 16), (byte)(m.Version >> 8), (byte)m.Version, m.FwType };
                    return m.FwType != 0 ? version : version.Take(6).ToArray();
                case 0x2B:
                    m.RfType = p[2];
                    return new byte[] { 0xAB, m.RfType };
                case 0x23:
                    return new byte[] { 0xA3 };
                case 0x22:
                    return OnFirmware(m, p);
                case 0x26:
                    m.Learned.Add(p[2]);
                    Console.WriteLine("module {0:X2}: learned infrared code {1}", m.Id, p[2]);
                    return null;
                case 0x27:
                    m.LastSent = p[2];
                    Console.WriteLine("module {0:X2}: sent infrared code {1}, learned: {2}", m.Id, p[2], m.Learned.Contains(p[2]));
                    return null;
                case 0x2A:
                    m.Power = p[2];
                    Console.WriteLine("module {0:X2}: power {1}", m.Id, m.Power == 1 ? "on" : "off");
                    return null;
                case 0x2C:
                    if (p.Length == 7)
                    {
                        m.CurtainSubType = p[2];
                        m.CurtainParam = BigEndian(p, 3);
                        Console.WriteLine("module {0:X2}: sub-type {1}, delay {2}", m.Id, m.CurtainSubType, m.CurtainParam);
                    }
                    else
                    {
                        m.KeyTable = p.Skip(3).Take(p[2]).ToArray();
                        Console.WriteLine("module {0:X2}: key table {1}", m.Id, BitConverter.ToString(m.KeyTable));
                    }
                    return null;
                case 0x28:
                    offset = (p[2] << 8) | p[3];
                    if (offset + 16 > m.IrTable.Length)
                        return null;
                    return new byte[] { 0xA8, p[2], p[3] }.Concat(m.IrTable.Skip(offset).Take(16)).ToArray();
                case 0x29:
                    offset = (p[2] << 8) | p[3];
                    bool fits = offset + 16 <= m.IrTable.Length && p.Length >= 20;
                    if (fits)
                        Array.Copy(p, 4, m.IrTable, offset, 16);
                    return new byte[] { 0xA9, p[2], p[3], 16, (byte)(fits ? 0 : 1) };
                case 0x2E:
                    return new byte[] { 0xAE, (byte)m.KeyTable.Length }.Concat(m.KeyTable).ToArray();
            }
            return null;
        }

        /// <summary>
        /// Host (0x80 start, 0x81 chunk, 0x83 end) and module (0x00, 0x01, 0x02) firmware transfer.
        /// </summary>
        private byte[] OnFirmware(Module m, byte[] p)
        {
            byte sub = p[2];
            switch (sub)
            {
                case 0x80:
                case 0x00:
                    m.FwLength = BigEndian(p, sub == 0x80 ? 4 : 3);
                    m.FwChunks.Clear();
                    return new byte[] { 0xA2, sub, 0 };
                case 0x81:
                case 0x01:
                    int index = (p[3] << 8) | p[4];
                    int start = sub == 0x81 ? 7 : 6;
                    int count = sub == 0x81 ? (p[5] << 8) | p[6] : p[5];
                    byte ok = (byte)(p.Length >= start + count ? 0 : 1);
                    if (ok == 0)
                        m.FwChunks[index] = p.Skip(start).Take(count).ToArray();
                    return new byte[] { 0xA2, sub, p[3], p[4], ok };
                case 0x83:
                case 0x02:
                    byte[] image = m.FwChunks.Values.SelectMany(c => c).ToArray();
                    byte result = 1;
                    if (image.Length == m.FwLength)
                    {
                        m.FwImage = image;
                        File.WriteAllBytes(string.Format("firmware_{0:X2}.bin", m.Id), image);
                        result = 0;
                    }
                    Console.WriteLine("module {0:X2}: firmware of {1} bytes, status {2}", m.Id, image.Length, result);
                    return new byte[] { 0xA2, sub, result };
            }
            return null;
        }

        static void Main(string[] args)
        {
            string dataFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gateway.txt");
            GatewayStub gateway = new GatewayStub(dataFile);
            gateway.Start();
            Console.WriteLine("gateway stand-in {0} on 127.0.0.1:8207", gateway.DeviceId);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
