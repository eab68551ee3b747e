// Stand-in for SQL Server, used because SQL Server cannot be had here: one TDS connection
// (PRELOGIN, LOGIN7, SQLBatch, RPC sp_executesql, attention), run against its own PostgreSQL session.
using System.Net.Sockets;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn;

sealed class TdsSession
{
    const int SpExecuteSql = 10;
    static readonly DateTime Epoch = new(1900, 1, 1);
    static readonly Dictionary<string, int> ErrorNumbers = new()
    {
        ["42P01"] = 208, ["42703"] = 207, ["23505"] = 2627, ["23502"] = 515, ["23503"] = 547,
        ["42601"] = 102, ["22P02"] = 245, ["22012"] = 8134, ["57014"] = 3617, ["42883"] = 402,
    };

    readonly TcpClient client;
    readonly NetworkStream net;
    readonly Server server;
    readonly object sendLock = new();
    NpgsqlConnection pg;
    int packetSize = 4096;
    byte packetId = 1;
    bool noCount;
    volatile bool attention;
    volatile NpgsqlCommand running;
    Thread worker;

    public TdsSession(TcpClient client, Server server)
    {
        this.client = client;
        this.server = server;
        net = client.GetStream();
    }

    public void Run()
    {
        try
        {
            while (ReadMessage(out int type, out int status, out byte[] payload))
            {
                if (type == 0x06) { Attention(); continue; }
                worker?.Join();
                switch (type)
                {
                    case 0x12: Send(PreloginReply()); break;
                    case 0x10: if (!Login(payload)) return; break;
                    case 0x01: case 0x03:
                        if ((status & 0x08) != 0) noCount = false;   // connection reset by the client's pool
                        bool rpc = type == 0x03;
                        var request = payload;
                        worker = new Thread(() => Execute(rpc, request)) { IsBackground = true };
                        worker.Start();
                        break;
                    // Any other message type is refused with error 50000, including the
                    // transaction manager requests that SqlClient sends for BeginTransaction,
                    // which SQL Server handles.
                    default:
                        var b = new TdsBuf();
                        b.Error(50000, $"TDS message type 0x{type:X2} is not supported by this server.");
                        b.Done(0xFD, 0x02, 0, 0);
                        Send(b);
                        break;
                }
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine($"connection failed: {e}"); }
        finally
        {
            attention = true;
            try { running?.Cancel(); } catch { }
            worker?.Join();
            pg?.Dispose();
            client.Dispose();
        }
    }

    #region Packets
    bool ReadMessage(out int type, out int status, out byte[] payload)
    {
        var body = new MemoryStream();
        var head = new byte[8];
        type = status = 0;
        do
        {
            if (!ReadFull(head)) { payload = null; return false; }
            type = head[0];
            status = body.Length == 0 ? head[1] : status;
            var part = new byte[(head[2] << 8 | head[3]) - 8];
            if (!ReadFull(part)) { payload = null; return false; }
            body.Write(part);
        } while ((head[1] & 0x01) == 0);
        payload = body.ToArray();
        return true;
    }

    bool ReadFull(byte[] b)
    {
        for (int off = 0, n; off < b.Length; off += n)
            if ((n = net.Read(b, off, b.Length - off)) == 0) return false;
        return true;
    }

    void Send(TdsBuf b)
    {
        lock (sendLock) b.Send(net, packetSize, ref packetId);
    }

    void Attention()
    {
        attention = true;
        try { running?.Cancel(); } catch { }
        worker?.Join();
        var b = new TdsBuf();
        b.Done(0xFD, 0x20, 0, 0);   // DONE_ATTN
        Send(b);
        attention = false;
    }
    #endregion

    #region Login
    static TdsBuf PreloginReply()
    {
        var b = new TdsBuf();
        // option, offset, length: VERSION, ENCRYPTION, INSTOPT, THREADID, MARS; data starts after 5*5+1 bytes
        int[][] opts = { new[] { 0, 6 }, new[] { 1, 1 }, new[] { 2, 1 }, new[] { 3, 0 }, new[] { 4, 1 } };
        int off = 26;
        foreach (var o in opts) { b.B(o[0]); b.B(off >> 8); b.B(off); b.B(0); b.B(o[1]); off += o[1]; }
        b.B(0xFF);
        b.Bytes(new byte[] { 0x0B, 0x00, 0x0C, 0x38, 0x00, 0x00 });
        b.B(0x02);   // ENCRYPTION = NOT_SUP: the client then sends LOGIN7 in the clear
        b.B(0x00);
        b.B(0x00);
        return b;
    }

    bool Login(byte[] p)
    {
        // The user name and password in LOGIN7 are never read, so any credentials are accepted,
        // while SQL Server authenticates them.
        int requested = BitConverter.ToInt32(p, 8);
        string db = Encoding.Unicode.GetString(p, BitConverter.ToUInt16(p, 68), BitConverter.ToUInt16(p, 70) * 2);
        // An empty database name means master here, while SQL Server would use the login's default
        // database.
        if (db == "") db = "master";
        var b = new TdsBuf();
        try { pg = server.Open(db); }
        catch (Exception e)
        {
            Console.Error.WriteLine($"login to {db} failed: {e.Message}");
            b.Error(4060, $"Cannot open database \"{db}\" requested by the login. {e.Message}");
            b.Done(0xFD, 0x02, 0, 0);
            Send(b);
            return false;
        }
        int size = Math.Clamp(requested, 512, 32767);
        b.EnvChange(1, db, "master");
        b.Token(0xE3, () => { b.B(7); b.B(5); b.Bytes(TdsBuf.Collation); b.B(0); });
        b.Token(0xAD, () =>
        {
            b.B(1);
            b.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            b.BVar("Microsoft SQL Server");
            b.Bytes(new byte[] { 0x0B, 0x00, 0x0C, 0x38 });
        });
        b.EnvChange(4, size.ToString(), packetSize.ToString());
        b.Done(0xFD, 0, 0, 0);
        Send(b);
        packetSize = size;
        return true;
    }
    #endregion

    #region Requests
    void Execute(bool rpc, byte[] p)
    {
        var b = new TdsBuf();
        int pos = BitConverter.ToInt32(p, 0);   // skip ALL_HEADERS
        try
        {
            if (!rpc) Run(Encoding.Unicode.GetString(p, pos, p.Length - pos), new Dictionary<string, NpgsqlParameter>(), b, 0xFD);
            else RunRpc(p, pos, b);
        }
        catch (Exception e)
        {
            b.Error(50000, e.Message);
            b.Done(rpc ? 0xFE : 0xFD, 0x02, 0, 0);
        }
        b.Finish();
        try
        {
            lock (sendLock)
                if (!attention) b.Send(net, packetSize, ref packetId);
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }   // client gone
    }

    void RunRpc(byte[] p, int pos, TdsBuf b)
    {
        int proc = BitConverter.ToUInt16(p, pos);
        // Only sp_executesql given by procedure id is run. Every other procedure is answered with
        // error 2812, even those that SQL Server provides.
        if (proc != 0xFFFF || BitConverter.ToUInt16(p, pos + 2) != SpExecuteSql)
        {
            string name = proc == 0xFFFF ? "#" + BitConverter.ToUInt16(p, pos + 2) : Encoding.Unicode.GetString(p, pos + 2, proc * 2);
            b.Error(2812, $"Could not find stored procedure '{name}'.");
            b.Done(0xFE, 0x02, 0, 0);
            return;
        }
        pos += 6;   // 0xFFFF, proc id, option flags
        string sql = null;
        var prms = new Dictionary<string, NpgsqlParameter>();
        for (int n = 0; pos < p.Length && p[pos] != 0x80 && p[pos] != 0xFF; n++)
        {
            string name = Encoding.Unicode.GetString(p, pos + 1, p[pos] * 2);
            pos += 2 + p[pos] * 2;   // name, status byte
            var prm = ReadParam(p, ref pos);
            if (n == 0) sql = (string)prm.Value;
            else if (n > 1) prms[name.TrimStart('@').ToLowerInvariant()] = prm;   // n == 1: the declarations
        }
        bool ok = Run(sql, prms, b, 0xFF);
        // The return status is always 0, and output parameters are never sent back as RETURNVALUE
        // tokens as SQL Server would send them.
        b.B(0x79); b.I32(0);   // RETURNSTATUS
        b.Done(0xFE, ok ? 0 : 0x02, 0, 0);
    }

    /// <summary>Runs each statement of a batch in autocommit; stops at the first error. Returns false on error.</summary>
    bool Run(string sql, Dictionary<string, NpgsqlParameter> prms, TdsBuf b, int doneToken)
    {
        foreach (var st in Translator.Translate(sql))
        {
            if (attention) return false;
            if (st.Kind is StmtKind.NoCountOn or StmtKind.NoCountOff) noCount = st.Kind == StmtKind.NoCountOn;
            if (st.Kind != StmtKind.Exec) continue;
            try { Statement(st, prms, b, doneToken); }
            catch (Exception e)
            {
                // The first failing statement ends the whole batch here, while SQL Server carries
                // on after statement-level errors such as a key violation. A SQLSTATE missing from
                // ErrorNumbers comes back as 50000 instead of SQL Server's own error number.
                var pe = e as PostgresException;
                if (!attention) Console.Error.WriteLine($"error {pe?.SqlState}: {pe?.MessageText ?? e.Message}\n  in: {st.Sql}");
                b.Error(pe != null && ErrorNumbers.TryGetValue(pe.SqlState, out int num) ? num : 50000, pe?.MessageText ?? e.Message);
                b.Done(doneToken, 0x03, 0, 0);   // MORE | ERROR
                return false;
            }
        }
        return true;
    }

    void Statement(Statement st, Dictionary<string, NpgsqlParameter> prms, TdsBuf b, int doneToken)
    {
        using var cmd = new NpgsqlCommand(st.Sql, pg);
        foreach (var name in st.Params)
            if (prms.TryGetValue(name, out var prm))
            {
                var copy = prm.Clone();
                copy.ParameterName = name;
                cmd.Parameters.Add(copy);
            }
        int count = noCount ? 0 : 0x10;
        running = cmd;
        try
        {
            using var r = cmd.ExecuteReader();
            if (r.FieldCount == 0)
            {
                r.Close();
                int cur = st.Verb switch { "insert" => 0xC3, "delete" => 0xC4, "update" => 0xC5, _ => 0 };
                b.Done(doneToken, 0x01 | (cur != 0 ? count : 0), cur, Math.Max(r.RecordsAffected, 0));
                return;
            }
            // All rows are read into memory before any token is written, whereas SQL Server
            // streams them.
            var rows = new List<object[]>();
            while (r.Read())
            {
                var row = new object[r.FieldCount];
                r.GetValues(row);
                rows.Add(row);
            }
            var cols = Enumerable.Range(0, r.FieldCount)
                .Select(i => TdsBuf.Describe(Translator.RestoreCase(st, r.GetName(i)), r.GetFieldType(i), rows.Select(x => x[i])))
                .ToList();
            b.ColMetaData(cols);
            foreach (var row in rows) b.Row(cols, row);
            b.Done(doneToken, 0x01 | count, 0xC1, rows.Count);
        }
        finally { running = null; }
    }

    /// <summary>One RPC parameter: TYPE_INFO and value, as an Npgsql parameter (strings untyped, as SQL Server converts them).</summary>
    static NpgsqlParameter ReadParam(byte[] p, ref int pos)
    {
        int type = p[pos++];
        if (type is 0xE7 or 0xEF or 0xA7 or 0xAF or 0xA5 or 0xAD)
        {
            int max = BitConverter.ToUInt16(p, pos);
            pos += 2;
            bool text = type is not (0xA5 or 0xAD);
            if (text) pos += 5;   // collation
            byte[] data = max == 0xFFFF ? ReadPlp(p, ref pos) : ReadUShortLen(p, ref pos);
            object value = data == null ? DBNull.Value
                : !text ? data
                : type is 0xE7 or 0xEF ? Encoding.Unicode.GetString(data) : Encoding.GetEncoding(1252).GetString(data);
            return new NpgsqlParameter { NpgsqlDbType = text ? NpgsqlDbType.Unknown : NpgsqlDbType.Bytea, Value = value };
        }
        // Only int, bit, decimal/numeric, float, datetime/smalldatetime and uniqueidentifier get
        // through below. Other types such as money, date or datetime2 make the whole request fail,
        // though SQL Server accepts them.
        int maxLen = p[pos++];
        int prec = 0, scale = 0;
        if (type is 0x6A or 0x6C) { prec = p[pos++]; scale = p[pos++]; }
        int len = p[pos++];
        var v = new ReadOnlySpan<byte>(p, pos, len);
        pos += len;
        (NpgsqlDbType t, object val) = type switch
        {
            0x26 => (maxLen == 8 ? NpgsqlDbType.Bigint : maxLen == 4 ? NpgsqlDbType.Integer : NpgsqlDbType.Smallint,
                     len switch { 1 => (object)(short)v[0], 2 => BitConverter.ToInt16(v), 4 => BitConverter.ToInt32(v), 8 => BitConverter.ToInt64(v), _ => null }),
            0x68 => (NpgsqlDbType.Boolean, len == 0 ? null : v[0] != 0),
            0x6A or 0x6C => (NpgsqlDbType.Numeric, len == 0 ? null : ToDecimal(v, scale)),
            0x6D => (NpgsqlDbType.Double, len switch { 4 => (object)(double)BitConverter.ToSingle(v), 8 => BitConverter.ToDouble(v), _ => null }),
            0x6F => (NpgsqlDbType.Timestamp, len switch
            {
                8 => (object)Epoch.AddDays(BitConverter.ToInt32(v)).AddTicks((long)Math.Round(BitConverter.ToUInt32(v[4..]) * (TimeSpan.TicksPerSecond / 300.0))),
                4 => Epoch.AddDays(BitConverter.ToUInt16(v)).AddMinutes(BitConverter.ToUInt16(v[2..])),
                _ => null,
            }),
            0x24 => (NpgsqlDbType.Uuid, len == 0 ? null : new Guid(v)),
            _ => throw new NotSupportedException($"Parameter type 0x{type:X2} is not supported by this server."),
        };
        return new NpgsqlParameter { NpgsqlDbType = t, Value = val ?? DBNull.Value };
    }

    static decimal ToDecimal(ReadOnlySpan<byte> v, int scale)
    {
        var m = new byte[16];
        v[1..].CopyTo(m);
        return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), v[0] == 0, (byte)scale);
    }

    static byte[] ReadUShortLen(byte[] p, ref int pos)
    {
        int len = BitConverter.ToUInt16(p, pos);
        pos += 2;
        if (len == 0xFFFF) return null;
        pos += len;
        return p[(pos - len)..pos];
    }

    static byte[] ReadPlp(byte[] p, ref int pos)
    {
        ulong total = BitConverter.ToUInt64(p, pos);
        pos += 8;
        if (total == ulong.MaxValue) return null;
        var data = new MemoryStream();
        for (int n; (n = BitConverter.ToInt32(p, pos)) != 0; pos += n)
        {
            pos += 4;
            data.Write(p, pos, n);
        }
        pos += 4;
        return data.ToArray();
    }
    #endregion
}
