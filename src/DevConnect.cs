/*
 * Runs one UDP session with a device known by Device.DeviceID and Device.IpAddress. Each request
 * is framed with a head, a command byte, the 10-byte id, a body, an additive checksum and a tail,
 * and is sent to port 8207 from a short-lived socket. Answers are read on a socket bound to
 * RevUdpPort. StartConnect starts ReceiveFromUdp on a worker thread: it opens a stream for RfDevId
 * and then loops on received packets. The public Start methods only set Command and the file
 * state, and the loop sends that command once the state is Connected. Replies pass through
 * OnUdpReceived, OnIncomingData and per-reply handlers that advance Current_State, a block index
 * or offset, and report progress through MessageSend. Timeouts resend the current step until the
 * retry limit. QueryDevOnline uses a separate worker that lists online modules and asks each for
 * its version. Both workers refuse to start while RevUdpClient is set.
 */
using System;
using System.Text;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading;

namespace evmeTo
{
    class DevConnect
    {
        public byte SubType = 1;
        /// <summary>
        /// Nine slots filled by onGet86BoxCfgRecv and indexed by the low nibble of each record's
        /// third byte; slots without a received record stay null.
        /// </summary>
        public KeyMap[] Box86KeyMaps = new KeyMap[9];
        DeviceStatus Device;
        /// <summary>
        /// Module id that every payload and stream request targets; 0xFE selects the host itself,
        /// which switches the firmware framing and block size. QueryDevVersion overwrites it with
        /// each module it visits.
        /// </summary>
        byte RfDevId = 255;
        /// <summary>
        /// Fallback that GetRfDevType returns when RfDevList holds no entry for the asked id.
        /// </summary>
        byte RfType;
        public ArrayList RfDevList = new ArrayList();
        /// <summary>
        /// The id is sent and compared as exactly this many bytes; SendMsgToDev and SendCmdToDev
        /// send nothing when the encoded DeviceID has another length.
        /// </summary>
        private const int DevIdLength = 10;

        /// <summary>
        /// Local port of the receive socket and remote port of UdpPeer; its two bytes 0x22 and 0x04
        /// also appear in the bodies of SendDevQuery and SendXconnReq.
        /// </summary>
        private const short RevUdpPort = 0x2204;
        /// <summary>
        /// Non-null while a worker owns the receive socket, which is what QueryDevOnline and
        /// StartConnect test before starting.
        /// </summary>
        private UdpClient RevUdpClient;

        private Thread ClientRecThread;
        private IPEndPoint UdpPeer;

        /// <summary>
        /// Written by the worker thread and by StopConnection; the Start methods for transfers
        /// accept only when it reads Connected.
        /// </summary>
        private DevConnState Current_State;
        /// <summary>
        /// Zero means nothing pending. While connecting it holds CMD_CONNECT or CMD_LOOKUP and is
        /// sent as the stream action. Once Connected, ReceiveFromUdp dispatches it and then clears
        /// it.
        /// </summary>
        private byte Command;
        private byte CmdPara;
        /// <summary>
        /// Total bytes of a config transfer and the offset of the next 16-byte block; the offset
        /// travels as two big-endian bytes.
        /// </summary>
        private uint CfgLen;
        private ushort CfgOffset;

        public const byte CMD_CONNECT = (1);
        public const byte CMD_LOOKUP = (3);
        public const byte CMD_UPGRADE = (4);
        public const byte CMD_IRDA_STUDY = (5);
        public const byte CMD_IRDA_SEND = (6);
        public const byte CMD_POWER_CTRL = (7);
        public const byte CMD_UPLOAD_CFG = (8);
        public const byte CMD_DOWNLOAD_CFG = (9);

        FileStream DownLoadFile;
        FileStream UpLoadFile;
        FileDescriptor CurrentFile;
        /// <summary>
        /// Firmware bytes read so far, counted from CurrentFile.Offset; progress is FileReaded
        /// against CurrentFile.FileLen.
        /// </summary>
        uint FileReaded;
        /// <summary>
        /// Expected block index; 0xFFFF after a start request until the device accepts it.
        /// </summary>
        ushort DownloadIndex;
        /// <summary>
        /// Last payload sent during a firmware or config download, kept so that a timeout or
        /// rejected block can resend it unchanged.
        /// </summary>
        byte[] DownloadData;
        /// <summary>
        /// Counted up by OnRevTimeOut and reset to zero by each valid reply, so it counts timeouts
        /// in a row.
        /// </summary>
        uint Retry;
        /// <summary>
        /// Set by StopDownLoad so the session tolerates 30 rather than 15 timeouts while the device
        /// restarts; a version reply clears it.
        /// </summary>
        bool WaitRestart;

        public delegate void MessageEventHandler(object sender, MessageEventArgs e);
        public event MessageEventHandler MessageSend;
        /// <summary>
        /// Handlers run on the calling thread, which for most state reports is a worker thread.
        /// </summary>
        public void OnMessageSend(object sender, MessageEventArgs e)
        {
            if (MessageSend != null)
            {
                MessageSend(sender, e);
            }
        }

        /// <summary>
        /// Rebuilt by QueryDevOnlineThread: the host entry with id 0xFE first, then one entry per
        /// online module bit.
        /// </summary>
        public ArrayList SubDevList;

        /// <summary>
        /// Only queues the request; a call while another command is pending is ignored without
        /// notice. ReceiveFromUdp sends it after the next packet that arrives while Connected.
        /// </summary>
        public void StartIrdaStudy(byte Type)
        {
            if (Command != 0)
            {
                return;
            }
            CmdPara = Type;
            Command = CMD_IRDA_STUDY;
        }

        public void StartIrdaSend(byte Type)
        {
            if (Command != 0)
            {
                return;
            }
            CmdPara = Type;
            Command = CMD_IRDA_SEND;
        }

        public void StartPwrCtrl(byte state)
        {
            if (Command != 0)
            {
                return;
            }
            CmdPara = state;
            Command = CMD_POWER_CTRL;
        }

