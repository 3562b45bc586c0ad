// Stand-in for SQL Server (not part of the library): the TDS side, written from the public MS-TDS documentation.
// It does only what System.Data.SqlClient needs for the library's calls; TSqlBatch runs the SQL on SQLite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Data.Sqlite;
namespace Elvetra.IOT3.SqlServer
{
    /// <summary>
    /// SQL Server替身: 接受SqlClient的连接(不加密), 每个连接一个SQLite连接
    /// </summary>
    public class TdsServer
    {
        private const int PacketSize = 4096;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };//SQL_Latin1_General_CP1_CI_AS
        private static readonly Encoding VarCharEncoding;
        private readonly TcpListener listener;
        private readonly string databaseFile;

        static TdsServer()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            VarCharEncoding = Encoding.GetEncoding(1252);
        }

        /// <summary>
        /// port为0时使用空闲端口
        /// </summary>
        public TdsServer(int port, string databaseFile)
        {
            this.listener = new TcpListener(IPAddress.Loopback, port);
            this.databaseFile = databaseFile;
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (SqliteConnection sqlite = new SqliteConnection("Data Source=" + databaseFile))
            {
                sqlite.Open();
                NetworkStream stream = client.GetStream();
                byte type;
                byte[] message;
                try
                {
                    while ((message = ReadMessage(stream, out type)) != null)
                    {
                        MemoryStream output = new MemoryStream();
                        BinaryWriter w = new BinaryWriter(output);
                        switch (type)
                        {
                            // The same fixed reply is sent whatever the client offers, declining
                            // encryption. SQL Server negotiates encryption from the client's
                            // request.
                            case 0x12://PRELOGIN: VERSION, ENCRYPTION(不支持), INSTOPT, MARS(关)
                                w.Write(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 2, 0, 0 });
                                break;
                            // The login message is never read, so any user name and password
                            // succeed here. SQL Server checks the credentials and fails the login
                            // when they are wrong.
                            case 0x10://LOGIN7: 接受任何登录
                                Token(w, 0xE3, b => { b.Write((byte)1); BVarChar(b, "master"); BVarChar(b, "master"); });
                                Token(w, 0xE3, b => { b.Write((byte)7); b.Write((byte)5); b.Write(Collation); b.Write((byte)0); });
                                Token(w, 0xAD, b => { b.Write((byte)1); b.Write(new byte[] { 0x74, 0, 0, 4 }); BVarChar(b, "Microsoft SQL Server"); b.Write(new byte[] { 15, 0, 0x07, 0xD0 }); });
                                Token(w, 0xE3, b => { b.Write((byte)4); BVarChar(b, PacketSize.ToString()); BVarChar(b, PacketSize.ToString()); });
                                Done(w, 0xFD, 0, 0, 0);
                                break;
                            case 0x01://SQL batch
                                int headers = BitConverter.ToInt32(message, 0);
                                Execute(w, sqlite, Encoding.Unicode.GetString(message, headers, message.Length - headers), new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), 0xFD);
                                break;
                            case 0x03://RPC: sp_executesql
                                Rpc(w, sqlite, message);
                                break;
                        }
                        Send(stream, output.ToArray());
                    }
                }
                catch (IOException)
                {
                    //客户端断开
                }
            }
        }

        /// <summary>
        /// sp_executesql: 第一个参数为语句, 第二个为参数声明, 其余为参数值
        /// </summary>
        private void Rpc(BinaryWriter w, SqliteConnection sqlite, byte[] message)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(message));
            r.BaseStream.Position = r.ReadInt32();
            ushort nameLength = r.ReadUInt16();
            string proc = nameLength == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "") : Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
            r.ReadUInt16();
            string statement = null;
            string missing = null;
            Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; r.BaseStream.Position < r.BaseStream.Length; i++)
            {
                string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                byte status = r.ReadByte();
                object value = ReadValue(r);
                if (i == 0)
                {
                    statement = (string)value;
                }
                else if (i > 1)
                {
                    parameters[name] = value;
                    if ((status & 0x02) != 0)
                    {
                        missing = missing ?? name;
                    }
                }
            }
            // Only sp_executesql is run in this stub. Any other procedure name gets "could not
            // find", even one that SQL Server would have and execute.
            if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                Error(w, "Could not find stored procedure '" + proc + "'.");
            }
            else if (missing != null)
            {
                Error(w, "The parameterized query expects the parameter '" + missing + "', which was not supplied.");
            }
            else
            {
                Execute(w, sqlite, statement, parameters, 0xFF);
                return;
            }
            w.Write((byte)0x79);
            w.Write(0);
            Done(w, 0xFE, 0x02, 0, 0);
        }

        /// <summary>
        /// 执行语句并写出结果集、影响行数; SQLite拒绝时写出错误
        /// </summary>
        private void Execute(BinaryWriter w, SqliteConnection sqlite, string sql, Dictionary<string, object> parameters, byte doneToken)
        {
            ushort status = 0;
            try
            {
                new TSqlBatch(sqlite, parameters).Execute(sql, (reader, verb) => WriteResult(w, reader, verb, doneToken));
            }
            catch (Exception e)
            {
                Error(w, e.Message);
                status = 0x02;
            }
            if (doneToken == 0xFF)
            {
                w.Write((byte)0x79);
                w.Write(0);
                doneToken = 0xFE;
            }
            Done(w, doneToken, status, 0, 0);
        }

        private static void WriteResult(BinaryWriter w, SqliteDataReader reader, string verb, byte doneToken)
        {
            ushort command = (ushort)(verb == "SELECT" ? 0xC1 : verb == "INSERT" ? 0xC3 : verb == "DELETE" ? 0xC4 : verb == "UPDATE" ? 0xC5 : 0);
            long rows = reader.RecordsAffected;
            if (reader.FieldCount > 0)
            {
                char[] kinds = new char[reader.FieldCount];
                w.Write((byte)0x81);
                w.Write((ushort)kinds.Length);
                for (int i = 0; i < kinds.Length; i++)
                {
                    kinds[i] = Kind(reader.GetDataTypeName(i));
                    w.Write(0);
                    w.Write((ushort)0x0001);
                    switch (kinds[i])
                    {
                        case 'i': w.Write(new byte[] { 0x26, 4 }); break;
                        case 't': w.Write(new byte[] { 0x26, 1 }); break;
                        case 'b': w.Write(new byte[] { 0x68, 1 }); break;
                        case 'd': w.Write(new byte[] { 0x6F, 8 }); break;
                        case 'f': w.Write(new byte[] { 0x6D, 8 }); break;
                        default: w.Write(new byte[] { 0xE7, 0xFF, 0xFF }); w.Write(Collation); break;
                    }
                    BVarChar(w, reader.GetName(i));
                }
                for (rows = 0; reader.Read(); rows++)
                {
                    w.Write((byte)0xD1);
                    for (int i = 0; i < kinds.Length; i++)
                    {
                        bool isNull = reader.IsDBNull(i);
                        switch (kinds[i])
                        {
                            case 's':
                                if (isNull)
                                {
                                    w.Write(ulong.MaxValue);
                                    break;
                                }
                                byte[] text = Encoding.Unicode.GetBytes(reader.GetString(i));
                                w.Write((ulong)text.Length);
                                if (text.Length > 0)
                                {
                                    w.Write(text.Length);
                                    w.Write(text);
                                }
                                w.Write(0);
                                break;
                            case 'd':
                                w.Write((byte)(isNull ? 0 : 8));
                                if (!isNull)
                                {
                                    DateTime time = reader.GetDateTime(i);
                                    w.Write((time.Date - new DateTime(1900, 1, 1)).Days);
                                    w.Write((uint)Math.Round(time.TimeOfDay.Ticks * 3 / 100000.0));
                                }
                                break;
                            case 'f':
                                w.Write((byte)(isNull ? 0 : 8));
                                if (!isNull) w.Write(reader.GetDouble(i));
                                break;
                            default:
                                int size = kinds[i] == 'i' ? 4 : 1;
                                w.Write((byte)(isNull ? 0 : size));
                                if (!isNull) w.Write(BitConverter.GetBytes(kinds[i] == 'b' ? Math.Sign(reader.GetInt64(i)) : reader.GetInt64(i)), 0, size);
                                break;
                        }
                    }
                }
            }
            Done(w, doneToken, (ushort)(command == 0 ? 0x01 : 0x11), command, rows);
        }

        /// <summary>
        /// 列的TDS类型: 按SQLite的声明类型, 表达式按第一行的值; 其余为字符串
        /// </summary>
        private static char Kind(string type)
        {
            // Columns whose declared type has none of these names are sent as Unicode text; a
            // DECIMAL column, for example, contains none of them and goes out as text. SQL Server
            // sends decimal columns with their decimal type.
            type = type.ToUpperInvariant();
            if (type.Contains("TINYINT")) return 't';
            if (type.Contains("INT")) return 'i';
            if (type.Contains("BIT")) return 'b';
            if (type.Contains("DATE")) return 'd';
            if (type.Contains("FLOAT") || type.Contains("REAL") || type.Contains("DOUBLE")) return 'f';
            return 's';
        }

        /// <summary>
        /// 读一个参数值: INTN, FLTN, DATETIMN, BITN, (N)VARCHAR(含max)
        /// </summary>
        private static object ReadValue(BinaryReader r)
        {
            // Only the listed parameter types are read in this stub, and any other type throws
            // NotSupportedException. SQL Server accepts the full range of parameter types.
            byte type = r.ReadByte();
            if (type == 0xA7 || type == 0xE7)
            {
                ushort max = r.ReadUInt16();
                r.ReadBytes(5);
                byte[] data;
                if (max == 0xFFFF)
                {
                    if (r.ReadUInt64() == ulong.MaxValue) return null;
                    MemoryStream chunks = new MemoryStream();
                    for (int length = r.ReadInt32(); length != 0; length = r.ReadInt32())
                    {
                        chunks.Write(r.ReadBytes(length));
                    }
                    data = chunks.ToArray();
                }
                else
                {
                    ushort length = r.ReadUInt16();
                    if (length == 0xFFFF) return null;
                    data = r.ReadBytes(length);
                }
                return type == 0xE7 ? Encoding.Unicode.GetString(data) : VarCharEncoding.GetString(data);
            }
            r.ReadByte();
            byte size = r.ReadByte();
            if (size == 0) return null;
            byte[] value = r.ReadBytes(size);
            switch (type)
            {
                case 0x26: return size == 1 ? value[0] : BitConverter.ToInt32(value);
                case 0x68: return (long)value[0];
                case 0x6D: return BitConverter.ToDouble(value);
                case 0x6F: return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(value)).AddTicks(BitConverter.ToUInt32(value, 4) * 100000L / 3);
                default: throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
            }
        }

        /// <summary>
        /// Every failure, SQLite's own messages included, is reported with one fixed number, state
        /// and class. SQL Server gives each error its own number.
        /// </summary>
        private static void Error(BinaryWriter w, string message)
        {
            Token(w, 0xAA, b =>
            {
                b.Write(50000);
                b.Write((byte)1);
                b.Write((byte)16);
                b.Write((ushort)message.Length);
                b.Write(Encoding.Unicode.GetBytes(message));
                BVarChar(b, "SqlServer");
                BVarChar(b, "");
                b.Write(1);
            });
        }

        private static void Done(BinaryWriter w, byte token, ushort status, ushort command, long rows)
        {
            w.Write(token);
            w.Write(status);
            w.Write(command);
            w.Write(rows);
        }

        private static void Token(BinaryWriter w, byte token, Action<BinaryWriter> body)
        {
            MemoryStream data = new MemoryStream();
            body(new BinaryWriter(data));
            w.Write(token);
            w.Write((ushort)data.Length);
            w.Write(data.ToArray());
        }

        private static void BVarChar(BinaryWriter w, string text)
        {
            w.Write((byte)text.Length);
            w.Write(Encoding.Unicode.GetBytes(text));
        }

        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            do
            {
                if (stream.ReadAtLeast(header, 8, false) < 8) return null;
                byte[] data = new byte[(header[2] << 8 | header[3]) - 8];
                stream.ReadExactly(data);
                message.Write(data);
            } while ((header[1] & 0x01) == 0);
            type = header[0];
            return message.ToArray();
        }

        private static void Send(Stream stream, byte[] data)
        {
            int offset = 0;
            byte packet = 1;
            do
            {
                int size = Math.Min(PacketSize - 8, data.Length - offset);
                byte status = (byte)(offset + size == data.Length ? 1 : 0);
                stream.Write(new byte[] { 0x04, status, (byte)((size + 8) >> 8), (byte)(size + 8), 0, 51, packet++, 0 });
                stream.Write(data, offset, size);
                offset += size;
            } while (offset < data.Length);
        }
    }
}
