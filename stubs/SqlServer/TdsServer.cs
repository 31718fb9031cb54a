// Stand-in for Microsoft SQL Server: speaks enough TDS 7.4 for mono's SqlClient (PRELOGIN without
// encryption, LOGIN7, SQL batches, RPC sp_executesql) and runs each statement in SQLite through
// Mono.Data.Sqlite, one database file per catalogue.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServer
{
    public class TdsServer
    {
        private readonly string dataFolder;
        private readonly TcpListener listener;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private int nextSpid = 51;

        public TdsServer(string dataFolder, int port)
        {
            this.dataFolder = dataFolder;
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>
        /// The port listened on; with port 0 it is the free port the system chose.
        /// </summary>
        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (TcpClient client in clients)
                {
                    client.Close();
                }
            }
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                lock (clients)
                {
                    clients.Add(client);
                }

                Session session = new Session(this, client, Interlocked.Increment(ref nextSpid));
                Thread thread = new Thread(session.Run);
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private class Session
        {
            private const byte PacketSqlBatch = 0x01;
            private const byte PacketRpc = 0x03;
            private const byte PacketReply = 0x04;
            private const byte PacketAttention = 0x06;
            private const byte PacketLogin7 = 0x10;
            private const byte PacketPrelogin = 0x12;
            private const int MaxPacket = 4096;

            private const ushort DoneMore = 0x01;
            private const ushort DoneError = 0x02;
            private const ushort DoneCount = 0x10;
            private const ushort DoneAttention = 0x20;

            private readonly TdsServer server;
            private readonly TcpClient client;
            private readonly NetworkStream stream;
            private readonly int spid;
            private SqliteConnection database;

            public Session(TdsServer server, TcpClient client, int spid)
            {
                this.server = server;
                this.client = client;
                this.spid = spid;
                stream = client.GetStream();
            }

            public void Run()
            {
                try
                {
                    byte type;
                    byte[] message;
                    while (ReadMessage(out type, out message))
                    {
                        switch (type)
                        {
                            case PacketPrelogin:
                                Send(Prelogin());
                                break;
                            case PacketLogin7:
                                Login(message);
                                break;
                            case PacketSqlBatch:
                                int start = SkipHeaders(message);
                                Send(Execute(Encoding.Unicode.GetString(message, start, message.Length - start), null, false));
                                break;
                            case PacketRpc:
                                TdsWriter result;
                                try
                                {
                                    result = Rpc(message);
                                }
                                catch (Exception ex)
                                {
                                    result = Error(50000, ex.Message, 0xFE);
                                }

                                Send(result);
                                break;
                            case PacketAttention:
                                TdsWriter reply = new TdsWriter();
                                reply.Done(0xFD, DoneAttention, 0);
                                Send(reply);
                                break;
                            default:
                                Send(Error(50000, "Unsupported TDS message type " + type, 0xFD));
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                    // A broken connection or a malformed message ends the session.
                }
                finally
                {
                    if (database != null)
                    {
                        database.Dispose();
                    }

                    client.Close();
                    lock (server.clients)
                    {
                        server.clients.Remove(client);
                    }
                }
            }

            /// <summary>
            /// Reads the packets of one message up to the one marked end of message.
            /// </summary>
            private bool ReadMessage(out byte type, out byte[] message)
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
                    byte[] data = new byte[length - 8];
                    if (!ReadExactly(data, data.Length))
                    {
                        message = null;
                        return false;
                    }

                    body.Write(data, 0, data.Length);
                    if ((header[1] & 0x01) != 0)
                    {
                        message = body.ToArray();
                        return true;
                    }
                }
            }

            private bool ReadExactly(byte[] buffer, int count)
            {
                int read = 0;
                while (read < count)
                {
                    int n = stream.Read(buffer, read, count - read);
                    if (n == 0)
                    {
                        return false;
                    }

                    read += n;
                }

                return true;
            }

            private void Send(TdsWriter writer)
            {
                byte[] data = writer.ToArray();
                int offset = 0;
                byte packetId = 1;
                do
                {
                    int chunk = Math.Min(MaxPacket - 8, data.Length - offset);
                    bool last = offset + chunk == data.Length;
                    byte[] packet = new byte[chunk + 8];
                    packet[0] = PacketReply;
                    packet[1] = (byte)(last ? 0x01 : 0x00);
                    packet[2] = (byte)(packet.Length >> 8);
                    packet[3] = (byte)packet.Length;
                    packet[4] = (byte)(spid >> 8);
                    packet[5] = (byte)spid;
                    packet[6] = packetId++;
                    Array.Copy(data, offset, packet, 8, chunk);
                    stream.Write(packet, 0, packet.Length);
                    offset += chunk;
                }
                while (offset < data.Length);
            }

            private static TdsWriter Prelogin()
            {
                // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, then the data.
                byte[][] options =
                {
                    new byte[] { 15, 0, 0x07, 0xD0, 0, 0 },
                    new byte[] { 0x02 },
                    new byte[] { 0 },
                    new byte[] { 0, 0, 0, 0 },
                    new byte[] { 0 }
                };
                TdsWriter writer = new TdsWriter();
                int offset = options.Length * 5 + 1;
                for (int i = 0; i < options.Length; i++)
                {
                    writer.Byte((byte)i);
                    writer.UShortBigEndian(offset);
                    writer.UShortBigEndian(options[i].Length);
                    offset += options[i].Length;
                }

                writer.Byte(0xFF);
                foreach (byte[] option in options)
                {
                    writer.Bytes(option);
                }

                return writer;
            }

            /// <summary>
            /// Opens the catalogue named in LOGIN7; a catalogue with no file fails the login.
            /// </summary>
            private void Login(byte[] login)
            {
                int offset = BitConverter.ToUInt16(login, 68);
                int length = BitConverter.ToUInt16(login, 70);
                string catalog = Encoding.Unicode.GetString(login, offset, length * 2);
                string file = Path.Combine(server.dataFolder, catalog + ".db");

                if (catalog.Length == 0 || catalog.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !File.Exists(file))
                {
                    TdsWriter failed = new TdsWriter();
                    failed.Error(4060, 11, string.Format("Cannot open database \"{0}\" requested by the login. The login failed.", catalog));
                    failed.Error(18456, 14, "Login failed for user ''.");
                    failed.Done(0xFD, DoneError, 0);
                    Send(failed);
                    return;
                }

                database = new SqliteConnection("Data Source=" + file + ";Version=3");
                database.Open();

                TdsWriter writer = new TdsWriter();
                writer.EnvChange(1, catalog, "master");
                writer.CollationEnvChange();
                writer.LoginAck("Microsoft SQL Server");
                writer.Done(0xFD, 0, 0);
                Send(writer);
            }

            private static int SkipHeaders(byte[] message)
            {
                return BitConverter.ToInt32(message, 0);
            }

            /// <summary>
            /// RPC sp_executesql: the statement, the parameter list, then the typed values.
            /// </summary>
            private TdsWriter Rpc(byte[] message)
            {
                TdsReader reader = new TdsReader(message, SkipHeaders(message));
                int nameLength = reader.UShort();
                string procedure = nameLength == 0xFFFF ? (reader.UShort() == 10 ? "sp_executesql" : "?") : reader.Unicode(nameLength);
                reader.UShort();

                if (!procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    return Error(2812, "Could not find stored procedure '" + procedure + "'.", 0xFE);
                }

                List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
                while (reader.HasMore && reader.Peek() != 0xFF && reader.Peek() != 0x80)
                {
                    string name = reader.Unicode(reader.Byte());
                    reader.Byte();
                    parameters.Add(new KeyValuePair<string, object>(name, reader.Value()));
                }

                string statement = (string)parameters[0].Value;
                return Execute(statement, parameters.GetRange(Math.Min(2, parameters.Count), Math.Max(0, parameters.Count - 2)), true);
            }

            /// <summary>
            /// Runs the statement in SQLite and writes its result sets, row counts or error.
            /// </summary>
            private TdsWriter Execute(string statement, List<KeyValuePair<string, object>> parameters, bool inProcedure)
            {
                byte doneToken = inProcedure ? (byte)0xFF : (byte)0xFD;
                TdsWriter writer = new TdsWriter();
                try
                {
                    using (SqliteCommand command = new SqliteCommand(Translate(statement), database))
                    {
                        if (parameters != null)
                        {
                            foreach (KeyValuePair<string, object> parameter in parameters)
                            {
                                command.Parameters.Add(new SqliteParameter(parameter.Key, TdsReader.ToSqlite(parameter.Value)));
                            }
                        }

                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            do
                            {
                                if (reader.FieldCount > 0)
                                {
                                    int rows = writer.ResultSet(reader);
                                    writer.Done(doneToken, (ushort)(DoneMore | DoneCount), rows, 0xC1);
                                }
                            }
                            while (reader.NextResult());

                            int affected = reader.RecordsAffected;
                            writer.Done(doneToken, affected >= 0 ? DoneCount : (ushort)0, Math.Max(affected, 0));
                            if (inProcedure)
                            {
                                writer.ReturnStatus(0);
                                writer.Done(0xFE, 0, 0);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    int number = ex.Message.Contains("no such table") ? 208 : 50000;
                    return Error(number, ex.Message, inProcedure ? (byte)0xFE : (byte)0xFD);
                }

                return writer;
            }

            private static TdsWriter Error(int number, string text, byte doneToken)
            {
                TdsWriter writer = new TdsWriter();
                writer.Error(number, 16, text);
                writer.Done(doneToken, DoneError, 0);
                return writer;
            }

            /// <summary>
            /// SQL Server's catalogue view INFORMATION_SCHEMA.TABLES, answered from sqlite_master.
            /// </summary>
            private static string Translate(string statement)
            {
                return Regex.Replace(statement, @"\bINFORMATION_SCHEMA\.TABLES\b",
                    "(SELECT 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, CASE type WHEN 'view' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE " +
                    "FROM sqlite_master WHERE type IN ('table', 'view'))",
                    RegexOptions.IgnoreCase);
            }
        }
    }
}
