// Stand-in for the SnmpSharpNet library, which no package registry serves. It holds only the members
// that the collector service calls, written from those calls, and does a real SNMPv1 GET over UDP:
// the request is BER-encoded, the response decoded (INTEGER, OCTET STRING, NULL, OBJECT IDENTIFIER,
// IpAddress, Counter32, Gauge32, TimeTicks, Counter64), with the timeout and retries of the target.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SnmpSharpNet
{
    /// <summary>
    /// Only Ver1 exists in this stub, while SnmpSharpNet also defines Ver2 and Ver3; the number
    /// sent as the message version always comes from this enum.
    /// </summary>
    public enum SnmpVersion { Ver1 = 0 }

    /// <summary>
    /// Only Get and Response are defined here, while SnmpSharpNet also defines GetNext, Set,
    /// GetBulk and the other SNMP PDU types.
    /// </summary>
    public enum PduType { Get = 0xA0, Response = 0xA2 }

    /// <summary>An SNMP value; ToString gives its text or number.</summary>
    public class AsnValue
    {
        internal readonly object Content;
        internal AsnValue(object content) { Content = content; }
        public override string ToString() { return Content == null ? "Null" : Convert.ToString(Content, System.Globalization.CultureInfo.InvariantCulture); }
    }

    public class OctetString : AsnValue
    {
        public OctetString(string value) : base(value) { }
    }

    public class IpAddress
    {
        private readonly IPAddress address;
        public IpAddress(string address) { this.address = IPAddress.Parse(address); }
        public static explicit operator IPAddress(IpAddress ip) { return ip.address; }
    }

    public class Oid
    {
        internal readonly uint[] Parts;
        internal Oid(uint[] parts) { Parts = parts; }
        public Oid(string dotted) : this(Array.ConvertAll(dotted.Trim('.').Split('.'), uint.Parse)) { }
        public override string ToString() { return string.Join(".", Array.ConvertAll(Parts, p => p.ToString())); }
    }

    public class Vb
    {
        public Oid Oid { get; internal set; }
        public AsnValue Value { get; internal set; }
    }

    public class VbCollection
    {
        private readonly List<Vb> list = new List<Vb>();
        public void Add(string oid) { list.Add(new Vb { Oid = new Oid(oid), Value = new AsnValue(null) }); }
        internal void Add(Vb vb) { list.Add(vb); }
        public int Count { get { return list.Count; } }
        public Vb this[int index] { get { return list[index]; } }
    }

    public class Pdu
    {
        public Pdu(PduType type) { Type = type; VbList = new VbCollection(); }
        public PduType Type { get; private set; }
        public VbCollection VbList { get; private set; }
        public int ErrorStatus { get; internal set; }
        public int ErrorIndex { get; internal set; }
        internal int RequestId;
    }

    public class AgentParameters
    {
        public AgentParameters(OctetString community) { Community = community; }
        public OctetString Community { get; private set; }
        public SnmpVersion Version { get; set; }
    }

    public abstract class SnmpPacket
    {
        public Pdu Pdu { get; internal set; }
    }

    public class SnmpV1Packet : SnmpPacket { }

    /// <summary>The agent at an address and port, asked over UDP.</summary>
    public class UdpTarget
    {
        private readonly IPEndPoint agent;
        private readonly int timeout;
        private readonly int retry;
        private readonly UdpClient udp = new UdpClient();
        private static int nextRequestId = new Random().Next(1, 100000);

        public UdpTarget(IPAddress address, int port, int timeout, int retry)
        {
            agent = new IPEndPoint(address, port);
            this.timeout = timeout;
            this.retry = retry;
        }

        /// <summary>Sends the GET and waits for the matching response; null when none came after every retry.</summary>
        public SnmpPacket Request(Pdu pdu, AgentParameters param)
        {
            int requestId = System.Threading.Interlocked.Increment(ref nextRequestId);
            byte[] request = Ber.Message((int)param.Version, param.Community.ToString(), pdu, requestId);
            udp.Client.ReceiveTimeout = timeout;
            for (int attempt = 0; attempt <= retry; attempt++)
            {
                udp.Send(request, request.Length, agent);
                DateTime deadline = DateTime.Now.AddMilliseconds(timeout);
                while (DateTime.Now < deadline)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] answer;
                    try { answer = udp.Receive(ref from); }
                    catch (SocketException) { break; }
                    Pdu response = Ber.ParseResponse(answer);
                    if (response != null && response.RequestId == requestId)
                        return new SnmpV1Packet { Pdu = response };
                }
            }
            // When no reply with the matching request id arrives after the first send and every
            // retry, this stub returns null, whereas SnmpSharpNet throws an SnmpException for a
            // request that timed out.
            return null;
        }

        public void Close() { udp.Close(); }
    }

    /// <summary>The BER encoding of SNMPv1 messages.</summary>
    internal static class Ber
    {
        public static byte[] Message(int version, string community, Pdu pdu, int requestId)
        {
            MemoryStream bindings = new MemoryStream();
            for (int i = 0; i < pdu.VbList.Count; i++)
                Write(bindings, 0x30, Concat(Tlv(0x06, EncodeOid(pdu.VbList[i].Oid.Parts)), Tlv(0x05, new byte[0])));
            byte[] body = Concat(Tlv(0x02, Integer(requestId)), Tlv(0x02, Integer(0)), Tlv(0x02, Integer(0)), Tlv(0x30, bindings.ToArray()));
            return Tlv(0x30, Concat(Tlv(0x02, Integer(version)), Tlv(0x04, Encoding.ASCII.GetBytes(community)), Tlv((byte)pdu.Type, body)));
        }

        public static Pdu ParseResponse(byte[] data)
        {
            try
            {
                int pos = 0;
                Read(data, ref pos, out byte tag, out int length);
                if (tag != 0x30) return null;
                ReadValue(data, ref pos);                     // version
                ReadValue(data, ref pos);                     // community
                Read(data, ref pos, out tag, out length);
                if (tag != (byte)PduType.Response) return null;
                Pdu pdu = new Pdu(PduType.Response);
                pdu.RequestId = (int)(long)ReadValue(data, ref pos).Content;
                pdu.ErrorStatus = (int)(long)ReadValue(data, ref pos).Content;
                pdu.ErrorIndex = (int)(long)ReadValue(data, ref pos).Content;
                Read(data, ref pos, out tag, out length);
                int end = pos + length;
                while (pos < end)
                {
                    Read(data, ref pos, out tag, out length);
                    Oid oid = (Oid)ReadValue(data, ref pos).Content;
                    pdu.VbList.Add(new Vb { Oid = oid, Value = ReadValue(data, ref pos) });
                }
                return pdu;
            }
            catch (IndexOutOfRangeException) { return null; }
            catch (InvalidCastException) { return null; }
        }

        static void Read(byte[] data, ref int pos, out byte tag, out int length)
        {
            tag = data[pos++];
            length = data[pos++];
            if ((length & 0x80) != 0)
            {
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++) length = (length << 8) | data[pos++];
            }
        }

        static AsnValue ReadValue(byte[] data, ref int pos)
        {
            Read(data, ref pos, out byte tag, out int length);
            int start = pos;
            pos += length;
            switch (tag)
            {
                case 0x02:
                    {
                        long v = length > 0 && (data[start] & 0x80) != 0 ? -1 : 0;
                        for (int i = 0; i < length; i++) v = (v << 8) | data[start + i];
                        return new AsnValue(v);
                    }
                case 0x41: case 0x42: case 0x43: case 0x46:
                    {
                        ulong v = 0;
                        for (int i = 0; i < length; i++) v = (v << 8) | data[start + i];
                        return new AsnValue(v);
                    }
                case 0x04: return new AsnValue(Encoding.UTF8.GetString(data, start, length));
                case 0x40: return new AsnValue(length == 4 ? new IPAddress(new[] { data[start], data[start + 1], data[start + 2], data[start + 3] }).ToString() : "");
                case 0x06:
                    {
                        List<uint> parts = new List<uint> { (uint)(data[start] / 40), (uint)(data[start] % 40) };
                        uint sub = 0;
                        for (int i = start + 1; i < start + length; i++)
                        {
                            sub = (sub << 7) | (uint)(data[i] & 0x7F);
                            if ((data[i] & 0x80) == 0) { parts.Add(sub); sub = 0; }
                        }
                        return new AsnValue(new Oid(parts.ToArray()));
                    }
                default: return new AsnValue(null);
            }
        }

        static byte[] EncodeOid(uint[] parts)
        {
            MemoryStream m = new MemoryStream();
            m.WriteByte((byte)(parts[0] * 40 + (parts.Length > 1 ? parts[1] : 0)));
            for (int i = 2; i < parts.Length; i++)
            {
                uint v = parts[i];
                List<byte> bytes = new List<byte> { (byte)(v & 0x7F) };
                for (v >>= 7; v > 0; v >>= 7) bytes.Insert(0, (byte)(0x80 | (v & 0x7F)));
                m.Write(bytes.ToArray(), 0, bytes.Count);
            }
            return m.ToArray();
        }

        static byte[] Integer(int value)
        {
            byte[] big = BitConverter.GetBytes(value);
            Array.Reverse(big);
            int skip = 0;
            while (skip < 3 && ((big[skip] == 0 && (big[skip + 1] & 0x80) == 0) || (big[skip] == 0xFF && (big[skip + 1] & 0x80) != 0))) skip++;
            byte[] result = new byte[4 - skip];
            Array.Copy(big, skip, result, 0, result.Length);
            return result;
        }

        static byte[] Tlv(byte tag, byte[] content)
        {
            MemoryStream m = new MemoryStream();
            Write(m, tag, content);
            return m.ToArray();
        }

        static void Write(MemoryStream m, byte tag, byte[] content)
        {
            m.WriteByte(tag);
            int n = content.Length;
            if (n < 0x80) m.WriteByte((byte)n);
            else if (n < 0x100) { m.WriteByte(0x81); m.WriteByte((byte)n); }
            else { m.WriteByte(0x82); m.WriteByte((byte)(n >> 8)); m.WriteByte((byte)n); }
            m.Write(content, 0, n);
        }

        static byte[] Concat(params byte[][] parts)
        {
            MemoryStream m = new MemoryStream();
            foreach (byte[] p in parts) m.Write(p, 0, p.Length);
            return m.ToArray();
        }
    }
}
