// The SQL Server stand-in. SQL Server can't be had on these machines, so this small server speaks
// enough of SQL Server's protocol (TDS 7.4) for the program's System.Data.SqlClient: it accepts
// any sign-in, and each stored procedure call (an RPC request) is called on MariaDB, which holds
// the Northwind database, with the parameter values in order as command parameters. The result
// sets, the affected row count and any error go back as TDS tokens.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using MySqlConnector;

JsonElement settings = JsonDocument.Parse(
    File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json"))).RootElement;
int port = settings.GetProperty("Port").GetInt32();
string mariaDb = settings.GetProperty("MariaDb").GetString();

TcpListener listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in listening on localhost:{port}");
while (true)
{
    TcpClient client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => new TdsSession(client, mariaDb).Run());
}

/// <summary>One client connection: reads TDS messages and answers each.</summary>
class TdsSession
{
    const int PacketSize = 4096;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    internal static readonly DateTime SqlEpoch = new DateTime(1900, 1, 1);

    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly string mariaDb;
    MySqlConnection db;

    public TdsSession(TcpClient client, string mariaDb)
    {
        this.client = client;
        this.stream = client.GetStream();
        this.mariaDb = mariaDb;
    }

    public void Run()
    {
        try
        {
            while (ReadMessage(out byte type, out byte[] message))
            {
                switch (type)
                {
                    case 0x12: // PRELOGIN: one option, ENCRYPTION, answered ENCRYPT_NOT_SUP
                        Send(new byte[] { 0x01, 0x00, 0x06, 0x00, 0x01, 0xFF, 0x02 });
                        break;
                    case 0x10: // LOGIN7: every sign-in is accepted
                        Send(LoginReply());
                        break;
                    case 0x03:
                        Send(Rpc(message));
                        break;
                    default:
                        TokenWriter error = new TokenWriter();
                        error.Error("The SQL Server stand-in runs stored procedures only.");
                        error.Done(0xFD, 0x0002, 0, 0);
                        Send(error.ToArray());
                        break;
                }
            }
        }
        catch (IOException) { }
        finally
        {
            db?.Dispose();
            client.Dispose();
        }
    }

    /// <summary>Reads the packets of one message, up to the one with the end-of-message bit.</summary>
    bool ReadMessage(out byte type, out byte[] message)
    {
        MemoryStream body = new MemoryStream();
        byte[] header = new byte[8];
        type = 0;
        while (true)
        {
            if (!ReadExactly(header, 8))
            {
                message = null;
                return false;
            }
            type = header[0];
            int length = (header[2] << 8) | header[3];
            byte[] payload = new byte[length - 8];
            if (!ReadExactly(payload, payload.Length))
                throw new IOException("connection closed inside a packet");
            body.Write(payload);
            if ((header[1] & 0x01) != 0)
            {
                message = body.ToArray();
                return true;
            }
        }
    }

    bool ReadExactly(byte[] buffer, int count)
    {
        int read = 0;
        while (read < count)
        {
            int n = stream.Read(buffer, read, count - read);
            if (n == 0)
                return false;
            read += n;
        }
        return true;
    }

    /// <summary>Sends a reply message (type 0x04) in packets of at most PacketSize bytes.</summary>
    void Send(byte[] payload)
    {
        int offset = 0;
        byte packetId = 1;
        do
        {
            int chunk = Math.Min(PacketSize - 8, payload.Length - offset);
            bool last = offset + chunk == payload.Length;
            int length = chunk + 8;
            stream.Write(new byte[] { 0x04, (byte) (last ? 0x01 : 0x00), (byte) (length >> 8),
                (byte) length, 0, 0, packetId++, 0 });
            stream.Write(payload, offset, chunk);
            offset += chunk;
        } while (offset < payload.Length);
        stream.Flush();
    }

