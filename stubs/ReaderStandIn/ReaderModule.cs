// Stand-in for the UHF reader module's binary protocol. It listens on 127.0.0.1, takes one client
// at a time (a new one replaces the old) and answers from a state of its own, as the module would.
// Frames both ways are 0xBB, type (0 command, 1 reply, 2 notice), code, payload length (2 bytes
// big-endian), payload, 0x7E, then the CRC-16 of all bytes before it, high byte first. Commands
// with a bad CRC are ignored. Unknown commands and failed tag reads get a type-1 0xFF reply with
// [error, command code, sub-code]: error 0x01 unknown command, 0x09 tag access; sub-code 0x01 no
// such tag, 0x02 wrong access password, 0x03 bad range or payload. Failed writes reply 0x46 with
// that sub-code, and rejected settings reply [0x01].
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ReaderStandIn
{
    public class ReaderModule
    {
        private const byte NoTag = 0x01;
        private const byte WrongPassword = 0x02;
        private const byte BadRange = 0x03;
        private static readonly byte[] Ok = { 0x00 };
        private static readonly byte[] Rejected = { 0x01 };
        // Port 1 to 7 are bits 0x02 to 0x80, port 8 is bit 0x01.
        private static readonly byte[] AntennaBits = { 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80, 0x01 };

        /// <summary>
        /// Banks 0 to 3: Reserved (kill and access password, 2 words each), EPC (CRC word, PC word,
        /// EPC), TID and User.
        /// </summary>
        private sealed class Tag
        {
            public byte[][] Banks = new byte[4][];

            public int EpcBytes
            {
                get { return (Banks[1][2] >> 3) * 2; }
            }

            /// <summary>
            /// Stores the CRC word over the PC and EPC, as a tag computes it: CRC-16 with the
            /// result inverted.
            /// </summary>
            public void UpdateCrc()
            {
                byte[] epc = Banks[1];
                ushort crc = (ushort)~Crc16(epc, 2, 4 + EpcBytes);
                epc[0] = (byte)(crc >> 8);
                epc[1] = (byte)crc;
            }
        }

        private sealed class Link
        {
            public Socket Socket;
            public readonly object SendLock = new object();
            public volatile bool Closed;
            // Bumped by every inventory start and stop; a loop runs while it holds its own value.
            public int Inventory;
        }

        private readonly int port;
        private readonly object sync = new object();
        private readonly List<Tag> tags = new List<Tag>();
        private readonly Random random = new Random();
        private volatile TcpListener listener;
        private Link link;

        private byte region = 0x21;
        private byte[] channel = { 0x01, 0x00 };
        private byte[] power = { 0x01, 0x04 };
        private byte[] antenna = { 0x02, 0x02 };
        private byte session = 0x00;
        private byte[] select = { 0x01, 0x00, 0x00, 0x00, 0x20, 0x00, 0x00 };
        private byte[] query = { 0xE0, 0x20 };
        private byte[] antiCollision = { 0x00, 0x04, 0x07, 0x02 };
        private byte[] hopping = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        // Read 200 ms, idle 100 ms, CW sense 10 ms, LBT level -65.0, FH on, LBT off.
        private byte[] fhLbt = { 0x00, 0xC8, 0x00, 0x64, 0x00, 0x0A, 0xFD, 0x76, 0x01, 0x00, 0x00 };
        private bool heartbeat;
        private bool readerHbSend;
        private readonly string version = "UHF StandIn FW V1.0.0";

        /// <summary>
        /// Reads the tag population: one tag a line, EPC TID USER ACCESS_PWD in hex, separated by
        /// blanks; lines starting with # are comments. The kill password is 0.
        /// </summary>
        public ReaderModule(int port, string tagFile)
        {
            this.port = port;
            foreach (string line in File.ReadAllLines(tagFile))
            {
                string text = line.Trim();
                if (text.Length == 0 || text.StartsWith("#"))
                {
                    continue;
                }
                string[] f = text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                byte[] epc = Hex(f[0]);
                Tag tag = new Tag();
                tag.Banks[0] = Concat(new byte[4], Hex(f[3]));
                tag.Banks[1] = Concat(new byte[] { 0, 0, (byte)(epc.Length / 2 << 3), 0 }, epc);
                tag.Banks[2] = Hex(f[1]);
                tag.Banks[3] = Hex(f[2]);
                tag.UpdateCrc();
                tags.Add(tag);
            }
        }

        public void Start()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, port);
            lock (sync)
            {
                if (listener != null)
                {
                    return;
                }
                l.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                l.Start();
                listener = l;
            }
            new Thread(() => AcceptLoop(l)) { IsBackground = true }.Start();
            new Thread(() => HeartbeatLoop(l)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            TcpListener l;
            Link k;
            lock (sync)
            {
                l = listener;
                k = link;
                listener = null;
                link = null;
            }
            if (l != null)
            {
                l.Stop();
            }
            Close(k);
        }

        private void AcceptLoop(TcpListener l)
        {
            while (listener == l)
            {
                Socket s;
                try
                {
                    if (!l.Pending())
                    {
                        Thread.Sleep(20);
                        continue;
                    }
                    s = l.AcceptSocket();
                }
                catch (Exception)
                {
                    continue;
                }
                s.NoDelay = true;
                Link k = new Link { Socket = s };
                Link old;
                lock (sync)
                {
                    if (listener != l)
                    {
                        s.Close();
                        return;
                    }
                    old = link;
                    link = k;
                }
                Close(old);
                new Thread(() => ReceiveLoop(k)) { IsBackground = true }.Start();
            }
        }

        private void HeartbeatLoop(TcpListener l)
        {
            DateTime next = DateTime.Now.AddSeconds(5);
            while (listener == l)
            {
                Thread.Sleep(100);
                if (DateTime.Now < next)
                {
                    continue;
                }
                next = DateTime.Now.AddSeconds(5);
                Link k;
                lock (sync)
                {
                    k = readerHbSend ? link : null;
                }
                if (k != null)
                {
                    Send(k, 2, 0xF1, Ok);
                }
            }
        }

        private void Close(Link k)
        {
            if (k == null)
            {
                return;
            }
            k.Closed = true;
            Interlocked.Increment(ref k.Inventory);
            try
            {
                k.Socket.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Buffers the stream, which may split or join frames, and handles each whole frame. A
        /// frame that fails the end-mark or CRC check loses its first byte and scanning resumes.
        /// </summary>
        private void ReceiveLoop(Link k)
        {
            List<byte> pending = new List<byte>();
            byte[] buffer = new byte[4096];
            try
            {
                while (!k.Closed)
                {
                    if (!k.Socket.Poll(100000, SelectMode.SelectRead))
                    {
                        continue;
                    }
                    int n = k.Socket.Receive(buffer);
                    if (n <= 0)
                    {
                        break;
                    }
                    for (int i = 0; i < n; i++)
                    {
                        pending.Add(buffer[i]);
                    }
                    while (true)
                    {
                        int start = pending.IndexOf(0xBB);
                        pending.RemoveRange(0, start < 0 ? pending.Count : start);
                        if (pending.Count < 5 || pending.Count < (pending[3] << 8 | pending[4]) + 8)
                        {
                            break;
                        }
                        int length = pending[3] << 8 | pending[4];
                        byte[] frame = pending.GetRange(0, length + 8).ToArray();
                        if (frame[length + 5] != 0x7E || Crc16(frame, 0, frame.Length) != 0)
                        {
                            pending.RemoveAt(0);
                            continue;
                        }
                        pending.RemoveRange(0, frame.Length);
                        byte[] payload = new byte[length];
                        Array.Copy(frame, 5, payload, 0, length);
                        Handle(k, frame[2], payload);
                    }
                }
            }
            catch (Exception)
            {
            }
            Close(k);
            lock (sync)
            {
                if (link == k)
                {
                    link = null;
                }
            }
        }

        private void Send(Link k, byte type, byte code, byte[] payload)
        {
            byte[] f = new byte[payload.Length + 8];
            f[0] = 0xBB;
            f[1] = type;
            f[2] = code;
            f[3] = (byte)(payload.Length >> 8);
            f[4] = (byte)payload.Length;
            Array.Copy(payload, 0, f, 5, payload.Length);
            f[payload.Length + 5] = 0x7E;
            ushort crc = Crc16(f, 0, payload.Length + 6);
            f[payload.Length + 6] = (byte)(crc >> 8);
            f[payload.Length + 7] = (byte)crc;
            lock (k.SendLock)
            {
                try
                {
                    if (!k.Closed)
                    {
                        k.Socket.Send(f);
                    }
                }
                catch (Exception)
                {
                    Close(k);
                }
            }
        }

        private void Handle(Link k, byte code, byte[] p)
        {
            byte[] reply;
            lock (sync)
            {
                switch (code)
                {
                    case 0xF1: case 0xF4: case 0xF5: case 0x08:
                        reply = Ok;
                        break;
                    case 0xF6:
                        reply = Set(p.Length >= 1, () => heartbeat = p[0] != 0);
                        break;
                    case 0xF7:
                        reply = Set(p.Length >= 1, () => readerHbSend = p[0] != 0);
                        break;
                    case 0x03:
                        reply = Encoding.ASCII.GetBytes(version);
                        break;
                    case 0x06:
                        reply = new[] { region };
                        break;
                    case 0x07:
                        reply = Set(p.Length >= 1 && (p[0] == 0x21 || p[0] == 0x52 || p[0] == 0x11), () => region = p[0]);
                        break;
                    case 0x11:
                        reply = channel;
                        break;
                    case 0x12:
                        reply = Set(p.Length >= 2 && p[0] >= 1, () => channel = new[] { p[0], p[1] });
                        break;
                    case 0x16:
                        reply = Set(p.Length >= 2, () => power = new[] { p[0], p[1] });
                        break;
                    case 0x1B:
                        reply = Set(p.Length >= 1 && p[0] != 0, () => antenna = p);
                        break;
                    case 0x2E:
                        reply = new[] { session };
                        break;
                    case 0x2F:
                        reply = Set(p.Length >= 1 && (p[0] <= 3 || p[0] == 0xF0), () => session = p[0]);
                        break;
                    case 0x0B:
                        reply = select;
                        break;
                    case 0x0C:
                        reply = Set(p.Length >= 7 && p.Length >= 7 + (p[5] + 7) / 8, () => select = p);
                        break;
                    case 0x0D:
                        reply = query;
                        break;
                    case 0x0E:
                        reply = Set(p.Length >= 2, () => query = new[] { p[0], p[1] });
                        break;
                    case 0x34:
                        reply = new[] { antiCollision[0] };
                        break;
                    case 0x35:
                        reply = Set(p.Length >= 4 && p[0] <= 1, () => antiCollision = p);
                        break;
                    case 0x30:
                        reply = Concat(new[] { (byte)hopping.Length }, hopping);
                        break;
                    case 0x31:
                        reply = Set(p.Length >= 2 && p[0] >= 1 && p.Length == p[0] + 1 && Array.IndexOf(p, (byte)0, 1) < 0,
                            () => hopping = Slice(p, 1, p[0]));
                        break;
                    case 0x13:
                        reply = fhLbt;
                        break;
                    case 0x14:
                        reply = Set(p.Length >= 11, () => fhLbt = Slice(p, 0, 11));
                        break;
                    case 0x37:
                        Interlocked.Increment(ref k.Inventory);
                        reply = Ok;
                        break;
                    case 0x36: case 0x38: case 0x25: case 0x3A:
                        StartInventory(k, code, p);
                        return;
                    case 0x29:
                    case 0x46:
                        Access(k, code, p);
                        return;
                    default:
                        Send(k, 1, 0xFF, new byte[] { 0x01, code, 0x00 });
                        return;
                }
            }
            Send(k, 1, code, reply);
        }

        private static byte[] Set(bool valid, Action apply)
        {
            if (!valid)
            {
                return Rejected;
            }
            apply();
            return Ok;
        }

        /// <summary>
        /// Replies (except for 0x25), then reports every tag as notices every 150 ms until the
        /// next start, a stop or the end of the link.
        /// </summary>
        private void StartInventory(Link k, byte code, byte[] p)
        {
            if (code == 0x3A && p.Length < 3)
            {
                Send(k, 1, code, Rejected);
                return;
            }
            int run = Interlocked.Increment(ref k.Inventory);
            if (code != 0x25)
            {
                Send(k, 1, code, Ok);
            }
            byte noticeCode = code == 0x36 || code == 0x38 ? (byte)0x22 : code == 0x25 ? (byte)0x25 : p[0] == 0xC0 ? (byte)0x26 : (byte)0x24;
            new Thread(() =>
            {
                while (k.Inventory == run && !k.Closed)
                {
                    List<byte[]> round = new List<byte[]>();
                    lock (sync)
                    {
                        foreach (Tag tag in tags)
                        {
                            byte[] pcEpc = Slice(tag.Banks[1], 2, 2 + tag.EpcBytes);
                            if (code == 0x36)
                            {
                                round.Add(Concat(pcEpc, Slice(tag.Banks[1], 0, 2)));
                            }
                            else if (code == 0x38)
                            {
                                round.Add(Concat(pcEpc, Slice(tag.Banks[1], 0, 2), Rssi()));
                            }
                            else if (code == 0x25)
                            {
                                round.Add(Concat(pcEpc, tag.Banks[2]));
                            }
                            else
                            {
                                foreach (byte bit in AntennaBits)
                                {
                                    if ((p[2] & bit) != 0)
                                    {
                                        round.Add(Concat(new[] { p[0], p[1], bit }, pcEpc, noticeCode == 0x24 ? tag.Banks[2] : new byte[0],
                                            p[1] == 1 ? Rssi() : new byte[0]));
                                    }
                                }
                            }
                        }
                    }
                    foreach (byte[] notice in round)
                    {
                        if (k.Inventory == run)
                        {
                            Send(k, 2, noticeCode, notice);
                        }
                    }
                    Thread.Sleep(150);
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// I and Q around 100 and two small attenuations, the 4 bytes the window takes before 0x7E.
        /// </summary>
        private byte[] Rssi()
        {
            return new[] { (byte)random.Next(80, 121), (byte)random.Next(80, 121), (byte)random.Next(0, 4), (byte)random.Next(0, 4) };
        }

        /// <summary>
        /// 0x29 read and 0x46 write. Payload: access password (4), selection EPC length (2),
        /// selection EPC, bank, word offset (2), word count (2), then the data for a write.
        /// </summary>
        private void Access(Link k, byte code, byte[] p)
        {
            bool write = code == 0x46;
            byte error = BadRange;
            byte[] data = null;
            int at = p.Length >= 6 ? 6 + (p[4] << 8 | p[5]) : int.MaxValue;
            if (at <= p.Length - 5 && p[at] <= 3)
            {
                byte[] selection = Slice(p, 6, at - 6);
                int bank = p[at];
                int offset = (p[at + 1] << 8 | p[at + 2]) * 2;
                int count = (p[at + 3] << 8 | p[at + 4]) * 2;
                Tag tag = null;
                foreach (Tag t in tags)
                {
                    byte[] epc = Slice(t.Banks[1], 4, t.EpcBytes);
                    if (selection.Length == 0 || Same(selection, epc) || Same(selection, Concat(epc, Slice(t.Banks[1], 0, 2))))
                    {
                        tag = t;
                        break;
                    }
                }
                byte[] memory = tag == null ? null : tag.Banks[bank];
                if (tag == null)
                {
                    error = NoTag;
                }
                else if (!Same(Slice(p, 0, 4), Slice(tag.Banks[0], 4, 4)))
                {
                    error = WrongPassword;
                }
                else if (!write)
                {
                    count = count == 0 ? memory.Length - offset : count;
                    if (count > 0 && offset + count <= memory.Length)
                    {
                        data = Slice(memory, offset, count);
                    }
                }
                else if (count > 0 && p.Length >= at + 5 + count)
                {
                    data = Slice(p, at + 5, count);
                    int size = memory.Length;
                    // A write over the PC word sets the EPC length, and the bank grows to hold it.
                    if (bank == 1 && offset <= 2 && offset + count > 2)
                    {
                        size = Math.Max(size, 4 + (data[2 - offset] >> 3) * 2);
                    }
                    if (offset + count <= size)
                    {
                        Array.Resize(ref memory, size);
                        Array.Copy(data, 0, memory, offset, count);
                        tag.Banks[bank] = memory;
                        if (bank == 1)
                        {
                            tag.UpdateCrc();
                        }
                    }
                    else
                    {
                        data = null;
                    }
                }
            }
            if (write)
            {
                Send(k, 1, code, data != null ? Ok : new[] { error });
            }
            else if (data != null)
            {
                Send(k, 1, code, data);
            }
            else
            {
                Send(k, 1, 0xFF, new byte[] { 0x09, code, error });
            }
        }

        /// <summary>
        /// CRC-16: polynomial 0x1021, initial 0xFFFF, no reflection, no final xor.
        /// </summary>
        private static ushort Crc16(byte[] data, int start, int end)
        {
            ushort crc = 0xFFFF;
            for (int i = start; i < end; i++)
            {
                crc ^= (ushort)(data[i] << 8);
                for (int b = 0; b < 8; b++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
                }
            }
            return crc;
        }

        private static byte[] Hex(string text)
        {
            byte[] bytes = new byte[text.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
            }
            return bytes;
        }

        private static byte[] Slice(byte[] data, int start, int count)
        {
            byte[] part = new byte[Math.Max(0, Math.Min(count, data.Length - start))];
            Array.Copy(data, start, part, 0, part.Length);
            return part;
        }

        private static byte[] Concat(params byte[][] parts)
        {
            List<byte> all = new List<byte>();
            foreach (byte[] part in parts)
            {
                all.AddRange(part);
            }
            return all.ToArray();
        }

        private static bool Same(byte[] a, byte[] b)
        {
            return BitConverter.ToString(a) == BitConverter.ToString(b);
        }
    }
}
