// Stand-in for Microsoft SQL Server, used by the tests and examples. It speaks TDS 7.4 to
// System.Data.SqlClient (Mono's, as LINQ to SQL drives it) and hands the SQL, rewritten from
// T-SQL, to PostgreSQL through Npgsql; PostgreSQL checks the login and does the SQL work.
// Listens on 127.0.0.1, port: first argument, else SQLSTUB_PORT, else 14333.
// PostgreSQL: PGHOST (127.0.0.1; a directory means the unix socket), PGPORT (5432), the login's
// database, else PGDATABASE (szamlamester).
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
var port = int.Parse(args.Length > 0 ? args[0] : Session.Env("SQLSTUB_PORT", "14333"));
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.Error.WriteLine($"sqlserver stand-in listening on 127.0.0.1:{port}");
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(new Session(client.GetStream()).Run) { IsBackground = true }.Start();
}

// One RPC parameter: its value for Npgsql and its raw TYPE_INFO and value for echoing an
// output parameter back.
record Param(string Name, bool Output, object Value, NpgsqlDbType Type, byte[] TypeInfo, byte[] Raw);

class Session(NetworkStream net)
{
    // Hungarian_CI_AS (a Windows collation, LCID 0x040E): varchar data is in code page 1250.
    static readonly byte[] Collation = [0x0E, 0x04, 0xD0, 0x00, 0x00];
    static readonly Encoding Ansi = Encoding.GetEncoding(1250);
    const int PacketSize = 4096;
    readonly MemoryStream o = new();
    NpgsqlConnection pg;
    NpgsqlTransaction tx;
    long txId;

    public static string Env(string name, string fallback) =>
        Environment.GetEnvironmentVariable(name) is { Length: > 0 } v ? v : fallback;

    public void Run()
    {
        try
        {
            for (var closing = false; !closing;)
            {
                var (type, m) = Read();
                try
                {
                    switch (type)
                    {
                        case 0x12: Prelogin(); break;
                        case 0x10: closing = !Login(m); break;
                        case 0x01: Execute(Encoding.Unicode.GetString(m[BitConverter.ToInt32(m)..]), null); break; // past ALL_HEADERS
                        case 0x03: Rpc(m); break;
                        case 0x0E: Transaction(m); break;
                        // Only the acknowledgement is sent and nothing is cancelled, unlike SQL
                        // Server, which stops the running request. Here each request runs to its
                        // end before the next message is read.
                        case 0x06: Done(0xFD, 0x20, 0, 0); break; // attention: acknowledge
                        default: throw new NotSupportedException($"TDS request type 0x{type:X2} is not served");
                    }
                }
                catch (Exception e) when (e is not IOException)
                {
                    var text = e is PostgresException pe ? pe.MessageText : e.Message;
                    Console.Error.WriteLine($"error: {text}");
                    o.SetLength(0);
                    // Every failure goes out as error 50000, severity 16, with the PostgreSQL or
                    // exception text, where SQL Server would give each error its own number and
                    // state.
                    Error(50000, 16, text);
                    Done(0xFD, 0x02, 0, 0);
                }
                Send();
            }
        }
        catch (Exception e) when (e is IOException or EndOfStreamException) { }
        finally
        {
            pg?.Dispose();
            net.Dispose();
        }
    }

    // A message of one or more packets; the header's status bits other than end-of-message
    // (RESETCONNECTION among them) are ignored.
    (byte, byte[]) Read()
    {
        var msg = new MemoryStream();
        var h = new byte[8];
        do
        {
            net.ReadExactly(h);
            var body = new byte[(h[2] << 8 | h[3]) - 8];
            net.ReadExactly(body);
            msg.Write(body);
        } while ((h[1] & 1) == 0);
        return (h[0], msg.ToArray());
    }

