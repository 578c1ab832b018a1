// Stand-in for Microsoft SQL Server, which cannot run here. It listens on 127.0.0.1 (port 1433 unless
// told another) and speaks only the part of TDS that Mono's System.Data.SqlClient uses for this
// project: prelogin without encryption, a login with any user and password, SQL batches and RPC calls
// (sp_executesql and stored procedures by name), with output parameters. The data lives in one SQLite
// file through Microsoft.Data.Sqlite; Engine.cs rewrites the T-SQL forms that SQLite lacks.
// Usage: dotnet SqlServer.dll <database file> [port]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            string file = args.Length > 0 ? args[0] : "ReportPlugIn.db";
            int port = args.Length > 1 ? int.Parse(args[1]) : 1433;
            Engine engine = new Engine(file);
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + port + ", data in " + Path.GetFullPath(file));
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread thread = new Thread(() => new TdsSession(client, engine).Run());
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }

    /// <summary>One client connection: reads TDS messages and answers them.</summary>
    class TdsSession
    {
        const byte TabularResult = 0x04;
        readonly TcpClient client;
        readonly Stream stream;
        readonly Engine engine;
        readonly Engine.Connection connection;
        int packetSize = 4096;

        public TdsSession(TcpClient client, Engine engine)
        {
            this.client = client;
            this.stream = client.GetStream();
            this.engine = engine;
            this.connection = engine.Open();
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte type;
                    byte[] payload = ReadMessage(out type);
                    if (payload == null) break;
                    switch (type)
                    {
                        case 0x12: SendPrelogin(); break;
                        case 0x10: SendLoginAck(payload); break;
                        case 0x01: Batch(payload); break;
                        case 0x03: Rpc(payload); break;
                        case 0x06: Send(new TokenWriter().Done(0xFD, 0x20, 0)); break;
                        default: throw new IOException("unexpected TDS packet type " + type);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                connection.Dispose();
                client.Close();
            }
        }

        byte[] ReadMessage(out byte type)
        {
            type = 0;
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            while (true)
            {
                if (!ReadFully(header, 8)) return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadFully(body, body.Length)) return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        bool ReadFully(byte[] buffer, int count)
        {
            int done = 0;
            while (done < count)
            {
                int n = stream.Read(buffer, done, count - done);
                if (n <= 0) return false;
                done += n;
            }
            return true;
        }

        void Send(TokenWriter tokens)
        {
            byte[] data = tokens.ToArray();
            int chunk = packetSize - 8, offset = 0, id = 1;
            do
            {
                int n = Math.Min(chunk, data.Length - offset);
                bool last = offset + n >= data.Length;
                byte[] packet = new byte[n + 8];
                packet[0] = TabularResult;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[6] = (byte)id++;
                Buffer.BlockCopy(data, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < data.Length);
            stream.Flush();
        }

        void SendPrelogin()
        {
            // VERSION, ENCRYPTION (2: not supported), INSTOPT, THREADID, MARS, terminator.
            byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            TokenWriter w = new TokenWriter();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Byte((byte)i);
                w.Byte((byte)(offset >> 8)); w.Byte((byte)offset);
                w.Byte((byte)(options[i].Length >> 8)); w.Byte((byte)options[i].Length);
                offset += options[i].Length;
            }
            w.Byte(0xFF);
            foreach (byte[] o in options) w.Bytes(o);
            Send(w);
        }

        void SendLoginAck(byte[] login)
        {
            int requested = BitConverter.ToInt32(login, 8);
            int dbOffset = BitConverter.ToUInt16(login, 68), dbLength = BitConverter.ToUInt16(login, 70);
            string database = Encoding.Unicode.GetString(login, dbOffset, dbLength * 2);
            TokenWriter w = new TokenWriter();
            // The database named in the login is reported as the current one without any check,
            // whereas SQL Server refuses a login to a database that does not exist.
            w.EnvChange(1, database, "master");
            // SQL collation Latin1_General_CI_AS: the client sends varchar values in its code page 1252.
            w.Byte(0xE3); w.UShort(1 + 1 + 5 + 1); w.Byte(7); w.Byte(5); w.Bytes(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); w.Byte(0);
            w.EnvChange(4, requested.ToString(), packetSize.ToString());
            TokenWriter ack = new TokenWriter();
            ack.Byte(1); ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); ack.BVarChar("Microsoft SQL Server"); ack.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            byte[] body = ack.ToArray();
            w.Byte(0xAD); w.UShort(body.Length); w.Bytes(body);
            w.Done(0xFD, 0, 0);
            Send(w);
            if (requested >= 512 && requested <= 32767) packetSize = requested;
        }

        static int SkipAllHeaders(byte[] payload)
        {
            if (payload.Length >= 4)
            {
                int total = BitConverter.ToInt32(payload, 0);
                if (total >= 4 && total <= payload.Length && BitConverter.ToInt32(payload, 4) == total - 4) return total;
            }
            return 0;
        }

        void Batch(byte[] payload)
        {
            int start = SkipAllHeaders(payload);
            string sql = Encoding.Unicode.GetString(payload, start, payload.Length - start);
            TokenWriter w = new TokenWriter();
            try
            {
                List<Engine.Result> results = engine.Execute(connection, sql, new Dictionary<string, Engine.Variable>(StringComparer.OrdinalIgnoreCase));
                WriteResults(w, results, 0xFD);
                w.Done(0xFD, 0x00, 0);
            }
            catch (Exception ex)
            {
                w.Error(ex.Message);
                w.Done(0xFD, 0x02, 0);
            }
            Send(w);
        }

        static void WriteResults(TokenWriter w, List<Engine.Result> results, byte doneToken)
        {
            foreach (Engine.Result result in results)
            {
                if (result.Columns != null)
                {
                    w.ColumnMetadata(result.Columns);
                    foreach (object[] row in result.Rows) w.Row(result.Columns, row);
                }
                w.Done(doneToken, 0x11, result.Count);
            }
        }

        void Rpc(byte[] payload)
        {
            TdsReader r = new TdsReader(payload, SkipAllHeaders(payload));
            int nameLength = r.UShort();
            // A procedure given by number is recognised only when it is 10 (sp_executesql); every
            // other well-known procedure id that SQL Server accepts, such as those of sp_prepare
            // or sp_execute, ends up here as "?" and fails lookup.
            string procedure = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : r.Chars(nameLength);
            r.UShort();
            List<Engine.Variable> parameters = new List<Engine.Variable>();
            while (!r.End && r.Peek() != 0x80 && r.Peek() != 0xFF)
            {
                Engine.Variable v = new Engine.Variable();
                v.Name = r.Chars(r.Byte());
                v.Output = (r.Byte() & 0x01) != 0;
                v.Ordinal = parameters.Count;
                r.ReadTypeAndValue(v);
                parameters.Add(v);
            }
            TokenWriter w = new TokenWriter();
            try
            {
                string sql;
                List<Engine.Variable> variables;
                if (procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    sql = Convert.ToString(parameters[0].Value);
                    variables = parameters.GetRange(Math.Min(2, parameters.Count), Math.Max(0, parameters.Count - 2));
                }
                else
                {
                    sql = engine.ProcedureBody(connection, procedure, parameters);
                    variables = parameters;
                }
                Dictionary<string, Engine.Variable> scope = new Dictionary<string, Engine.Variable>(StringComparer.OrdinalIgnoreCase);
                foreach (Engine.Variable v in variables) scope[v.Name] = v;
                WriteResults(w, engine.Execute(connection, sql, scope), 0xFF);
                // The return status token always carries 0 here, whereas SQL Server sends the
                // value given by the procedure's RETURN statement.
                w.Byte(0x79); w.Int(0);
                foreach (Engine.Variable v in variables)
                    if (v.Output) w.ReturnValue(v);
                w.Done(0xFE, 0x00, 0);
            }
            catch (Exception ex)
            {
                w.Error(ex.Message);
                w.Done(0xFE, 0x02, 0);
            }
            Send(w);
        }
    }

    /// <summary>Reads the parameters of an RPC request.</summary>
    class TdsReader
    {
        readonly byte[] data;
        int pos;
        public TdsReader(byte[] data, int pos) { this.data = data; this.pos = pos; }
        public bool End { get { return pos >= data.Length; } }
        public byte Peek() { return data[pos]; }
        public byte Byte() { return data[pos++]; }
        public int UShort() { int v = BitConverter.ToUInt16(data, pos); pos += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(data, pos); pos += 4; return v; }
        public byte[] Take(int n) { byte[] b = new byte[n]; Buffer.BlockCopy(data, pos, b, 0, n); pos += n; return b; }
        public string Chars(int n) { string s = Encoding.Unicode.GetString(data, pos, n * 2); pos += n * 2; return s; }

        public void ReadTypeAndValue(Engine.Variable v)
        {
            byte type = Byte();
            v.TdsType = type;
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F:
                    {
                        v.Length = Byte();
                        int n = Byte();
                        v.Value = n == 0 ? null : Fixed(type, Take(n));
                        return;
                    }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                    {
                        int max = UShort();
                        Take(5);
                        v.Length = max;
                        byte[] bytes;
                        if (max == 0xFFFF) bytes = Plp();
                        else
                        {
                            int n = UShort();
                            bytes = n == 0xFFFF ? null : Take(n);
                        }
                        v.Value = bytes == null ? null
                            : (type == 0xE7 || type == 0xEF) ? Encoding.Unicode.GetString(bytes) : Encoding.GetEncoding(1252).GetString(bytes);
                        return;
                    }
                default:
                    // Parameters of any other TDS type, for example decimal, varbinary or
                    // uniqueidentifier, are refused here, while SQL Server accepts them.
                    throw new NotSupportedException("parameter type 0x" + type.ToString("X2") + " is not handled by this stand-in");
            }
        }

        byte[] Plp()
        {
            ulong total = BitConverter.ToUInt64(Take(8), 0);
            if (total == ulong.MaxValue) return null;
            MemoryStream m = new MemoryStream();
            while (true)
            {
                int n = Int();
                if (n == 0) return m.ToArray();
                m.Write(Take(n), 0, n);
            }
        }

        static object Fixed(byte type, byte[] b)
        {
            switch (type)
            {
                case 0x26: return b.Length == 2 ? BitConverter.ToInt16(b, 0) : b.Length == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
                case 0x68: return b[0] != 0;
                case 0x6D: return BitConverter.ToDouble(b, 0);
                default:
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0));
            }
        }
    }

    /// <summary>Builds the tokens of a tabular result.</summary>
    class TokenWriter
    {
        readonly MemoryStream m = new MemoryStream();
        public byte[] ToArray() { return m.ToArray(); }
        public TokenWriter Byte(byte b) { m.WriteByte(b); return this; }
        public void Bytes(byte[] b) { m.Write(b, 0, b.Length); }
        public void UShort(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void USVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Byte(0xE3); UShort(1 + 2 + 2 * (newValue.Length + oldValue.Length)); Byte(type); BVarChar(newValue); BVarChar(oldValue);
        }

        public TokenWriter Done(byte token, int status, long count)
        {
            Byte(token); UShort(status); UShort(0xC1); Bytes(BitConverter.GetBytes(count));
            return this;
        }

        public void Error(string message)
        {
            TokenWriter body = new TokenWriter();
            body.Int(50000); body.Byte(1); body.Byte(16); body.USVarChar(message); body.BVarChar("SqlServerStandIn"); body.BVarChar(""); body.Int(1);
            byte[] b = body.ToArray();
            Byte(0xAA); UShort(b.Length); Bytes(b);
        }

        void TypeInfo(Engine.SqlType type)
        {
            switch (type)
            {
                case Engine.SqlType.BigInt: Byte(0x26); Byte(8); break;
                case Engine.SqlType.Int: Byte(0x26); Byte(4); break;
                case Engine.SqlType.SmallInt: Byte(0x26); Byte(2); break;
                case Engine.SqlType.Bit: Byte(0x68); Byte(1); break;
                case Engine.SqlType.Float: Byte(0x6D); Byte(8); break;
                case Engine.SqlType.DateTime: Byte(0x6F); Byte(8); break;
                // Any text column is described as nvarchar(max) and its values are sent in chunked
                // form whatever the declared length, whereas SQL Server sends each column's
                // declared type and length.
                default: Byte(0xE7); UShort(0xFFFF); Bytes(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); break;
            }
        }

        public void ColumnMetadata(List<Engine.Column> columns)
        {
            Byte(0x81); UShort(columns.Count);
            foreach (Engine.Column c in columns)
            {
                // Every column is flagged nullable whatever the table says, unlike SQL Server,
                // which reports each column's real nullability.
                Int(0); UShort(0x0001);
                TypeInfo(c.Type);
                BVarChar(c.Name);
            }
        }

        public void Row(List<Engine.Column> columns, object[] row)
        {
            Byte(0xD1);
            for (int i = 0; i < columns.Count; i++) Value(columns[i].Type, row[i]);
        }

        void Value(Engine.SqlType type, object value)
        {
            bool isNull = value == null || value is DBNull;
            switch (type)
            {
                case Engine.SqlType.BigInt: case Engine.SqlType.Int: case Engine.SqlType.SmallInt:
                    {
                        int size = type == Engine.SqlType.BigInt ? 8 : type == Engine.SqlType.Int ? 4 : 2;
                        if (isNull) { Byte(0); return; }
                        Byte((byte)size);
                        byte[] b = BitConverter.GetBytes(Engine.ToLong(value));
                        m.Write(b, 0, size);
                        return;
                    }
                case Engine.SqlType.Bit:
                    if (isNull) Byte(0); else { Byte(1); Byte((byte)(Engine.ToLong(value) != 0 ? 1 : 0)); }
                    return;
                case Engine.SqlType.Float:
                    if (isNull) Byte(0); else { Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture))); }
                    return;
                case Engine.SqlType.DateTime:
                    {
                        if (isNull) { Byte(0); return; }
                        DateTime d = Engine.ToDateTime(value);
                        DateTime day = d.Date;
                        Byte(8);
                        Int((int)(day - new DateTime(1900, 1, 1)).TotalDays);
                        Bytes(BitConverter.GetBytes((uint)Math.Round((d - day).TotalMilliseconds * 0.3)));
                        return;
                    }
                default:
                    {
                        if (isNull) { Bytes(BitConverter.GetBytes(ulong.MaxValue)); return; }
                        byte[] b = Encoding.Unicode.GetBytes(Engine.ToText(value));
                        Bytes(BitConverter.GetBytes((ulong)b.Length));
                        if (b.Length > 0) { Int(b.Length); Bytes(b); }
                        Int(0);
                        return;
                    }
            }
        }

        public void ReturnValue(Engine.Variable v)
        {
            Byte(0xAC); UShort(v.Ordinal); BVarChar(v.Name); Byte(0x01); Int(0); UShort(0x0001);
            Engine.SqlType type = Engine.TypeOfTds(v.TdsType, v.Length);
            TypeInfo(type);
            Value(type, v.Value);
        }
    }
}