        /// <summary>
        /// Blocks for up to one second waiting for the answer to command 0x8B. It rebuilds
        /// RfDevList with one entry per id from 2 to 15, using names and types from a matching
        /// reply or placeholders otherwise.
        /// </summary>
        public void UpdateRfList()
        {
            byte[] dat = SendRfMapCmd();	// 获取物线识别的设备类型（另外再获取设备名称）
            // 342 is the offset of the type byte for id 15 (42 + 15 * 20). When SendMsgToDev times
            // out it returns a zero-filled 1024-byte buffer. That buffer passes the length test,
            // fails on byte 1 and so takes the placeholder branch.
            if ((dat != null) && (dat.Length > 42 + 15 * 20) && (dat[1] == 0x54) && (dat[2] == 1) && (dat[4] == 0x8B))
            {
                // 校验是否目标对像
                bool IsDesAdd = true;
                for (int i = 0; i < DevIdLength; i++)
                {
                    if (dat[5 + i] != Device.DeviceID[i])
                    {
                        IsDesAdd = false;
                        break;
                    }
                }
                // A well-formed reply for another device id leaves RfDevList unchanged.
                if (IsDesAdd == true)
                {
                    // Only radio ids 2 to 15 are listed, and each takes a 20-byte record. For i =
                    // 2, the type is at byte 82 and the 16-byte name at bytes 63 to 78. The
                    // entries replace those of an earlier call.
                    RfDevList.Clear();
                    for (int i = 2; i < 16; i++ )
                    {
                        RfDev rfdev = new RfDev();
                        rfdev.type=dat[42 + i * 20];
                        // Type 255 means the slot carries no name, so the entry gets a placeholder
                        // name with the id appended.
                        if (rfdev.type != 255)
                        {
                            byte[] strname = new byte[16];
                            System.Array.ConstrainedCopy(dat, 23 + i * 20, strname, 0, 16);
                            rfdev.name = Encoding.UTF8.GetString(strname);
                            // 截取掉结束符后面的部分
                            try
                            {
                                // When the 16 bytes hold no NUL, IndexOf returns -1 and Substring
                                // throws, so the catch below trims the name instead.
                                rfdev.name = rfdev.name.Substring(0, rfdev.name.IndexOf("\0"));
                            }
                            catch (Exception)
                            {
                                int j;
                                Encoding utf8 = Encoding.GetEncoding("utf-8");
                                for (j = 1;j <= rfdev.name.Length;j++)
                                {
                                    // Keeps the longest prefix whose UTF-8 form is at most 15
                                    // bytes; sixteen ASCII letters leave j at 15 and keep fifteen
                                    // characters.
                                    if (utf8.GetByteCount(rfdev.name.Substring(0, j)) > 15)
                                    {
                                        j--;
                                        break;
                                    }
                                }
                                // 截掉无效的字符
                                rfdev.name = rfdev.name.Substring(0, j);
                            }
                        }
                        else
                        {
                            rfdev.name = "物联设备 " + i;
                        }
                        rfdev.id = i;
                        RfDevList.Add(rfdev);
                    }
                    return;
                }
            }
            else
            {
                RfDevList.Clear();
                for(int i=2;i<16;i++)
                {
                    RfDev rfdev=new RfDev();
                    rfdev.name="物联设备 "+i;
                    rfdev.id=i;
                    rfdev.type = 255;
                    RfDevList.Add(rfdev);
                }
            }
        }
        /// <summary>
        /// SubID becomes the module id used by every later request, and DevType the fallback radio
        /// type.
        /// </summary>
        public DevConnect(DeviceStatus Dev, byte SubID, byte DevType = 255)
        {
            Device = Dev;
            RfDevId = SubID;
            RfType = DevType;
        }
        /// <summary>
        /// Also clears UdpPeer and leaves RevUdpClient null, so another worker may bind the port
        /// afterwards.
        /// </summary>
        private void CloseRevPort()
        {
            if (RevUdpClient != null)
            {
                RevUdpClient.Close();
                RevUdpClient = null;
                UdpPeer = null;
            }
        }
        /// <summary>
        /// The 200 ms receive timeout makes each Receive return or throw about five times a second;
        /// this drives the retry path. On any failure the socket is closed and left null, which
        /// callers test.
        /// </summary>
        private void OpenRevPort()
        {
            try
            {
                UdpPeer = new IPEndPoint(IPAddress.Parse(Device.IpAddress), RevUdpPort);
                RevUdpClient = new UdpClient(RevUdpPort);
                RevUdpClient.Client.ReceiveTimeout = 200;

                byte[] InValue = new byte[] { Convert.ToByte(false) }, OutValue = new byte[4];
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    RevUdpClient.Client.IOControl((IOControlCode)(-1744830452), InValue, OutValue);

            }
            catch (Exception)
            {
                CloseRevPort();
            }
        }
        /// <summary>
        /// Returns null on a 200 ms timeout or any error, including a null socket. It does not
        /// filter by sender, so callers must pass the result through CheckPkg, which accepts null.
        /// </summary>
        private byte[] RevPacket()
        {
            byte[] data = null;
            try
            {
                IPEndPoint PeerPoint = new IPEndPoint(IPAddress.Any, 0);

                data = RevUdpClient.Receive(ref PeerPoint);
            }
            catch (Exception)
            {
                return null;
            }
            return data;
        }
        /// <summary>
        /// Returns the type of the first RfDevList entry with this id.
        /// </summary>
        public byte GetRfDevType(byte DevID)
        {
            foreach (RfDev dev in RfDevList)
            {
                if (dev.id == DevID)
                {
                    return dev.type;
                }
            }
            return RfType;
        }
        /// <summary>
        /// For each SubDevList entry it opens a stream, asks for the version, sends the radio type,
        /// then closes the stream with action 2. Each step waits for one packet on the receive
        /// socket. RfDevId is set after the stream request because QueryAppVersion and
        /// SendRfDevType read the field.
        /// </summary>
        private void QueryDevVersion()			// 查询模组版本。
        {
            int i = 0;
            OnMessageSend(this, new MessageEventArgs(DevConnState.State_QueryOnlineDevs, 0));

            OpenRevPort();
            foreach (DevOnlineState dev in SubDevList)
            {
                SendXconnReq(dev.SubDevID, CMD_CONNECT);			//设置数据流
                RfDevId = dev.SubDevID;
                byte[] recvBytes = RevPacket();

                // Only an 0xA1 answer whose byte 16 is 2 counts; OnConnectResponds treats that
                // value as acceptance too. Any other answer skips the module without closing a
                // stream or reporting progress.
                if ((CheckPkg(recvBytes)) && (recvBytes.Length > 16) && (recvBytes[4] == 161) && (recvBytes[16] == 2))
                {
                    QueryAppVersion();//检查模组版本
                    recvBytes = RevPacket();
                    if ((!CheckPkg(recvBytes)) || (recvBytes.Length <= 24) || (recvBytes[4] != 0xA0) || (recvBytes[19] != 0xA1))
                    {
                        SendXconnReq(dev.SubDevID, 2);			//设置数据流
                        recvBytes = RevPacket();
                        continue;
                    }

                    // From byte 19 the packet holds the payload as OnUdpReceived extracts it:
                    // reply code, app type, a big-endian version in 21 to 24, and the firmware
                    // type in 25 when count byte 18 is 7.
                    dev.AppType = recvBytes[20];
                    dev.AppVersion = (uint)(((recvBytes[21]) << 24) | ((recvBytes[22]) << 16) | ((recvBytes[23]) << 8) | (recvBytes[24]));
                    if (dev.SubDevID != 0xFE)
                    {
                        // The high nibble of the app type picks a platform code. Values 5 to 15
                        // leave Platform as it was, and the host entry keeps the value set by
                        // QueryDevOnlineThread.
                        switch (((dev.AppType) & 0xF0) >> 4)
                        {
                            case 0:
                                dev.Platform = 0xA1;
                                break;
                            case 1:
                                dev.Platform = 0xA0;
                                break;
                            case 2:
                                dev.Platform = 0xA3;
                                break;
                            case 3:
                                dev.Platform = 0xA2;
                                break;
                            case 4:
                                dev.Platform = 0xA4;
                                break;
                        }
                    }
                    if ((recvBytes[18] == 0x07) && (recvBytes.Length > 25))
                    {
                        dev.FwType = recvBytes[25];
                    }
                    SendRfDevType(GetRfDevType(dev.SubDevID));  //获取物线类型
                    recvBytes = RevPacket();
                    if ((CheckPkg(recvBytes)) && (recvBytes.Length > 20) && (recvBytes[4] == 0xA0) && (recvBytes[19] == 0xAB))
                    {
                        dev.RfDevType = recvBytes[20];	//记录物线类型
                    }
                    SendXconnReq(dev.SubDevID, 2);			//设置数据流
                    recvBytes = RevPacket();

                    // i counts only modules that reached this point and is read before its
                    // increment; with four entries the reports are 0, 25, 50 and 75. The division
                    // runs only inside the loop, so an empty list never divides by zero.
                    OnMessageSend(this, new MessageEventArgs(DevConnState.State_QueryOnlineDevs, (uint)(i++ * 100 / SubDevList.Count)));
                }
            }
            CloseRevPort();
            OnMessageSend(this, new MessageEventArgs(DevConnState.State_QueryComplete, 0));
        }
        /// <summary>
        /// Bytes 16 to 19 of the 0xA2 answer form a big-endian bitmap in which bit i marks module i
        /// online; 0x00000005 adds modules 0 and 2. Without a valid answer the list stays empty,
        /// and QueryDevVersion then only reports start and completion.
        /// </summary>
        private void QueryDevOnlineThread()			// 查询物模组在线状态和设备类型等信息。
        {
            SubDevList = new ArrayList();
            byte[] recvBytes = null;
            OpenRevPort();
            SendDevQuery();					// 发送查询设备类型的指令
            recvBytes = RevPacket();

            // Closed before QueryDevVersion, which binds the same port again.
            CloseRevPort();
            if ((CheckPkg(recvBytes)) && (recvBytes.Length > 19) && (recvBytes[4] == 0xA2))		// 获取查询设备类型指令的应答
            {
                DevOnlineState dev = new DevOnlineState(0xFE, 0x00);   // 主机的设备号 0xFE
                if (recvBytes[15] == 1)									// 主机设备类型
                    dev.Platform = 0x51;
                else
                    dev.Platform = 0x50;
                SubDevList.Add(dev);                                    // 保存主机的信息

                uint DevOnline = (uint)((((recvBytes[16]) << 24) | ((recvBytes[17]) << 16) | ((recvBytes[18]) << 8) | (recvBytes[19])));
                for (byte i = 0; i < 16; i++)                           // 遍历每一个物模组的设备号（十进制）【0,15】
                {
                    if ((DevOnline & (1 << i)) != 0)                    // 当前物模组在线
                    {
                        DevOnlineState Devs = new DevOnlineState(i);
                        if (i > 0)                                      // 排除主机
                        {
                            // Module 0 keeps the defaults of its constructor; only ids 1 to 15 get
                            // these values.
                            Devs.Platform = 0x00;
                            Devs.FwType = 0xA1;
                        }
                        SubDevList.Add(Devs);
                    }
                }
            }
            QueryDevVersion();

        }
        /// <summary>
        /// Returns false while a worker holds the receive socket. Otherwise it returns at once, and
        /// results arrive as SubDevList plus State_QueryOnlineDevs and State_QueryComplete
        /// messages.
        /// </summary>
        public bool QueryDevOnline()
        {
            if (RevUdpClient != null)
            {
                return false;
            }
            ClientRecThread = new Thread(new ThreadStart(QueryDevOnlineThread));
            ClientRecThread.Start();
            return true;
        }
        /// <summary>
        /// The socket is opened on the caller's thread, so a bind failure comes back as false.
        /// Command is set before the thread starts because the first stream request carries it as
        /// its action.
        /// </summary>
        public bool StartConnect(byte Action)
        {
            if ((Action != CMD_LOOKUP) && (Action != CMD_CONNECT))
            {
                return false;
            }
            if (RevUdpClient != null)
            {
                return false;
            }
            OpenRevPort();
            if (RevUdpClient == null)
            {
                return false;
            }
            ClientRecThread = new Thread(new ThreadStart(ReceiveFromUdp));
            Command = Action;
            ClientRecThread.Start();
            return true;
        }