    void Send()
    {
        var data = o.ToArray();
        o.SetLength(0);
        byte id = 1;
        for (var at = 0; ; at += PacketSize - 8)
        {
            var n = Math.Min(PacketSize - 8, data.Length - at);
            var last = at + n == data.Length;
            // Every packet carries 0x35 in the SPID field, whatever the connection; SQL Server
            // puts each session's own id there.
            net.Write([4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0x35, id++, 0]);
            net.Write(data, at, n);
            if (last) break;
        }
    }

    void B(params byte[] b) => o.Write(b);
    void U16(int v) => B((byte)v, (byte)(v >> 8));
    void U32(long v) => o.Write(BitConverter.GetBytes((uint)v));
    void BVar(string s) { B((byte)s.Length); B(Encoding.Unicode.GetBytes(s)); }

    // A token with a two-byte length.
    void Token(byte token, Action body)
    {
        B(token);
        var at = o.Position;
        U16(0);
        body();
        var end = o.Position;
        o.Position = at;
        U16((int)(end - at - 2));
        o.Position = end;
    }

    void Done(byte token, int status, int command, long count)
    {
        B(token);
        U16(status);
        U16(command);
        o.Write(BitConverter.GetBytes(count));
    }

    void Error(int number, byte severity, string text) => Token(0xAA, () =>
    {
        U32(number);
        B(1, severity);
        U16(text.Length);
        B(Encoding.Unicode.GetBytes(text));
        BVar("sqlstub");
        BVar("");
        U32(1);
    });

    // ENVCHANGE; unit 2 for B_VARCHAR values (length in characters), 1 for B_VARBYTE.
    void EnvChange(byte type, byte[] now, byte[] before, int unit = 1) => Token(0xE3, () =>
    {
        B(type, (byte)(now.Length / unit));
        B(now);
        B((byte)(before.Length / unit));
        B(before);
    });

    // Options VERSION, ENCRYPTION (not supported), INSTOPT, MARS (off).
    void Prelogin() => B(0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF,
                         11, 0, 0x08, 0x34, 0, 0, 2, 0, 0);