    static byte[] LoginReply()
    {
        TokenWriter w = new TokenWriter();
        // ENVCHANGE: the collation, without which string parameters fail inside the client
        w.Byte(0xE3); w.UShort(8); w.Byte(0x07); w.Byte(5); w.Bytes(Collation); w.Byte(0);
        // LOGINACK: SQL interface, TDS 7.4, program name, program version
        string program = "TDS stand-in";
        w.Byte(0xAD); w.UShort(1 + 4 + 1 + program.Length * 2 + 4);
        w.Byte(0x01); w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        w.BVarChar(program); w.Bytes(new byte[] { 0x0B, 0x00, 0x0B, 0xB8 });
        w.Done(0xFD, 0, 0, 0);
        return w.ToArray();
    }

    /// <summary>
    /// Runs one stored procedure request on MariaDB and answers with its result sets, its
    /// affected row count and a return status, or with the error MariaDB gave.
    /// </summary>
    byte[] Rpc(byte[] message)
    {
        TdsReader r = new TdsReader(message);
        r.Skip((int) r.UInt()- 4); // ALL_HEADERS, whose first four bytes give its length
        int nameLength = r.UShort();
        if (nameLength == 0xFFFF)
            return Failure("Procedures by id are not supported.");
        string procedure = r.Chars(nameLength);
        r.UShort(); // option flags
        List<object> values = new List<object>();
        try
        {
            while (!r.End && r.Peek() != 0x80 && r.Peek() != 0xFF)
            {
                r.Chars(r.Byte()); // the parameter's name; MariaDB takes the values by position
                r.Byte(); // status
                values.Add(r.Value());
            }
        }
        catch (NotSupportedException e)
        {
            return Failure(e.Message);
        }

        // dbo.[spSelectOrder] becomes spSelectOrder
        string name = procedure.Split('.').Last().Trim('[', ']');
        if (!Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]*$"))
            return Failure("Invalid procedure name " + procedure);

        TokenWriter w = new TokenWriter();
        try
        {
            if (db == null)
            {
                db = new MySqlConnection(mariaDb);
                db.Open();
            }
            using MySqlCommand command = db.CreateCommand();
            command.CommandText = "CALL `" + name + "`(" +
                string.Join(",", values.Select((v, i) => "@p" + i)) + ")";
            for (int i = 0; i < values.Count; i++)
                command.Parameters.AddWithValue("@p" + i, values[i]);
            using MySqlDataReader reader = command.ExecuteReader();
            bool rowsReturned = false;
            do
            {
                if (reader.FieldCount == 0)
                    continue;
                rowsReturned = true;
                long rows = WriteResultSet(w, reader);
                w.Done(0xFF, 0x0011, 0xC1, rows);
            } while (reader.NextResult());
            if (!rowsReturned)
                w.Done(0xFF, 0x0011, 0xC5, Math.Max(reader.RecordsAffected, 0));
        }
        catch (MySqlException e)
        {
            return Failure(e.Message);
        }
        w.Byte(0x79); w.Int(0); // RETURNSTATUS
        w.Done(0xFE, 0, 0, 0);
        return w.ToArray();
    }

    static byte[] Failure(string text)
    {
        TokenWriter w = new TokenWriter();
        w.Error(text);
        w.Done(0xFE, 0x0002, 0, 0);
        return w.ToArray();
    }