        /// <summary>
        /// This is refused unless the state is Connected, so a running transfer keeps its file.
        /// The file is positioned at CurrentFile.Offset, so only the region described by FileDesc
        /// is sent.
        /// </summary>
        public bool StartUpgradeFw(string FilePath, FileDescriptor FileDesc)		// 设置更新固件参数。
        {
            if (Current_State != DevConnState.State_Connected)
            {
                return false;
            }
            try
            {
                DownLoadFile = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
                CurrentFile = FileDesc;
                DownLoadFile.Position = CurrentFile.Offset;
                FileReaded = 0;
                Retry = 0;
                // Set last: the worker opens the transfer only when it sees CMD_UPGRADE, and by
                // then the file and its position must already be in place.
                Command = CMD_UPGRADE;
                return true;
            }
            catch (Exception)
            {
                Command = 0;
                if (DownLoadFile != null)
                {
                    DownLoadFile.Close();
                    DownLoadFile = null;
                }
                return false;
            }
        }

        /// <summary>
        /// The target file is created or truncated. Blocks of 16 bytes are requested until the
        /// offset reaches len, so whole blocks are written; len 40 fetches offsets 0, 16 and 32 and
        /// writes 48 bytes.
        /// </summary>
        public bool StartUploadCfg(String FilePath, UInt16 len)
        {
            if (Current_State != DevConnState.State_Connected)
            {
                return false;
            }
            try
            {
                UpLoadFile = new FileStream(FilePath, FileMode.Create, FileAccess.Write);
                CfgOffset = 0;
                CfgLen = len;
                Retry = 0;
                Command = CMD_UPLOAD_CFG;
                return true;
            }
            catch (Exception)
            {
                Command = 0;
                if (UpLoadFile != null)
                {
                    UpLoadFile.Close();
                    UpLoadFile = null;
                }
                return false;
            }
        }
        /// <summary>
        /// CfgLen comes from the file length. Only whole 16-byte blocks are sent: for a 40-byte
        /// file, blocks 0 and 16 go out and the 8-byte read at 32 ends the transfer.
        /// </summary>
        public bool StartDownloadCfg(String FilePath)
        {
            if (Current_State != DevConnState.State_Connected)
            {
                return false;
            }
            try
            {
                DownLoadFile = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
                CfgOffset = 0;
                CfgLen = (uint)DownLoadFile.Length;
                Retry = 0;
                Command = CMD_DOWNLOAD_CFG;
                return true;
            }
            catch (Exception)
            {
                Command = 0;
                if (DownLoadFile != null)
                {
                    DownLoadFile.Close();
                    DownLoadFile = null;
                }
                return false;
            }
        }
        /// <summary>
        /// Idle is set first so the worker loop exits at its next check, within one 200 ms receive
        /// timeout. The join waits up to 300 ms for it.
        /// </summary>
        public void StopConnection()
        {
            Current_State = DevConnState.State_Idle;
            SendXconnReq(RfDevId,2);
            if (ClientRecThread != null)
            {
                ClientRecThread.Join(300);
            }
            if (RevUdpClient != null)
            {
                RevUdpClient.Close();
                RevUdpClient = null;
            }
            if (DownLoadFile != null)
            {
                DownLoadFile.Close();
            }
        }
        /// <summary>
        /// The body is eight bytes. The reply is read on the sending socket with a one-second
        /// timeout.
        /// </summary>
        public byte[] SendRfMapCmd()
        {
            byte[] dat = new byte[8];
            int i = 0;
            dat[i++] = 0x00;									// 固定参数0（设备类型列表，第0个）
            dat[i++] = 0x00;									// 固定参数0（模组设备，只有一个A8）
            dat[i++] = 0x00;                                    // 字段长度（高）
            dat[i++] = 0x01;                                    // 字段长度（低）
            dat[i++] = 0x00;									// 发送对象1：显示实时数据0，轮询获取1
            dat[i++] = 0x00;									// 更新标识
            dat[i++] = 0x00;									// 保留
            dat[i++] = 0x00;									// 保留
            return SendMsgToDev(0x8B, dat, true);
        }
        /// <summary>
        /// The length at bytes 1 (low) and 2 (high) counts the command, id, body and checksum. For
        /// a 2-byte body that is 1 + 10 + 2 + 1 = 14. The checksum is the byte sum of the command,
        /// id and body, modulo 256. A body too large for the fixed 2048-byte buffer makes
        /// Array.Copy throw.
        /// </summary>
        private byte[] SendMsgToDev(byte Cmd, byte[] Msg, bool NeedRet = false)
        {
            byte[] sendBytes = new byte[2048];
            int i = 0;
            if (Msg == null)
            {
                return null;
            }
            byte[] buf = Encoding.Default.GetBytes(Device.DeviceID);
            if (buf.Length != DevIdLength)
            {
                return null;
            }
            sendBytes[0] = DevCtrlPkg.PkgHeadBegin;
            sendBytes[3] = DevCtrlPkg.PkgHeadEnd;
            i = DevCtrlPkg.PkgHeadLen;
            sendBytes[i++] = Cmd;
            Array.Copy(buf, 0, sendBytes, i, DevIdLength);
            i += DevIdLength;
            Array.Copy(Msg, 0, sendBytes, i, Msg.Length);
            i += Msg.Length;
            byte bsum = 0;
            for (int j = DevCtrlPkg.PkgHeadLen; j < i; j++)
            {
                bsum += sendBytes[j];
            }
            sendBytes[i++] = bsum;
            sendBytes[2] = (byte)((i - DevCtrlPkg.PkgHeadLen) >> 8);
            sendBytes[1] = (byte)((i - DevCtrlPkg.PkgHeadLen));
            sendBytes[i++] = DevCtrlPkg.PkgTail;
            
            IPEndPoint remote = new IPEndPoint(IPAddress.Parse(Device.IpAddress), 8207);
            UdpClient newSend = new UdpClient();
            
            try
            {
                // A failed send closes the socket and rethrows to the caller.
                newSend.Send(sendBytes, i, remote);
            }
            catch (Exception)
            {
                newSend.Close();
                throw;
            }
            byte[] recvBytes = null;
            if (NeedRet)
            {
                // On timeout this zero-filled buffer is returned in place of a reply, so callers
                // must check its content and not test for null.
                recvBytes=new byte[1024];
                try
                {
                    newSend.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 1000);
                    recvBytes = newSend.Receive(ref remote);
                }
                catch (Exception)
                {
                    ;
                }
            }
            newSend.Close();
            return recvBytes;
        }
        /// <summary>
        /// Builds the same frame as SendMsgToDev but accepts a null body and never reads. Answers
        /// come back on the socket bound to RevUdpPort, whose two bytes end the bodies of
        /// SendDevQuery and SendXconnReq.
        /// </summary>
        private void SendCmdToDev(byte Cmd, byte[] dat)
        {
            byte[] sendBytes = new byte[2048];
            int i = 0;
            byte[] buf = Encoding.Default.GetBytes(Device.DeviceID);
            if (buf.Length != DevIdLength)
            {
                return;
            }
            sendBytes[0] = DevCtrlPkg.PkgHeadBegin;
            sendBytes[3] = DevCtrlPkg.PkgHeadEnd;
            i = DevCtrlPkg.PkgHeadLen;
            sendBytes[i++] = Cmd;
            Array.Copy(buf, 0, sendBytes, i, DevIdLength);
            i += DevIdLength;
            if (dat != null)
            {
                Array.Copy(dat, 0, sendBytes, i, dat.Length);
                i += dat.Length;
            }
            byte bsum = 0;
            for (int j = DevCtrlPkg.PkgHeadLen; j < i; j++)
            {
                bsum += sendBytes[j];
            }
            sendBytes[i++] = bsum;
            sendBytes[2] = (byte)((i - DevCtrlPkg.PkgHeadLen) >> 8);
            sendBytes[1] = (byte)((i - DevCtrlPkg.PkgHeadLen));
            sendBytes[i++] = DevCtrlPkg.PkgTail;
            IPEndPoint remote = new IPEndPoint(IPAddress.Parse(Device.IpAddress), 8207);
            UdpClient newSend = new UdpClient();

            try
            {
                newSend.Send(sendBytes, i, remote);
            }
            finally
            {
                newSend.Close();
            }
        }
        private void SendDevQuery()
        {
            byte[] dat = new byte[2];
            dat[0] = 0x22;
            dat[1] = 0x04;
            SendCmdToDev(0xA2, dat);
        }

