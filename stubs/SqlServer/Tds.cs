// A stand-in for Microsoft SQL Server holding the MIP tables, for running and testing the program on Linux.
// This file is the TDS 7.4 side ([MS-TDS]): PRELOGIN without encryption, LOGIN7 with a SQL login or with
// integrated security (an NTLM challenge inside SPNEGO, [MS-NLMP]; the client's answer is not checked),
// SQL batches and sp_executesql RPCs, answered from the Database in Program.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Serves one client connection: Run reads whole TDS messages, and Handle answers each with a reply
/// built in memory and then split into packets. Login goes from PRELOGIN to LOGIN7, and then either
/// straight to LOGINACK or through an NTLM challenge answered by an SSPI message. The packet size
/// agreed in LOGINACK applies only to replies after the one that carries it. Batches and
/// sp_executesql calls run on the shared Database, and their results or error come back as
/// COLMETADATA, ROW, ERROR and DONE tokens.
/// </summary>
class TdsConnection
{
    const byte Batch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06, Login7 = 0x10, Sspi = 0x11, PreLogin = 0x12;
    const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General_CI_AS

    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly Database db;
    readonly ushort spid;
    int packetSize = 4096, requestedPacketSize = 4096, nextPacketSize = 4096; // next: agreed at LOGINACK
    string database = "master";

    public TdsConnection(TcpClient client, Database db, ushort spid)
    {
        this.client = client;
        stream = client.GetStream();
        this.db = db;
        this.spid = spid;
    }

    public void Run()
    {
        try
        {
            using (client)
            {
                byte type;
                byte[] body;
                while (ReadMessage(out type, out body))
                    Handle(type, body);
            }
        }
        catch (IOException) { } // the client went away
        catch (Exception e) { Console.Error.WriteLine(e); }
    }

    // One message: packets of the same type until the one with the EOM status bit.
    bool ReadMessage(out byte type, out byte[] body)
    {
        var message = new MemoryStream();
        var header = new byte[8];
        type = 0;
        body = null;
        while (true)
        {
            if (!ReadFully(header)) return false;
            type = header[0];
            var data = new byte[((header[2] << 8) | header[3]) - 8];
            if (!ReadFully(data)) return false;
            message.Write(data, 0, data.Length);
            if ((header[1] & 0x01) != 0) break;
        }
        body = message.ToArray();
        return true;
    }

    bool ReadFully(byte[] buffer)
    {
        for (int done = 0, n; done < buffer.Length; done += n)
            if ((n = stream.Read(buffer, done, buffer.Length - done)) == 0) return false;
        return true;
    }

    void Handle(byte type, byte[] body)
    {
        var w = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
        switch (type)
        {
            case PreLogin: WritePreLogin(w); break;
            case Login7:
                requestedPacketSize = BitConverter.ToInt32(body, 8);
                string name = Utf16(body, BitConverter.ToUInt16(body, 68), BitConverter.ToUInt16(body, 70) * 2);
                if (name.Length > 0) database = name;
                int sspiOffset = BitConverter.ToUInt16(body, 78), sspiLength = BitConverter.ToUInt16(body, 80);
                // The login name and password in LOGIN7 are never checked, and any database name
                // is accepted. SQL Server rejects a wrong login or an unknown database.
                if (sspiLength > 0) WriteChallenge(w, body.Skip(sspiOffset).Take(sspiLength).ToArray());
                else WriteLoginAck(w);
                break;
            case Sspi: WriteLoginAck(w); break;
            case Batch:
                int start = SkipHeaders(body);
                List<Result> results = db.Execute(Utf16(body, start, body.Length - start), null, out string error);
                WriteResults(w, results, error, false);
                break;
            case Rpc: RunRpc(w, body); break;
            case Attention: WriteDone(w, 0xFD, DoneAttn, 0); break;
            default:
                WriteError(w, "unsupported TDS message type " + type);
                WriteDone(w, 0xFD, DoneError, 0);
                break;
        }
        Send(((MemoryStream)w.BaseStream).ToArray());
        packetSize = nextPacketSize;
    }