    bool Login(byte[] m)
    {
        string Field(int at) =>
            Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);
        var user = Field(40);
        // The password is obfuscated: each byte had its nibbles swapped and was XORed with 0xA5.
        var pw = m.AsSpan(BitConverter.ToUInt16(m, 44), BitConverter.ToUInt16(m, 46) * 2).ToArray()
            .Select(b => (byte)((b ^ 0xA5) >> 4 | (b ^ 0xA5) << 4)).ToArray();
        var db = Field(68) is { Length: > 0 } d ? d : Env("PGDATABASE", "szamlamester");
        try
        {
            pg = new NpgsqlConnection(new NpgsqlConnectionStringBuilder
            {
                Host = Env("PGHOST", "127.0.0.1"), Port = int.Parse(Env("PGPORT", "5432")),
                Database = db, Username = user, Password = Encoding.Unicode.GetString(pw),
            }.ConnectionString);
            pg.Open();
        }
        catch (NpgsqlException e)
        {
            Console.Error.WriteLine($"login of {user} failed: {e.Message}");
            pg = null;
            Error(18456, 14, $"Login failed for user '{user}'.");
            Done(0xFD, 0x02, 0, 0);
            return false;
        }
        EnvChange(1, Encoding.Unicode.GetBytes(db), Encoding.Unicode.GetBytes("master"), 2);
        EnvChange(7, Collation, []);
        Token(0xAD, () =>
        {
            B(1, 0x74, 0, 0, 4); // SQL_TSQL, TDS 7.4
            BVar("Microsoft SQL Server");
            B(11, 0, 0x08, 0x34); // 11.0.2100: LINQ to SQL picks its SQL Server 2008 mode
        });
        // The packet size is reported as 4096 for both the new and the old value, whatever size
        // the client asked for at login; SQL Server would agree on the size the client requested.
        EnvChange(4, Encoding.Unicode.GetBytes($"{PacketSize}"), Encoding.Unicode.GetBytes($"{PacketSize}"), 2);
        Done(0xFD, 0, 0, 0);
        return true;
    }

    void Transaction(byte[] m)
    {
        var at = BitConverter.ToInt32(m); // past ALL_HEADERS
        switch (BitConverter.ToUInt16(m, at))
        {
            case 5: // TM_BEGIN_XACT
                tx = pg.BeginTransaction();
                EnvChange(8, BitConverter.GetBytes(++txId), []);
                break;
            case 7: // TM_COMMIT_XACT
                tx.Commit();
                tx = null;
                EnvChange(9, [], BitConverter.GetBytes(txId));
                break;
            case 8: // TM_ROLLBACK_XACT
                tx?.Rollback();
                tx = null;
                EnvChange(10, [], BitConverter.GetBytes(txId));
                break;
            case var r: throw new NotSupportedException($"transaction manager request {r} is not served");
        }
        Done(0xFD, 0, 0, 0);
    }

    void Rpc(byte[] m)
    {
        var at = BitConverter.ToInt32(m); // past ALL_HEADERS
        var nameLength = BitConverter.ToUInt16(m, at);
        var proc = nameLength == 0xFFFF
            ? $"procid {BitConverter.ToUInt16(m, at + 2)}"
            : Encoding.Unicode.GetString(m, at + 2, nameLength * 2);
        at += 2 + (nameLength == 0xFFFF ? 2 : nameLength * 2) + 2; // name or ProcID, option flags
        if (proc != "procid 10" && !proc.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase))
            throw new NotSupportedException($"RPC {proc} is not served (only sp_executesql)");
        var ps = new List<Param>();
        while (at < m.Length) ps.Add(ReadParam(m, ref at));
        Execute((string)ps[0].Value, ps);
    }

    Param ReadParam(byte[] m, ref int at)
    {
        var name = Encoding.Unicode.GetString(m, at + 1, m[at] * 2);
        at += 1 + m[at] * 2;
        var output = (m[at++] & 1) != 0;
        int typeAt = at, scale = 0;
        var t = m[at++];
        switch (t)
        {
            case 0x26: case 0x68: case 0x6F: at++; break; // INTN, BITN, DATETIMN: length
            case 0x2A: scale = m[at++]; break; // DATETIME2N
            case 0x6A: case 0x6C: scale = m[at + 2]; at += 3; break; // DECIMALN, NUMERICN
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: // NVARCHAR, NCHAR, BIGVARCHAR, BIGCHAR
                if (BitConverter.ToUInt16(m, at) == 0xFFFF) throw new NotSupportedException("(max) parameters are not served");
                at += 7;
                break;
            case 0x63: case 0x23: at += 9; break; // NTEXT, TEXT (statements over 4000 characters)
            default: throw new NotSupportedException($"parameter type 0x{t:X2} is not served");
        }
        var valueAt = at;
        var text = t is 0x63 or 0x23;
        var length = text ? BitConverter.ToInt32(m, at) : t >= 0xA7 ? BitConverter.ToUInt16(m, at) : m[at];
        at += text ? 4 : t >= 0xA7 ? 2 : 1;
        var isNull = text ? length == -1 : t >= 0xA7 ? length == 0xFFFF : length == 0;
        var d = isNull ? [] : m.AsSpan(at, length).ToArray();
        at += d.Length;
        var type = t switch
        {
            0x26 => m[typeAt + 1] switch { 8 => NpgsqlDbType.Bigint, 4 => NpgsqlDbType.Integer, _ => NpgsqlDbType.Smallint },
            0x68 => NpgsqlDbType.Boolean,
            0x6F or 0x2A => NpgsqlDbType.Timestamp,
            0x6A or 0x6C => NpgsqlDbType.Numeric,
            0xEF or 0xAF => NpgsqlDbType.Char,
            _ => NpgsqlDbType.Text,
        };
        object value = isNull ? null : t switch
        {
            0x26 => length switch
            {
                1 => (short)d[0], 2 => BitConverter.ToInt16(d), 4 => BitConverter.ToInt32(d), _ => BitConverter.ToInt64(d),
            },
            0x68 => d[0] != 0,
            0x6F => new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d)) // days, 1/300 s
                .AddTicks(BitConverter.ToUInt32(d, 4) * 100000L / 3),
            0x2A => new DateTime(1, 1, 1).AddDays(d[^3] | d[^2] << 8 | d[^1] << 16) // time in 10^-scale s, days
                .AddTicks(d[..^3].Reverse().Aggregate(0L, (a, b) => a << 8 | b) * (long)Math.Pow(10, 7 - scale)),
            0x6A or 0x6C => Decimal(d, scale),
            0xA7 or 0xAF or 0x23 => Ansi.GetString(d),
            _ => Encoding.Unicode.GetString(d),
        };
        return new Param(name, output, value, type, m[typeAt..valueAt], m[valueAt..at]);
    }

    // Sign byte (1 positive), then the magnitude, little-endian.
    static decimal Decimal(byte[] d, int scale)
    {
        var mag = new byte[16];
        d.AsSpan(1).CopyTo(mag);
        return new decimal(BitConverter.ToInt32(mag), BitConverter.ToInt32(mag, 4), BitConverter.ToInt32(mag, 8),
            d[0] == 0, (byte)scale);
    }

    // T-SQL from LINQ to SQL into PostgreSQL.
    static string Rewrite(string sql)
    {
        sql = Regex.Replace(sql, @"\[([^\]]*)\]", "\"$1\"");
        // COUNT(*) is int in SQL Server, bigint in PostgreSQL.
        sql = Regex.Replace(sql, @"\bCOUNT\(\*\)", "CAST(COUNT(*) AS int)", RegexOptions.IgnoreCase);
        var top = Regex.Match(sql, @"\bTOP\s*\((\d+)\)\s*", RegexOptions.IgnoreCase);
        // Only TOP with a parenthesised number becomes LIMIT. SQL Server also accepts TOP without
        // parentheses or with an expression, and those forms pass through here unchanged.
        if (top.Success) sql = sql.Remove(top.Index, top.Length) + " LIMIT " + top.Groups[1].Value;
        var exec = Regex.Match(sql, @"^\s*EXEC(?:UTE)?\s+(?:@\w+\s*=\s*)?([\w.""]+)\s*(.*)$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        if (exec.Success)
            sql = $"SELECT * FROM {exec.Groups[1]}({Regex.Replace(exec.Groups[2].Value, @"@(\w+)\s*=\s*", "$1 => ")})";
        return sql;
    }

    // A batch (ps null) or sp_executesql (ps: statement, declarations, then the parameters).
    void Execute(string sql, List<Param> ps)
    {
        sql = Rewrite(sql);
        Console.Error.WriteLine(sql);
        using var cmd = new NpgsqlCommand(sql, pg, tx);
        foreach (var p in ps?.Skip(2) ?? [])
            if (!p.Name.Equals("@RETURN_VALUE", StringComparison.OrdinalIgnoreCase))
                cmd.Parameters.Add(new NpgsqlParameter(p.Name, p.Type) { Value = p.Value ?? DBNull.Value });
        var done = ps == null ? (byte)0xFD : (byte)0xFF; // DONE in a batch, DONEINPROC in an RPC
        using (var r = cmd.ExecuteReader())
        {
            do
            {
                if (r.FieldCount == 0) continue;
                var rows = new List<object[]>();
                while (r.Read())
                {
                    var row = new object[r.FieldCount];
                    r.GetValues(row);
                    rows.Add(row);
                }
                WriteResult(r, rows);
                Done(done, 0x11, 0xC1, rows.Count); // MORE | COUNT, SELECT
            } while (r.NextResult());
            // Npgsql tells only the rows that all DML statements changed together.
            if (r.RecordsAffected >= 0) Done(done, 0x11, 0xC5, r.RecordsAffected);
        }
        if (ps == null)
        {
            Done(0xFD, 0, 0, 0);
            return;
        }
        for (var i = 0; i < ps.Count; i++)
        {
            if (!ps[i].Output) continue;
            B(0xAC); // RETURNVALUE; the procedure's return value is always 0
            U16(i);
            BVar(ps[i].Name);
            B(1);
            U32(0);
            U16(0);
            B(ps[i].TypeInfo);
            // An output parameter is echoed back with the value it was sent with; SQL Server
            // returns the value the statement assigned to it.
            B(ps[i].Name.Equals("@RETURN_VALUE", StringComparison.OrdinalIgnoreCase) ? [4, 0, 0, 0, 0] : ps[i].Raw);
        }
        Done(0xFE, 0, 0xE0, 0);
    }

    // COLMETADATA and ROWs, typed so that SqlClient's typed getters (LINQ to SQL's reads) work.
    void WriteResult(NpgsqlDataReader r, List<object[]> rows)
    {
        var n = r.FieldCount;
        var types = new byte[n];
        var sizes = new byte[n];
        B(0x81);
        U16(n);
        for (var i = 0; i < n; i++)
        {
            U32(0);
            U16(1); // nullable
            switch (r.GetPostgresType(i).InternalName)
            {
                case "int4": B(types[i] = 0x26, sizes[i] = 4); break;
                case "int8": B(types[i] = 0x26, sizes[i] = 8); break;
                // The schema uses smallint only for SQL Server tinyint columns.
                case "int2": B(types[i] = 0x26, sizes[i] = 1); break;
                case "bool": B(types[i] = 0x68, 1); break;
                case "timestamp": case "date": B(types[i] = 0x6F, 8); break;
                // The scale of a numeric column is the largest scale among its values (they
                // carry their column's scale; function results lose the type's).
                case "numeric":
                    sizes[i] = rows.Select(v => v[i] is decimal d ? d.Scale : (byte)0).DefaultIfEmpty().Max();
                    B(types[i] = 0x6A, 17, 38, sizes[i]);
                    break;
                // Every other type, text and varchar among them, is announced as NVARCHAR, or
                // NCHAR for bpchar, of 8000 bytes with the fixed collation, and sent as UTF-16;
                // SQL Server would report the column's declared type and length.
                case var t:
                    B(types[i] = t == "bpchar" ? (byte)0xEF : (byte)0xE7);
                    U16(8000);
                    B(Collation);
                    break;
            }
            BVar(r.GetName(i));
        }
        foreach (var row in rows)
        {
            B(0xD1);
            for (var i = 0; i < n; i++)
            {
                var v = row[i] is DBNull ? null : row[i];
                switch (types[i])
                {
                    case var _ when v == null: if (types[i] >= 0xE7) U16(0xFFFF); else B(0); break;
                    case 0x26: B(sizes[i]); o.Write(BitConverter.GetBytes(Convert.ToInt64(v)), 0, sizes[i]); break;
                    case 0x68: B(1, (byte)((bool)v ? 1 : 0)); break;
                    case 0x6F:
                        var dt = v is DateOnly day ? day.ToDateTime(default) : (DateTime)v;
                        B(8);
                        U32((dt.Date - new DateTime(1900, 1, 1)).Days);
                        U32((long)Math.Round(dt.TimeOfDay.Ticks * 3 / 100000.0));
                        break;
                    case 0x6A:
                        var bits = decimal.GetBits(Math.Abs((decimal)v) + new decimal(0, 0, 0, false, sizes[i]));
                        B(17, (byte)((decimal)v < 0 ? 0 : 1));
                        foreach (var b in new[] { bits[0], bits[1], bits[2], 0 }) U32(b);
                        break;
                    default:
                        var s = Encoding.Unicode.GetBytes(v.ToString());
                        U16(s.Length);
                        B(s);
                        break;
                }
            }
        }
    }
}