        // 设置数据流
        private void SendXconnReq(byte RfDevId, byte Action)
        {
            byte[] dat = new byte[4];
            dat[0] = RfDevId;
            dat[1] = Action;
            dat[2] = 0x22;
            dat[3] = 0x04;
            SendCmdToDev(0xA1, dat);
        }

        /// <summary>
        /// Each failed receive counts one retry. With the limit of 15, timeouts 1 to 16 resend the
        /// current step and the 17th ends the session, about 3.4 s at 200 ms per receive. In
        /// Connected state the version query works as a keep-alive, since its answer resets Retry.
        /// </summary>
        private bool OnRevTimeOut()
        {
            int Max_Retry = WaitRestart ? 30 : 15;
            if (Retry++ > Max_Retry)
            {
                return false;
            }
            switch (Current_State)
            {
                case DevConnState.State_Connecting:
                    SendXconnReq(RfDevId, Command);
                    // Progress is Retry * 100 / Max_Retry after the increment, e.g. 6 after the
                    // first timeout with a limit of 15.
                    OnMessageSend(this, new MessageEventArgs(Current_State, (uint)((Retry * 100) / Max_Retry)));
                    break;
                case DevConnState.State_Connected:
                    QueryAppVersion();
                    break;
                case DevConnState.State_Downloadcfg:
                    ReDownLoadCfg();
                    break;
                case DevConnState.State_DownLoading:
                    ReDownLoadFw();
                    break;
                case DevConnState.State_WaitIapRsp:
                    EnterIap();
                    break;
                case DevConnState.State_UpLoadCfg:
                    UploadCfg();
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Worker loop of a session. It runs until the state becomes Idle or the retry limit is
        /// hit, then closes both files, closes the stream and socket, and reports Idle.
        /// </summary>
        private void ReceiveFromUdp()
        {
            Retry = 0;
            SendXconnReq(RfDevId,Command);		// 设置数据流
            Current_State = DevConnState.State_Connecting;
            OnMessageSend(this, new MessageEventArgs(Current_State, 0));
            byte[] receiveBytes = null;
            while (Current_State != DevConnState.State_Idle)
            {
                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                receiveBytes = null;
                bool IsTimeOut=false;
                try
                {
                    receiveBytes = RevUdpClient.Receive(ref remote);
                    // Empty packets and packets from any address other than the device's are
                    // handled exactly like timeouts and count toward the retry limit.
                    if ((receiveBytes != null) && (receiveBytes.Length != 0) && (remote.Address.Equals(UdpPeer.Address)))
                    {
                        OnUdpReceived(receiveBytes);
                    }
                    else
                    {
                        IsTimeOut = true;
                    }
                }
                catch (Exception)
                {
                    IsTimeOut = true;
                }
                if (IsTimeOut)
                {
                    if (OnRevTimeOut())
                        continue;
                    else
                        break;
                }
                if (Current_State == DevConnState.State_Connected)
                {
                    byte Cmd = Command;
                    switch(Cmd)
                    {
                        case CMD_UPGRADE:
                            if (DownLoadFile != null)
                            {
                                // The host starts the download at once. A module must first answer
                                // EnterIap with a 0xA3 payload, which OnEnterIap handles.
                                if (RfDevId == 0xFE)
                                {
                                    StartDownLoad();
                                    Current_State = DevConnState.State_DownLoading;
                                    OnMessageSend(this, new MessageEventArgs(Current_State, FileReaded / CurrentFile.FileLen));
                                }
                                else
                                {
                                    // 发送进入IAP指令
                                    EnterIap();
                                    Current_State = DevConnState.State_WaitIapRsp;
                                }
                            }
                            break;
                        case CMD_IRDA_STUDY:
                            SendIrdaStudy(CmdPara);
                            break;
                        case CMD_IRDA_SEND:
                            SendIrdaSend(CmdPara);
                            break;
                        case CMD_POWER_CTRL:
                            SendPwrCtrl(CmdPara);
                            break;
                        case CMD_UPLOAD_CFG:
                            UploadCfg();
                            break;
                        case CMD_DOWNLOAD_CFG:
                            // Sends the first block here; a file shorter than 16 bytes fails at
                            // once and reports completion.
                            if (!DownloadCfg())
                            {
                                Retry = 0;
                                DownLoadFile.Close();
                                Current_State = DevConnState.State_Connected;
                                OnMessageSend(this, new MessageEventArgs(DevConnState.State_DownloadcfgComplete));
                            }
                            break;
                    }
                    // Command is cleared even when an upgrade was requested without an open file,
                    // so that request is dropped rather than retried. With none dispatched it is
                    // left alone, so a command queued meanwhile is sent with the next answer.
                    if (Cmd != 0)
                        Command = 0;
                }
            }

            if (DownLoadFile != null)
            {
                DownLoadFile.Close();
                DownLoadFile = null;
            }

            if (UpLoadFile != null)
            {
                UpLoadFile.Close();
                UpLoadFile = null;
            }

            SendXconnReq(RfDevId,2);			// 设置数据流
            if (RevUdpClient != null)
            {
                RevUdpClient.Close();
                RevUdpClient = null;
            }

            Current_State = DevConnState.State_Idle;
            OnMessageSend(this, new MessageEventArgs(Current_State, 0));
        }

        /// <summary>
        /// Adds the module id and a big-endian 16-bit length and sends the result as command 0xA0.
        /// The query payload {0x01, 0x21} becomes {RfDevId, 0x00, 0x02, 0x01, 0x21}. Every payload
        /// built in this class starts with a count of the bytes after it.
        /// </summary>
        private void SendDevPayLoad(byte RfDevId, byte[] PayLoad)   // 发送数据
        {
            // 数据结构：1Byte 设备号； 2Bytes 载荷长度； 载荷；
            int i= PayLoad.Length;
            byte[] buf = new byte[i + 3];

            buf[0] = RfDevId;								// 物模块的十进制 设备号
            buf[1] = (byte)((i & 0xFF00) >> 8);
            buf[2] = (byte)(i & 0xFF);
            for (int j = 0; j < i; j++)
            {
                buf[3 + j] = PayLoad[j];
            }
            SendCmdToDev(0xA0, buf);
        }
        private void QueryAppVersion()//检查模组版本
        {
            byte[] dat = new byte[2];
            dat[0] = 0x01;
            dat[1] = 0x21;						// 查询模组类型（功能）
            SendDevPayLoad(RfDevId, dat);
        }

        private void SendIrdaStudy(byte IrdaCmd)
        {
            byte[] dat = new byte[3];
            dat[0] = 0x02;
            dat[1] = 0x26;
            dat[2] = IrdaCmd;
            SendDevPayLoad(RfDevId, dat);
        }

        private void SendIrdaSend(byte IrdaCmd)
        {
            byte[] dat = new byte[3];
            dat[0] = 0x02;
            dat[1] = 0x27;
            dat[2] = IrdaCmd;
            SendDevPayLoad(RfDevId, dat);
        }

        private void SendPwrCtrl(byte State)
        {
            byte[] dat = new byte[3];
            dat[0] = 0x02;
            dat[1] = 0x2A;
            dat[2] = State;
            SendDevPayLoad(RfDevId, dat);
        }

        private void SendRfDevType(byte Type)
        {
            byte[] dat = new byte[3];
            dat[0] = 0x02;
            dat[1] = 0x2B;
            dat[2] = Type;
            SendDevPayLoad(RfDevId, dat);
        }

        /// <summary>
        /// Sent at once, not queued through Command, with Param as four big-endian bytes; the
        /// parameter SubType shadows the field.
        /// </summary>
        public void SetRfDevSubType(byte SubType, uint Param)
        {
            SendSetRfDevSubType(SubType, Param);
        }

        private void SendSetRfDevSubType(byte SubType, uint Param)
        {
            byte[] dat = new byte[7];
            dat[0] = 0x06;
            dat[1] = 0x2C;
            dat[2] = SubType;
            dat[3] = (byte)(Param >> 24);
            dat[4] = (byte)(Param >> 16);
            dat[5] = (byte)(Param >> 8);
            dat[6] = (byte)(Param);
            SendDevPayLoad(RfDevId, dat);
        }

        /// <summary>
        /// The data goes out unchanged, so the caller must supply the count and opcode bytes.
        /// </summary>
        public void Send86BoxCfg(byte[] data)
        {
            SendDevPayLoad(RfDevId, data);
        }

        public Boolean has86BoxCfg = false;

        /// <summary>
        /// Reads PayLoad[1] / 3 records of three bytes from index 2; PayLoad[1] = 7 gives two
        /// records. Byte one holds rfId low and ctrlType high, byte two the param, byte three
        /// lineId high and the slot index low. Slots 9 to 15 are dropped, and the flag is set even
        /// with no records.
        /// </summary>
        public void onGet86BoxCfgRecv(byte[] PayLoad)
        {
            if (PayLoad.Length < 2)
            {
                return;
            }
            has86BoxCfg = true;
            int recvDatCount = PayLoad[1]/3;
            int index=2;
            for(int cnt=0; cnt<recvDatCount; cnt++)
            {
                if (index + 3 > PayLoad.Length)
                {
                    break;
                }
                KeyMap keyMap = new KeyMap();
                keyMap.rfId = PayLoad[index] & 0x0F;
                keyMap.ctrlType = (PayLoad[index++] & 0xF0) >> 4;
                keyMap.param = PayLoad[index++];
                keyMap.lineId = (PayLoad[index] & 0xF0) >> 4;
                Int32 keyIndex = (PayLoad[index++] & 0x0F);
                if(keyIndex < Box86KeyMaps.Length)
                    Box86KeyMaps[keyIndex] = keyMap;
            }
        }

        /// <summary>
        /// The 0xAE answer is handled by onGet86BoxCfgRecv.
        /// </summary>
        public void SendGet86BoxCfgCmd()
        {
            byte[] dat = new byte[2];
            dat[0] = 0x01;
            dat[1] = 0x2E;
            SendDevPayLoad(RfDevId, dat);
        }

        /// <summary>
        /// Also resent on each timeout while the state is WaitIapRsp.
        /// </summary>
        private void EnterIap()
        {
            byte[] dat = new byte[2];
            dat[0] = 0x01;
            dat[1] = 0x23;
            SendDevPayLoad(RfDevId, dat);
        }

        /// <summary>
        /// Low nibble is 1 only when the firmware type is 0x50; high nibble is 1 only when the
        /// platform is not 0x50.
        /// </summary>
        private byte GetHostFwType()
        {
            if (CurrentFile.FwType == 0x50)
            {
                if (CurrentFile.PlatForm == 0x50)
                    return 0x01;
                return 0x11;
            }
            if (CurrentFile.PlatForm == 0x50)
                return 0x00;
            return 0x10;
        }

        /// <summary>
        /// Host form: {9, 0x22, 0x80, type, length as four big-endian bytes, 0, 0}. Module form:
        /// {8, 0x22, 0x00, length, 0, 0}. The 0xFFFF index holds until OnDownloadRsp sees the start
        /// accepted, resets it to 0 and sends the first block.
        /// </summary>
        private void StartDownLoad()
        {
            byte DatLen = (byte)(RfDevId == 0xFE ? 10 : 9);
            byte[] dat = new byte[DatLen];
            UInt32 Filelen = CurrentFile.FileLen;
            dat[0] = (byte)(DatLen - 1);
            dat[1] = 0x22;
            if (RfDevId == 0xFE)										// 主机升级
            {
                dat[2] = 0x80;
                dat[3] = GetHostFwType();
                dat[4] = (byte)(Filelen >> 24);
                dat[5] = (byte)(Filelen >> 16);
                dat[6] = (byte)(Filelen >> 8);
                dat[7] = (byte)(Filelen);
                dat[8] = 0x00;												// 固件标识（新版）
                dat[9] = 0x00;												// 固件标识（新版）
            }
            else															// 发送机升级
            {
                dat[2] = 0x00;												// 固件标识
                dat[3] = (byte)(Filelen >> 24);
                dat[4] = (byte)(Filelen >> 16);
                dat[5] = (byte)(Filelen >> 8);
                dat[6] = (byte)(Filelen);
                dat[7] = 0x00;												// 固件标识（新版）
                dat[8] = 0x00;												// 固件标识（新版）
            }
            SendDevPayLoad(RfDevId, dat);
            DownloadIndex = 0xFFFF;
        }

        /// <summary>
        /// End code 0x83 for the host and 0x02 for a module. The file is closed before sending, and
        /// WaitRestart lets the session wait out the device's restart.
        /// </summary>
        private void StopDownLoad()
        {
            byte[] dat = new byte[3];
            dat[0] = 0x02;
            dat[1] = 0x22;
            dat[2] = (byte)(RfDevId == 0xFE ? 0x83 : 0x02);
            if (DownLoadFile != null)
            {
                DownLoadFile.Close();
                DownLoadFile = null;
            }
            SendDevPayLoad(RfDevId, dat);
            Retry = 0;
            WaitRestart = true;
        }
        /// <summary>
        /// Needs at least 8 bytes, the head bytes at 0 and 3, and the tail last. The byte before
        /// the tail must equal the byte sum from the command up to it. The length field at bytes 1
        /// and 2 is not compared.
        /// </summary>
        private bool CheckPkg(byte[] buf)			// 接收数据校验
        {
            if (buf == null)
            {
                return false;
            }
            int Len = buf.Length;
            if (Len<8)
            {
                return false;
            }
            int i = 0;
            byte bsum = 0;

            if (buf[0] != DevCtrlPkg.PkgHeadBegin)
            {
                return false;
            }
            if (buf[3] != DevCtrlPkg.PkgHeadEnd)
            {
                return false;
            }
            if (buf[(Len - 1)] != DevCtrlPkg.PkgTail)
            {
                return false;
            }
            i = DevCtrlPkg.PkgHeadLen;
            while (i < (Len - 2))
            {
                bsum += buf[i];
                i++;
            }
            if (bsum != buf[(Len - 2)])
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Status byte 16 of 1 ends the session, since Idle stops the worker loop. Status 2 asks
        /// for the version, whose answer moves Connecting to Connected. Other values only reset
        /// Retry.
        /// </summary>
        private void OnConnectResponds(byte[] receiveBytes)
        {
            if (receiveBytes.Length <= 16)
            {
                return;
            }
            if (GetSplitString(receiveBytes, 5, DevIdLength) != Device.DeviceID)
            {
                return;
            }
            if (receiveBytes[15] != RfDevId)
            {
                return;
            }
            Retry = 0;
            if (receiveBytes[16] == 1)
            {
                Current_State = DevConnState.State_Idle;
                OnMessageSend(this, new MessageEventArgs(Current_State, 0));
                return;
            }
            if (receiveBytes[16] == 2)
            {
                QueryAppVersion();					// 检查模组版本
            }
        }

        /// <summary>
        /// Ignored unless an IAP answer is awaited. DownloadData is cleared so that timeouts before
        /// the device accepts the start resend nothing.
        /// </summary>
        private void OnEnterIap()
        {
            if (Current_State != DevConnState.State_WaitIapRsp)
            {
                return;
            }
            Retry = 0;
            DownloadIndex =  0;
            DownloadData = null;
            StartDownLoad();
            Current_State = DevConnState.State_DownLoading;
            OnMessageSend(this, new MessageEventArgs(Current_State, FileReaded / CurrentFile.FileLen));
        }

        /// <summary>
        /// Accepts payloads of 6, 7, 10 or 11 bytes, those whose length shifted right by one is 3
        /// or 5. Bytes 2 to 5 form a big-endian version. Only the 7-byte form passes PayLoad[6] as
        /// the firmware type; the others report 0.
        /// </summary>
        private void OnVersionQuery(byte[] PayLoad)                 // 处理模组版本应答
        {
            if (((PayLoad.Length >> 1) != 3) && ((PayLoad.Length >> 1) != 5))
            {
                return;
            }
            uint Version = (uint)((PayLoad[2] << 24) | (PayLoad[3] << 16) | (PayLoad[4] << 8) | (PayLoad[5]));
            Retry = 0;
            // A version answer means the device runs its application again, so the longer
            // post-upgrade timeout allowance ends here.
            WaitRestart = false;
            if (Current_State == DevConnState.State_Connecting)
            {
                Current_State = DevConnState.State_Connected;
                SendRfDevType(GetRfDevType(RfDevId));
            }
            if (PayLoad.Length == 7)
            {
                OnMessageSend(this, new MessageEventArgs(Current_State, Version, PayLoad[1], PayLoad[6]));
            }
            else
            {
                OnMessageSend(this, new MessageEventArgs(Current_State, Version, PayLoad[1], 0));
            }
        }

        private void ReDownLoadFw()
        {
            if (DownloadData == null)
            {
                return;
            }
            SendDevPayLoad(RfDevId, DownloadData);
        }

        /// <summary>
        /// Blocks are 1024 bytes for the host and 20 for a module. A module file of 45 bytes goes
        /// as 20, 20 and 5, and the next call returns false. The host header carries a two-byte
        /// data length and the module header one byte. Both arrays end with two zero bytes after
        /// the data, as byte 0 counts.
        /// </summary>
        private bool DownloadDevFw()
        {
            UInt32 PakLen = (UInt32)(RfDevId == 0xFE ? 1024 : 20);
            byte[] dat = new byte[PakLen];
            if (DownLoadFile == null)
            {
                return false;
            }
            if (FileReaded >= CurrentFile.FileLen)      // 升级包已经全部发送
            {
                return false;
            }
            uint ReadLen;
            if (CurrentFile.FileLen - FileReaded > PakLen)
            {
                ReadLen = PakLen;
            }
            else
            {
                ReadLen = CurrentFile.FileLen - FileReaded;
            }
            int tlen = DownLoadFile.Read(dat, 0, (int)ReadLen);
            if(tlen == 0)
            {
                return false;
            }
            if (RfDevId == 0xFE)
            {
                DownloadData = new byte[tlen + 9];
                DownloadData[0] = (byte)(tlen + 8);
                DownloadData[1] = 0x22;
                DownloadData[2] = 0x81;
                DownloadData[3] = (byte)(DownloadIndex >> 8);
                DownloadData[4] = (byte)(DownloadIndex);
                DownloadData[5] = (byte)(tlen >> 8);
                DownloadData[6] = (byte)(tlen);
                for (int i = 0; i < tlen; i++)
                {
                    DownloadData[7 + i] = dat[i];
                }
            }
            else
            {
                DownloadData = new byte[tlen + 8];
                DownloadData[0] = (byte)(tlen + 7);
                DownloadData[1] = 0x22;
                DownloadData[2] = 0x01;
                DownloadData[3] = (byte)(DownloadIndex >> 8);
                DownloadData[4] = (byte)(DownloadIndex);
                DownloadData[5] = (byte)(tlen);
                for (int i = 0; i < tlen; i++)
                {
                    DownloadData[6 + i] = dat[i];
                }
            }
            // Advanced by the bytes actually read, which may be fewer than asked.
            FileReaded += (UInt32)tlen;
            SendDevPayLoad(RfDevId, DownloadData);
            return true;
        }
        private void ReDownLoadCfg()
        {
            if (DownloadData == null)
            {
                return;
            }
            SendDevPayLoad(RfDevId, DownloadData);
        }

        /// <summary>
        /// Block frame {19, 0x29, offset high, offset low, 16 data bytes}. A short read or
        /// exception returns false without sending. The state change lets timeouts resend this
        /// block and lets OnDownloadCfg accept its ack.
        /// </summary>
        private bool DownloadCfg()
        {
            if (DownLoadFile == null)
            {
                return false;
            }
            DownloadData = new byte[20];
            DownloadData[0] = 19;
            DownloadData[1] = 0x29;
            DownloadData[2] = (byte)((CfgOffset & 0xFF00)>>8);
            DownloadData[3] = (byte)CfgOffset;
            try
            {
                if (16 != DownLoadFile.Read(DownloadData, 4, 16))
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }

            SendDevPayLoad(RfDevId, DownloadData);

            Current_State = DevConnState.State_Downloadcfg;
            return true;
        }
        /// <summary>
        /// Asks for 16 bytes at CfgOffset with {4, 0x28, offset high, offset low, 16}. Timeouts
        /// call it again, which repeats the same offset.
        /// </summary>
        private void UploadCfg()
        {
            byte[] dat = new byte[5];
            dat[0] = 4;
            dat[1] = 0x28;
            dat[2] = (byte)((CfgOffset&0xFF00)>>8);
            dat[3] = (byte)(CfgOffset);
            dat[4] = 16;
            SendDevPayLoad(RfDevId, dat);
            Current_State = DevConnState.State_UpLoadCfg;
        }
        /// <summary>
        /// Expects the reply code, the echoed offset and 16 data bytes. An answer for another
        /// offset is dropped, so a late duplicate is ignored and the timeout path asks again. With
        /// CfgLen 64 the first block reports 16 * 100 / 64 = 25.
        /// </summary>
        private void OnUploadCfg(byte[] PayLoad)
        {
            if (PayLoad.Length != 19)
            {
                return;
            }
            if (Current_State != DevConnState.State_UpLoadCfg)
            {
                return;
            }
            if (((PayLoad[1]<<8)|PayLoad[2])!=CfgOffset)
            {
                return;
            }
            UpLoadFile.Write(PayLoad, 3, 16);
            CfgOffset += 16;
            if (CfgOffset >= CfgLen)
            {
                Retry = 0;
                UpLoadFile.Close();
                Current_State = DevConnState.State_Connected;
                OnMessageSend(this, new MessageEventArgs(DevConnState.State_UploadComplete));
            }
            else
            {
                UploadCfg();
                OnMessageSend(this, new MessageEventArgs(Current_State, (uint)(CfgOffset * 100 / CfgLen)));
            }
        }
        /// <summary>
        /// Byte 3 = 16 with byte 4 = 0 accepts the block. Any other values end the transfer with
        /// the same completion message as success. With CfgLen 48 the first ack reports 16 * 100 /
        /// 48 = 33.
        /// </summary>
        private void OnDownloadCfg(byte[] PayLoad)
        {
            if (PayLoad.Length != 5)
            {
                return;
            }
            if (Current_State != DevConnState.State_Downloadcfg)
            {
                return;
            }
            if (((PayLoad[1] << 8) | PayLoad[2]) != CfgOffset)
            {
                return;
            }

            if ((PayLoad[3] == 16) && (PayLoad[4] == 0))
            {
                CfgOffset += 16;
                if(DownloadCfg())
                {
                    OnMessageSend(this, new MessageEventArgs(Current_State, (uint)(CfgOffset * 100 / CfgLen)));
                    return;
                }
            }

            Retry = 0;
            DownLoadFile.Close();
            Current_State = DevConnState.State_Connected;
            OnMessageSend(this, new MessageEventArgs(DevConnState.State_DownloadcfgComplete));
        }

        /// <summary>
        /// PayLoad[1] gives the step. 0x00 and 0x80 answer a start, and status 0 sends block 0
        /// while any other status ends the download. 0x01 and 0x81 ack a block by index, and a
        /// nonzero status or wrong index resends the last block. 0x02, 0x82 and 0x83 finish it.
        /// </summary>
        private void OnDownloadRsp(byte[] PayLoad)
        {
            UInt16 RecvIndex ;
            if (PayLoad.Length < 3)
            {
                return;
            }
            switch (PayLoad[1])
            {
                case 0x00:
                case 0x80:
                    RecvIndex = 0xFFFF;
                    Retry = 0;
                    if (PayLoad[2] == 0)
                    {
                        DownloadIndex = 0;
                        if (!DownloadDevFw())    // 已经发送完所有的升级包
                        {
                            StopDownLoad();
                        }
                    }
                    else
                    {
                        StopDownLoad();
                    }
                    break;
                case 0x01:
                case 0x81:
                    if (PayLoad.Length < 5)
                    {
                        break;
                    }
                    RecvIndex = (UInt16)((PayLoad[2]<<8)|(PayLoad[3]));
                    if ((PayLoad[4] != 0) || (RecvIndex != DownloadIndex))
                    {
                        ReDownLoadFw();
                    }
                    else
                    {
                        Retry = 0;
                        DownloadIndex ++;
                        if (!DownloadDevFw())
                        {
                            StopDownLoad();
                        }
                        else
                        {
                            //打开进度条
                            OnMessageSend(this, new MessageEventArgs(Current_State, (FileReaded * 100) / CurrentFile.FileLen));
                        }
                    }
                    break;
                case 0x02:
                case 0x82:
                case 0x83:
                    Retry = 0;
                    Current_State = DevConnState.State_Connected;
                    OnMessageSend(this, new MessageEventArgs(DevConnState.State_DownComplete, PayLoad[2]));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each code handled here equals a request opcode sent by this class plus 0x80, e.g. 0x21
        /// to 0xA1 and 0x28 to 0xA8; codes 0xA4 to 0xA7 are dropped.
        /// </summary>
        private void OnIncomingData(byte[] PayLoad)
        {
            if (PayLoad.Length == 0)
            {
                return;
            }
            switch (PayLoad[0])
            {
                case 0xA1:										// 应用类型固件，读取应用版本/设备名称
                    OnVersionQuery(PayLoad);
                    break;
                case 0xA2:										// IAP 固件
                    OnDownloadRsp(PayLoad);
                    break;
                case 0xA3:										// IAP 固件，进入IAP通知
                    OnEnterIap();
                    break;
                case 0xA8:
                    OnUploadCfg(PayLoad);
                    break;
                case 0xA9:
                    OnDownloadCfg(PayLoad);
                    break;
                case 0xAE:
                    onGet86BoxCfgRecv(PayLoad);
                    break;
                case 0xA4:
                case 0xA5:
                case 0xA6:
                case 0xA7:
                default:
                    break;
            }
        }
        /// <summary>
        /// Decodes with Encoding.Default, the encoding SendCmdToDev uses for the id, so the two
        /// compare alike. Array.Copy throws when the range passes the end of buf.
        /// </summary>
        private string GetSplitString(byte[] buf, int start, int len)
        {
            byte[] data = new byte[len];
            Array.Copy(buf,start, data, 0, len);
            return Encoding.Default.GetString(data);
        }

        /// <summary>
        /// Packets failing CheckPkg are dropped. Code 0xA0 carries module data and 0xA1 answers a
        /// stream request.
        /// </summary>
        private void OnUdpReceived(byte[] receiveBytes)
        {
            if (!CheckPkg(receiveBytes))
            {
                return;
            }
            switch (receiveBytes[4])
            {
                case 0xA0:													// 物线发送的数据
                    if (receiveBytes.Length <= 18)
                    {
                        break;
                    }
                    if (receiveBytes[15] != RfDevId)							// 物模块设备号
                    {
                        break;
                    }
                    int Length;
                    Length = receiveBytes[16];
                    Length = (Length << 8) + receiveBytes[17];
                    // The big-endian length in bytes 16 and 17 must exceed count byte 18 by one.
                    // The payload is that many bytes from 19: length 8 and count 7 need a packet
                    // of at least 26 bytes.
                    if (Length != (receiveBytes[18]+1))
                    {
                        break;
                    }
                    Length --;
                    if (19 + Length > receiveBytes.Length)
                    {
                        break;
                    }
                    byte[] PayLoad;
                    PayLoad = new byte[Length];
                    for (int i=0;i<Length;i++)
                    {
                        PayLoad[i] = receiveBytes[19 + i];
                    }
                    OnIncomingData(PayLoad);
                    break;
                case 0xA1:
                    OnConnectResponds(receiveBytes);
                    break;
                default:
                    break;
            }
        }
    }
}