    // Splits a reply into packets of at most the negotiated size.
    void Send(byte[] data)
    {
        int chunk = packetSize - 8, id = 1;
        for (int offset = 0; offset == 0 || offset < data.Length; offset += chunk, id++)
        {
            int length = Math.Min(chunk, data.Length - offset);
            bool last = offset + length >= data.Length;
            var packet = new byte[length + 8];
            packet[0] = Reply;
            packet[1] = (byte)(last ? 1 : 0);
            packet[2] = (byte)((length + 8) >> 8);
            packet[3] = (byte)(length + 8);
            packet[4] = (byte)(spid >> 8);
            packet[5] = (byte)spid;
            packet[6] = (byte)id;
            Array.Copy(data, offset, packet, 8, length);
            stream.Write(packet, 0, packet.Length);
        }
    }

    static void WritePreLogin(BinaryWriter w)
    {
        // options: VERSION 15.0.2000, ENCRYPTION = NOT_SUP, INSTOPT "", THREADID (empty), MARS off
        byte[][] values = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
        int offset = values.Length * 5 + 1;
        for (int i = 0; i < values.Length; i++)
        {
            w.Write((byte)i);
            w.Write(BigEndian((ushort)offset));
            w.Write(BigEndian((ushort)values[i].Length));
            offset += values[i].Length;
        }
        w.Write((byte)0xFF);
        foreach (byte[] v in values) w.Write(v);
    }

    // SSPI token: SPNEGO NegTokenResp (accept-incomplete, mech NTLM) carrying an NTLM CHALLENGE.
    static void WriteChallenge(BinaryWriter w, byte[] clientToken)
    {
        uint clientFlags = 0;
        int at = IndexOf(clientToken, Encoding.ASCII.GetBytes("NTLMSSP\0"));
        if (at >= 0 && at + 16 <= clientToken.Length) clientFlags = BitConverter.ToUInt32(clientToken, at + 12);
        // keep the client's UNICODE, SIGN, SEAL, ALWAYS_SIGN, 128, KEY_EXCH, 56 wishes; add what a server always says:
        // UNICODE, REQUEST_TARGET, NTLM, TARGET_TYPE_DOMAIN, EXTENDED_SESSIONSECURITY, TARGET_INFO, VERSION
        uint flags = (clientFlags & 0xE0008031u) | 0x00000001 | 0x00000004 | 0x00000200 | 0x00010000
            | 0x00080000 | 0x00800000 | 0x02000000;
        byte[] target = Encoding.Unicode.GetBytes("MIP");
        var info = new MemoryStream();
        void Pair(ushort id, byte[] value)
        {
            info.Write(BitConverter.GetBytes(id));
            info.Write(BitConverter.GetBytes((ushort)value.Length));
            info.Write(value);
        }
        Pair(2, target); // NetBIOS domain
        Pair(1, Encoding.Unicode.GetBytes("SQLSTUB")); // NetBIOS computer
        Pair(4, Encoding.Unicode.GetBytes("mip.local")); // DNS domain
        Pair(3, Encoding.Unicode.GetBytes("sqlstub.mip.local")); // DNS computer
        Pair(7, BitConverter.GetBytes(DateTime.UtcNow.ToFileTimeUtc())); // timestamp
        Pair(0, new byte[0]); // EOL
        var ntlm = new BinaryWriter(new MemoryStream());
        ntlm.Write(Encoding.ASCII.GetBytes("NTLMSSP\0"));
        ntlm.Write(2u); // CHALLENGE_MESSAGE
        ntlm.Write((ushort)target.Length); ntlm.Write((ushort)target.Length); ntlm.Write(56u);
        ntlm.Write(flags);
        ntlm.Write(RandomNumberGenerator.GetBytes(8)); // server challenge
        ntlm.Write(0L); // reserved
        ntlm.Write((ushort)info.Length); ntlm.Write((ushort)info.Length); ntlm.Write((uint)(56 + target.Length));
        ntlm.Write(new byte[] { 10, 0, 0x63, 0x45, 0, 0, 0, 15 }); // version 10.0.17763, NTLM revision 15
        ntlm.Write(target);
        ntlm.Write(info.ToArray());
        byte[] ntlmOid = { 0x06, 0x0A, 0x2B, 0x06, 0x01, 0x04, 0x01, 0x82, 0x37, 0x02, 0x02, 0x0A };
        byte[] spnego = Der(0xA1, Der(0x30,
            Der(0xA0, new byte[] { 0x0A, 0x01, 0x01 }),
            Der(0xA1, ntlmOid),
            Der(0xA2, Der(0x04, ((MemoryStream)ntlm.BaseStream).ToArray()))));
        w.Write((byte)0xED);
        w.Write((ushort)spnego.Length);
        w.Write(spnego);
    }

