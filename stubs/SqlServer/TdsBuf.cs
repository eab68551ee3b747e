// Stand-in for SQL Server, used because SQL Server cannot be had here: the TDS 7.4 tokens the
// stand-in answers with (login reply, result sets, DONE, ERROR), built in memory and sent as packets.
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>Column types used in result sets (each one a TDS nullable type).</summary>
enum ColType { Int, Bit, Dec, Flt, DateTime, Guid, Str, Bin }

sealed class Column
{
    public string Name;
    public ColType Type;
    public int Size;     // bytes for Int/Flt, scale for Dec
}

sealed class TdsBuf
{
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // SQL_Latin1_General_CP1_CI_AS
    static readonly DateTime Epoch = new(1900, 1, 1);

    readonly MemoryStream ms = new();
    long lastDone = -1;

    public void B(int v) => ms.WriteByte((byte)v);
    public void U16(int v) { B(v); B(v >> 8); }
    public void I32(int v) => ms.Write(BitConverter.GetBytes(v));
    public void I64(long v) => ms.Write(BitConverter.GetBytes(v));
    public void Bytes(byte[] b) => ms.Write(b);
    public void BVar(string s) { B(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void USVar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    /// <summary>A token with a USHORT length after its type byte.</summary>
    public void Token(int type, Action body)
    {
        B(type);
        long at = ms.Position;
        U16(0);
        body();
        long end = ms.Position;
        ms.Position = at;
        U16((int)(end - at - 2));
        ms.Position = end;
    }

    public void EnvChange(int type, string now, string old) => Token(0xE3, () => { B(type); BVar(now); BVar(old); });

    /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF).</summary>
    public void Done(int token, int status, int curCmd, long rows)
    {
        B(token);
        lastDone = ms.Position;
        U16(status); U16(curCmd); I64(rows);
    }

    public void Error(int number, string message) => Token(0xAA, () =>
    {
        I32(number); B(1); B(16);
        USVar(message.Length > 4000 ? message[..4000] : message);
        BVar(""); BVar(""); I32(1);
    });

    /// <summary>Clears DONE_MORE on the last DONE of the message (adds a DONE when there is none).</summary>
    public void Finish()
    {
        if (lastDone < 0) { Done(0xFD, 0, 0, 0); return; }
        var buf = ms.GetBuffer();
        buf[lastDone] &= 0xFE;
    }

    public void Send(Stream s, int packetSize, ref byte packetId)
    {
        var data = ms.GetBuffer();
        int len = (int)ms.Length, chunk = packetSize - 8, off = 0;
        do
        {
            int n = Math.Min(chunk, len - off);
            var head = new byte[] { 0x04, (byte)(off + n == len ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, packetId++, 0 };
            s.Write(head);
            s.Write(data, off, n);
            off += n;
        } while (off < len);
        s.Flush();
    }

    #region Result sets
    public void ColMetaData(List<Column> cols)
    {
        B(0x81); U16(cols.Count);
        foreach (var c in cols)
        {
            // Every column is flagged nullable, whatever the source column was, while SQL Server
            // reports the declared nullability. The types sent are also fixed: every string as
            // nvarchar(max), every binary as varbinary(max) and every decimal with precision 38,
            // while SQL Server reports the declared type and length.
            I32(0); U16(0x0001);   // user type, flags: nullable
            switch (c.Type)
            {
                case ColType.Int: B(0x26); B(c.Size); break;
                case ColType.Bit: B(0x68); B(1); break;
                // The scale sent here comes from Describe, which takes the largest scale among the
                // returned values and caps it at 18, not the column's declared scale that SQL
                // Server would report.
                case ColType.Dec: B(0x6A); B(17); B(38); B(c.Size); break;
                case ColType.Flt: B(0x6D); B(c.Size); break;
                case ColType.DateTime: B(0x6F); B(8); break;
                case ColType.Guid: B(0x24); B(16); break;
                case ColType.Str: B(0xE7); U16(0xFFFF); Bytes(Collation); break;   // nvarchar(max)
                case ColType.Bin: B(0xA5); U16(0xFFFF); break;                     // varbinary(max)
            }
            BVar(c.Name);
        }
    }

    public void Row(List<Column> cols, object[] values)
    {
        B(0xD1);
        for (int i = 0; i < cols.Count; i++) Value(cols[i], values[i]);
    }

    void Value(Column c, object v)
    {
        if (v == null || v is DBNull)
        {
            if (c.Type is ColType.Str or ColType.Bin) I64(-1); else B(0);
            return;
        }
        switch (c.Type)
        {
            case ColType.Int:
                B(c.Size);
                Bytes(BitConverter.GetBytes(Convert.ToInt64(v))[..c.Size]);
                break;
            case ColType.Bit: B(1); B((bool)v ? 1 : 0); break;
            case ColType.Dec:
                var d = Math.Round((decimal)v, c.Size);
                var bits = decimal.GetBits(d);
                var mag = (new BigInteger((uint)bits[2]) << 64 | new BigInteger((uint)bits[1]) << 32 | (uint)bits[0])
                          * BigInteger.Pow(10, c.Size - d.Scale);
                B(17); B(d < 0 ? 0 : 1);
                var raw = mag.ToByteArray(isUnsigned: true);
                Bytes(raw); Bytes(new byte[16 - raw.Length]);
                break;
            case ColType.Flt:
                B(c.Size);
                Bytes(c.Size == 4 ? BitConverter.GetBytes((float)v) : BitConverter.GetBytes(Convert.ToDouble(v)));
                break;
            case ColType.DateTime:
                var t = (DateTime)v;
                int days = (int)(t.Date - Epoch).TotalDays;
                long ticks = (long)Math.Round((t - t.Date).Ticks * 300.0 / TimeSpan.TicksPerSecond);
                if (ticks >= 300L * 86400) { days++; ticks -= 300L * 86400; }
                B(8); I32(days); I32((int)ticks);
                break;
            case ColType.Guid: B(16); Bytes(((Guid)v).ToByteArray()); break;
            default:
                var b = v as byte[] ?? Encoding.Unicode.GetBytes(v as string ?? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                I64(b.Length);                  // PLP: total length, one chunk, terminator
                if (b.Length > 0) { I32(b.Length); Bytes(b); }
                I32(0);
                break;
        }
    }

    /// <summary>Picks the TDS type for a PostgreSQL result column (decimal scale from the buffered rows).</summary>
    public static Column Describe(string name, Type type, IEnumerable<object> values) => type switch
    {
        _ when type == typeof(short) => new Column { Name = name, Type = ColType.Int, Size = 2 },
        _ when type == typeof(int) => new Column { Name = name, Type = ColType.Int, Size = 4 },
        _ when type == typeof(long) => new Column { Name = name, Type = ColType.Int, Size = 8 },
        _ when type == typeof(bool) => new Column { Name = name, Type = ColType.Bit },
        _ when type == typeof(decimal) => new Column
        {
            Name = name, Type = ColType.Dec,
            Size = Math.Min(18, values.OfType<decimal>().Select(d => (int)d.Scale).DefaultIfEmpty(0).Max()),
        },
        _ when type == typeof(float) => new Column { Name = name, Type = ColType.Flt, Size = 4 },
        _ when type == typeof(double) => new Column { Name = name, Type = ColType.Flt, Size = 8 },
        _ when type == typeof(DateTime) => new Column { Name = name, Type = ColType.DateTime },
        _ when type == typeof(Guid) => new Column { Name = name, Type = ColType.Guid },
        _ when type == typeof(byte[]) => new Column { Name = name, Type = ColType.Bin },
        _ => new Column { Name = name, Type = ColType.Str },
    };
    #endregion
}