    /// <summary>
    /// Writes COLMETADATA and a ROW for each row. Every column goes as a nullable type, since the
    /// client reads each value's encoding from the nullable flag.
    /// </summary>
    static long WriteResultSet(TokenWriter w, MySqlDataReader reader)
    {
        int count = reader.FieldCount;
        Type[] types = new Type[count];
        bool[] plp = new bool[count];
        w.Byte(0x81); w.UShort(count);
        for (int i = 0; i < count; i++)
        {
            types[i] = reader.GetFieldType(i);
            w.UInt(0); w.UShort(0x0001);
            if (types[i] == typeof(int)) { w.Byte(0x26); w.Byte(4); }
            else if (types[i] == typeof(short)) { w.Byte(0x26); w.Byte(2); }
            else if (types[i] == typeof(long)) { w.Byte(0x26); w.Byte(8); }
            else if (types[i] == typeof(DateTime)) { w.Byte(0x6F); w.Byte(8); }
            else if (types[i] == typeof(decimal)) { w.Byte(0x6E); w.Byte(8); }
            else if (types[i] == typeof(float)) { w.Byte(0x6D); w.Byte(4); }
            else if (types[i] == typeof(double)) { w.Byte(0x6D); w.Byte(8); }
            else
            {
                // Text longer than an nvarchar(4000) goes as nvarchar(max)
                types[i] = typeof(string);
                plp[i] = reader.GetDataTypeName(i).EndsWith("TEXT");
                w.Byte(0xE7); w.UShort(plp[i] ? 0xFFFF : 8000); w.Bytes(Collation);
            }
            w.BVarChar(reader.GetName(i));
        }

        long rows = 0;
        while (reader.Read())
        {
            rows++;
            w.Byte(0xD1);
            for (int i = 0; i < count; i++)
            {
                bool isNull = reader.IsDBNull(i);
                if (types[i] == typeof(string))
                {
                    byte[] text = isNull ? null : Encoding.Unicode.GetBytes(reader.GetValue(i).ToString());
                    if (plp[i])
                    {
                        w.Long(isNull ? -1 : text.Length);
                        if (isNull)
                            continue;
                        if (text.Length > 0) { w.UInt((uint) text.Length); w.Bytes(text); }
                        w.UInt(0);
                    }
                    else if (isNull)
                        w.UShort(0xFFFF);
                    else
                    {
                        w.UShort(text.Length); w.Bytes(text);
                    }
                }
                else if (isNull)
                    w.Byte(0);
                else if (types[i] == typeof(int)) { w.Byte(4); w.Int(reader.GetInt32(i)); }
                else if (types[i] == typeof(short)) { w.Byte(2); w.UShort((ushort) reader.GetInt16(i)); }
                else if (types[i] == typeof(long)) { w.Byte(8); w.Long(reader.GetInt64(i)); }
                else if (types[i] == typeof(float)) { w.Byte(4); w.Bytes(BitConverter.GetBytes(reader.GetFloat(i))); }
                else if (types[i] == typeof(double)) { w.Byte(8); w.Bytes(BitConverter.GetBytes(reader.GetDouble(i))); }
                else if (types[i] == typeof(decimal))
                {
                    long money = (long) Math.Round(reader.GetDecimal(i) * 10000m);
                    w.Byte(8); w.Int((int) (money >> 32)); w.UInt((uint) money);
                }
                else
                {
                    TimeSpan since = reader.GetDateTime(i) - SqlEpoch;
                    int days = (int) Math.Floor(since.TotalDays);
                    w.Byte(8); w.Int(days);
                    w.UInt((uint) Math.Round((since - TimeSpan.FromDays(days)).TotalMilliseconds * 0.3));
                }
            }
        }
        return rows;
    }
}

/// <summary>Reads the little-endian values of a client message.</summary>
class TdsReader
{
    readonly byte[] data;
    int position;

    public TdsReader(byte[] data) { this.data = data; }

    public bool End => position >= data.Length;
    public byte Peek() => data[position];
    public void Skip(int count) => position += count;
    public byte Byte() => data[position++];
    public ushort UShort() { ushort v = BitConverter.ToUInt16(data, position); position += 2; return v; }
    public uint UInt() { uint v = BitConverter.ToUInt32(data, position); position += 4; return v; }
    public string Chars(int count) { string s = Encoding.Unicode.GetString(data, position, count * 2); position += count * 2; return s; }