    static byte[] Der(byte tag, params byte[][] parts)
    {
        byte[] content = parts.SelectMany(p => p).ToArray();
        var r = new List<byte> { tag };
        if (content.Length < 0x80) r.Add((byte)content.Length);
        else if (content.Length < 0x100) r.AddRange(new byte[] { 0x81, (byte)content.Length });
        else r.AddRange(new byte[] { 0x82, (byte)(content.Length >> 8), (byte)content.Length });
        r.AddRange(content);
        return r.ToArray();
    }

    void WriteLoginAck(BinaryWriter w)
    {
        WriteEnvChange(w, 1, database, "master");
        w.Write((byte)0xE3); w.Write((ushort)8); w.Write((byte)7); // collation
        w.Write((byte)5); w.Write(Collation); w.Write((byte)0);
        string program = "Microsoft SQL Server";
        w.Write((byte)0xAD); // LOGINACK
        w.Write((ushort)(1 + 4 + 1 + program.Length * 2 + 4));
        w.Write((byte)1);
        w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
        WriteBVarChar(w, program);
        w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        nextPacketSize = Math.Clamp(requestedPacketSize, 512, 32767);
        WriteEnvChange(w, 4, nextPacketSize.ToString(), packetSize.ToString());
        WriteDone(w, 0xFD, 0, 0);
    }

    static void WriteEnvChange(BinaryWriter w, byte type, string newValue, string oldValue)
    {
        w.Write((byte)0xE3);
        w.Write((ushort)(3 + 2 * (newValue.Length + oldValue.Length)));
        w.Write(type);
        WriteBVarChar(w, newValue);
        WriteBVarChar(w, oldValue);
    }