    /// <summary>Reads a parameter's TYPE_INFO and value, and gives the value (DBNull for NULL).</summary>
    public object Value()
    {
        byte type = Byte();
        switch (type)
        {
            case 0x26: // INTN
            case 0x6F: // DATETIMEN
            case 0x6E: // MONEYN
            case 0x6D: // FLTN
            case 0x68: // BITN
            {
                Byte(); // maximum length
                int length = Byte();
                if (length == 0)
                    return DBNull.Value;
                int at = position;
                position += length;
                switch (type)
                {
                    case 0x26:
                        return length == 8 ? BitConverter.ToInt64(data, at) : length == 4
                            ? BitConverter.ToInt32(data, at) : length == 2 ? BitConverter.ToInt16(data, at) : data[at];
                    case 0x6F:
                        return length == 8
                            ? TdsSession.SqlEpoch.AddDays(BitConverter.ToInt32(data, at))
                                .AddMilliseconds(Math.Round(BitConverter.ToUInt32(data, at + 4) / 0.3))
                            : TdsSession.SqlEpoch.AddDays(BitConverter.ToUInt16(data, at))
                                .AddMinutes(BitConverter.ToUInt16(data, at + 2));
                    case 0x6E:
                        return (length == 8
                            ? ((long) BitConverter.ToInt32(data, at) << 32) | BitConverter.ToUInt32(data, at + 4)
                            : BitConverter.ToInt32(data, at)) / 10000m;
                    case 0x6D:
                        return length == 8 ? BitConverter.ToDouble(data, at) : BitConverter.ToSingle(data, at);
                    default:
                        return data[at] != 0;
                }
            }
            case 0xE7: // NVARCHAR
            case 0xEF: // NCHAR
            {
                ushort maximum = UShort();
                Skip(5); // collation
                if (maximum == 0xFFFF)
                    return PlpText();
                ushort length = UShort();
                return length == 0xFFFF ? DBNull.Value : Chars(length / 2);
            }
            case 0x63: // NTEXT
            {
                UInt(); // maximum length
                Skip(5); // collation
                int length = (int) UInt();
                return length == -1 ? DBNull.Value : Chars(length / 2);
            }
            default:
                throw new NotSupportedException($"Parameter type 0x{type:X2} is not supported.");
        }
    }

    /// <summary>A partially length-prefixed (nvarchar(max)) value: chunks up to one of length 0.</summary>
    object PlpText()
    {
        ulong total = BitConverter.ToUInt64(data, position);
        position += 8;
        if (total == ulong.MaxValue)
            return DBNull.Value;
        StringBuilder text = new StringBuilder();
        for (uint chunk = UInt(); chunk != 0; chunk = UInt())
            text.Append(Chars((int) chunk / 2));
        return text.ToString();
    }
}

/// <summary>Writes the little-endian values and tokens of a reply.</summary>
class TokenWriter
{
    readonly MemoryStream buffer = new MemoryStream();

    public void Byte(byte v) => buffer.WriteByte(v);
    public void Bytes(byte[] v) => buffer.Write(v);
    public void UShort(int v) => Bytes(BitConverter.GetBytes((ushort) v));
    public void Int(int v) => Bytes(BitConverter.GetBytes(v));
    public void UInt(uint v) => Bytes(BitConverter.GetBytes(v));
    public void Long(long v) => Bytes(BitConverter.GetBytes(v));
    public void BVarChar(string s) { Byte((byte) s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public byte[] ToArray() => buffer.ToArray();

    /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF).</summary>
    public void Done(byte token, int status, int command, long count)
    {
        Byte(token); UShort(status); UShort(command); Long(count);
    }

    /// <summary>An ERROR token, which the client raises as a SqlException with this message.</summary>
    public void Error(string text)
    {
        const string server = "localhost";
        Byte(0xAA);
        UShort(4 + 1 + 1 + 2 + text.Length * 2 + 1 + server.Length * 2 + 1 + 4);
        Int(50000); Byte(1); Byte(16);
        UShort(text.Length); Bytes(Encoding.Unicode.GetBytes(text));
        BVarChar(server);
        Byte(0); // procedure name
        Int(1); // line number
    }
}