    void RunRpc(BinaryWriter w, byte[] body)
    {
        int p = SkipHeaders(body);
        ushort nameLength = BitConverter.ToUInt16(body, p);
        p += 2;
        string proc;
        if (nameLength == 0xFFFF)
        {
            proc = BitConverter.ToUInt16(body, p) == 10 ? "sp_executesql" : "procedure " + BitConverter.ToUInt16(body, p);
            p += 2;
        }
        else
        {
            proc = Utf16(body, p, nameLength * 2);
            p += nameLength * 2;
        }
        p += 2; // option flags
        var values = new List<KeyValuePair<string, object>>();
        string error = null;
        try
        {
            while (p < body.Length && body[p] != 0x80 && body[p] != 0xFF) // 0x80/0xFF: next RPC in the batch
            {
                string name = Utf16(body, p + 1, body[p] * 2);
                p += 1 + body[p] * 2 + 1; // name, status flags
                values.Add(new KeyValuePair<string, object>(name, ReadValue(body, ref p)));
            }
        }
        catch (NotSupportedException e) { error = e.Message; }
        var results = new List<Result>();
        if (error == null && !proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            error = "only sp_executesql is supported, not " + proc;
        if (error == null && (values.Count == 0 || !(values[0].Value is string)))
            error = "sp_executesql needs a statement";
        if (error == null)
        {
            var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            // The second argument, the declaration of the parameter types, is skipped, so each
            // value keeps the type the client sent. SQL Server converts each value to the type
            // that declaration gives it.
            foreach (var v in values.Skip(2)) parameters[v.Key] = v.Value;
            results = db.Execute((string)values[0].Value, parameters, out error);
        }
        WriteResults(w, results, error, true);
    }

    // A parameter's TYPE_INFO and value.
    static object ReadValue(byte[] b, ref int p)
    {
        byte type = b[p++];
        switch (type)
        {
            case 0x26: // INTN
            {
                int length = b[p + 1];
                p += 2 + length;
                if (length == 0) return null;
                return length == 1 ? b[p - 1] : length == 2 ? BitConverter.ToInt16(b, p - 2)
                    : length == 4 ? BitConverter.ToInt32(b, p - 4) : (object)BitConverter.ToInt64(b, p - 8);
            }
            case 0x6A: case 0x6C: // DECIMALN, NUMERICN
            {
                int scale = b[p + 2], length = b[p + 3];
                p += 4 + length;
                if (length == 0) return null;
                var magnitude = new BigInteger(b.Skip(p - length + 1).Take(length - 1).Concat(new byte[] { 0 }).ToArray());
                decimal value = (decimal)magnitude / (decimal)BigInteger.Pow(10, scale);
                return b[p - length] == 1 ? value : -value;
            }
            case 0x6E: // MONEYN
            {
                int length = b[p + 1];
                p += 2 + length;
                if (length == 0) return null;
                long units = length == 4 ? BitConverter.ToInt32(b, p - 4)
                    : ((long)BitConverter.ToInt32(b, p - 8) << 32) | BitConverter.ToUInt32(b, p - 4);
                return units / 10000m;
            }
            case 0x3D: // DATETIME
                p += 8;
                return FromDateTime(b, p - 8);
            case 0x6F: // DATETIMEN
            {
                int length = b[p + 1];
                p += 2 + length;
                if (length == 0) return null;
                if (length == 8) return FromDateTime(b, p - 8);
                return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, p - 4)).AddMinutes(BitConverter.ToUInt16(b, p - 2));
            }
            case 0xE7: // NVARCHAR
            {
                ushort max = BitConverter.ToUInt16(b, p);
                p += 2 + 5; // max length, collation
                if (max != 0xFFFF)
                {
                    ushort length = BitConverter.ToUInt16(b, p);
                    p += 2;
                    if (length == 0xFFFF) return null;
                    p += length;
                    return Utf16(b, p - length, length);
                }
                ulong total = BitConverter.ToUInt64(b, p); // nvarchar(max): chunks until a zero length
                p += 8;
                if (total == ulong.MaxValue) return null;
                var text = new MemoryStream();
                for (uint chunk; (chunk = BitConverter.ToUInt32(b, p)) != 0; p += (int)chunk)
                {
                    p += 4;
                    text.Write(b, p, (int)chunk);
                }
                p += 4;
                return Encoding.Unicode.GetString(text.ToArray());
            }
            case 0x63: // NTEXT: the client sends statements over 4000 characters so
            {
                p += 4 + 5; // max length, collation
                int length = BitConverter.ToInt32(b, p);
                p += 4;
                if (length == -1) return null;
                p += length;
                return Utf16(b, p - length, length);
            }
            default:
                throw new NotSupportedException("unsupported parameter type 0x" + type.ToString("X2"));
        }
    }

    static DateTime FromDateTime(byte[] b, int p) =>
        new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, p))
            .AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, p + 4) * 10 / 3.0));

    // COLMETADATA, ROWs and a DONE per statement (DONEINPROC inside an RPC), then the closing DONE (DONEPROC).
    static void WriteResults(BinaryWriter w, List<Result> results, string error, bool rpc)
    {
        foreach (Result r in results)
        {
            if (r.Names != null) WriteRows(w, r);
            WriteDone(w, rpc ? (byte)0xFF : (byte)0xFD, (ushort)(DoneMore | (r.Count != null ? DoneCount : 0)), r.Count ?? 0);
        }
        if (error != null) WriteError(w, error);
        if (rpc)
        {
            w.Write((byte)0x79); // RETURNSTATUS
            w.Write(error == null ? 0 : 1);
        }
        WriteDone(w, rpc ? (byte)0xFE : (byte)0xFD, error == null ? (ushort)0 : DoneError, 0);
    }

    static void WriteRows(BinaryWriter w, Result r)
    {
        w.Write((byte)0x81); // COLMETADATA
        w.Write((ushort)r.Names.Length);
        for (int i = 0; i < r.Names.Length; i++)
        {
            w.Write(0u); // user type
            w.Write((ushort)1); // nullable
            switch (r.Types[i])
            {
                case ColType.Int: w.Write(new byte[] { 0x26, 4 }); break;
                case ColType.BigInt: w.Write(new byte[] { 0x26, 8 }); break;
                // Every non-integer column is declared decimal(38,4) whatever its own precision
                // and scale, so values are rounded to four places. SQL Server reports each
                // column's declared type.
                case ColType.Decimal: w.Write(new byte[] { 0x6A, 17, 38, 4 }); break; // decimal(38,4)
                case ColType.DateTime: w.Write(new byte[] { 0x6F, 8 }); break;
                default: w.Write((byte)0xE7); w.Write((ushort)8000); w.Write(Collation); break; // nvarchar(4000)
            }
            WriteBVarChar(w, r.Names[i].Length > 255 ? r.Names[i].Substring(0, 255) : r.Names[i]);
        }
        foreach (object[] row in r.Rows)
        {
            w.Write((byte)0xD1); // ROW
            for (int i = 0; i < row.Length; i++) WriteValue(w, r.Types[i], row[i]);
        }
    }

    static void WriteValue(BinaryWriter w, ColType type, object value)
    {
        var inv = CultureInfo.InvariantCulture;
        try
        {
            if (value == null) { }
            else if (type == ColType.Int) { int v = (int)Convert.ToInt64(value, inv); w.Write((byte)4); w.Write(v); return; }
            else if (type == ColType.BigInt) { long v = Convert.ToInt64(value, inv); w.Write((byte)8); w.Write(v); return; }
            else if (type == ColType.Decimal)
            {
                decimal d = Math.Round(Convert.ToDecimal(value, inv), 4, MidpointRounding.AwayFromZero);
                int[] bits = decimal.GetBits(decimal.Truncate(Math.Abs(d) * 10000m)); // the value in units of 0.0001
                w.Write((byte)17);
                w.Write((byte)(d < 0 ? 0 : 1));
                w.Write(bits[0]); w.Write(bits[1]); w.Write(bits[2]); w.Write(0);
                return;
            }
            else if (type == ColType.DateTime)
            {
                if (value is string s && DateTime.TryParse(s, inv, DateTimeStyles.None, out DateTime d))
                {
                    w.Write((byte)8);
                    w.Write((d.Date - new DateTime(1900, 1, 1)).Days);
                    w.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
                    return;
                }
            }
            else
            {
                string s = Convert.ToString(value, inv);
                // Text longer than 4000 characters is cut off here. SQL Server returns it whole.
                if (s.Length > 4000) s = s.Substring(0, 4000);
                w.Write((ushort)(s.Length * 2));
                w.Write(Encoding.Unicode.GetBytes(s));
                return;
            }
        }
        catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { }
        if (type == ColType.NVarChar) w.Write((ushort)0xFFFF); // NULL
        else w.Write((byte)0);
    }

    static void WriteError(BinaryWriter w, string message)
    {
        string server = "SQLSTUB";
        w.Write((byte)0xAA);
        w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
        w.Write(50000); // number
        w.Write((byte)1); // state
        w.Write((byte)16); // class: an error the user can correct
        w.Write((ushort)message.Length);
        w.Write(Encoding.Unicode.GetBytes(message));
        WriteBVarChar(w, server);
        WriteBVarChar(w, ""); // procedure
        w.Write(1); // line
    }

    static void WriteDone(BinaryWriter w, byte token, ushort status, long count)
    {
        w.Write(token);
        w.Write(status);
        w.Write((ushort)0); // current command (not used by the client)
        w.Write(count);
    }

    static void WriteBVarChar(BinaryWriter w, string s)
    {
        w.Write((byte)s.Length);
        w.Write(Encoding.Unicode.GetBytes(s));
    }

    // ALL_HEADERS (present from TDS 7.2 on) starts with its own total length.
    static int SkipHeaders(byte[] body)
    {
        if (body.Length < 4) return 0;
        int length = BitConverter.ToInt32(body, 0);
        return length >= 4 && length <= body.Length ? length : 0;
    }

    static string Utf16(byte[] b, int offset, int count) => Encoding.Unicode.GetString(b, offset, count);

    static byte[] BigEndian(ushort v) => new[] { (byte)(v >> 8), (byte)v };

    static int IndexOf(byte[] haystack, byte[] needle)
    {
        for (int i = 0; i + needle.Length <= haystack.Length; i++)
            if (haystack.Skip(i).Take(needle.Length).SequenceEqual(needle)) return i;
        return -1;
    }
}
