// Stand-in for SQL Server: one TDS connection. It reads the client's messages (PRELOGIN, LOGIN7,
// SQL batch, RPC sp_executesql, transaction manager request, attention) and answers with tokens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    public class Session
    {
        private const int PacketSize = 4096;
        private readonly TcpClient client;
        private readonly Stream stream;
        private readonly Database db;
        private byte packetId;

        public Session(TcpClient client_, string dbFile)
        {
            client = client_;
            stream = client.GetStream();
            db = new Database(dbFile);
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte type;
                    byte[] message = ReadMessage(out type);
                    if (message == null)
                        break;
                    switch (type)
                    {
                        case 0x12: Send(PreloginResponse()); break;
                        // Any login is accepted, with no check of user or password, unlike SQL
                        // Server.
                        case 0x10: Send(LoginResponse()); break;
                        case 0x01: Send(Batch(message)); break;
                        case 0x03: Send(Rpc(message)); break;
                        case 0x0E: Send(Transaction(message)); break;
                        // Attention only gets its acknowledgement: each request runs to its end
                        // before the next message is read, so nothing is cancelled.
                        case 0x06: Send(Done(0xFD, 0x20, 0, 0)); break;
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
            }
            finally
            {
                db.Dispose();
                client.Close();
            }
        }

        private byte[] ReadMessage(out byte type)
        {
            MemoryStream message = new MemoryStream();
            type = 0;
            while (true)
            {
                byte[] header = ReadExactly(8);
                if (header == null)
                    return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] body = ReadExactly(length - 8);
                if (body == null)
                    return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                    return message.ToArray();
            }
        }

        private byte[] ReadExactly(int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return buffer;
        }

        private void Send(byte[] data)
        {
            int offset = 0;
            do
            {
                int chunk = Math.Min(PacketSize - 8, data.Length - offset);
                bool last = offset + chunk >= data.Length;
                byte[] packet = new byte[chunk + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((chunk + 8) >> 8);
                packet[3] = (byte)(chunk + 8);
                packet[6] = ++packetId;
                Buffer.BlockCopy(data, offset, packet, 8, chunk);
                stream.Write(packet, 0, packet.Length);
                offset += chunk;
            } while (offset < data.Length);
            stream.Flush();
        }

        private static byte[] PreloginResponse()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS
            byte[][] options = { new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            MemoryStream ms = new MemoryStream();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                ms.WriteByte((byte)i);
                ms.WriteByte((byte)(offset >> 8));
                ms.WriteByte((byte)offset);
                ms.WriteByte(0);
                ms.WriteByte((byte)options[i].Length);
                offset += options[i].Length;
            }
            ms.WriteByte(0xFF);
            foreach (byte[] option in options)
                ms.Write(option, 0, option.Length);
            return ms.ToArray();
        }

        private static byte[] LoginResponse()
        {
            TdsWriter w = new TdsWriter();
            // The database is always named miniERP here, whatever database the login asks for,
            // while SQL Server switches to the one requested.
            w.EnvChange(1, Encoding.Unicode.GetBytes("miniERP"), new byte[0], true);
            w.EnvChange(7, TdsWriter.Collation, new byte[0], false);
            w.EnvChange(4, Encoding.Unicode.GetBytes(PacketSize.ToString()), Encoding.Unicode.GetBytes(PacketSize.ToString()), true);
            // LOGINACK: interface SQL, TDS 7.4, program name and version
            byte[] name = Encoding.Unicode.GetBytes("Microsoft SQL Server");
            w.Byte(0xAD);
            w.UShort((ushort)(1 + 4 + 1 + name.Length + 4));
            w.Byte(1);
            w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            w.Byte((byte)(name.Length / 2));
            w.Bytes(name);
            w.Bytes(new byte[] { 11, 0, 0x0C, 0x38 });
            w.Done(0xFD, 0, 0, 0);
            return w.ToArray();
        }

        private static byte[] Done(byte token, ushort status, ushort curCmd, long count)
        {
            TdsWriter w = new TdsWriter();
            w.Done(token, status, curCmd, count);
            return w.ToArray();
        }

        private static int SkipAllHeaders(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }

        private byte[] Batch(byte[] message)
        {
            int start = SkipAllHeaders(message);
            string text = Encoding.Unicode.GetString(message, start, message.Length - start);
            TdsWriter w = new TdsWriter();
            db.Execute(text, new Dictionary<string, object>(), w, false);
            return w.ToArray();
        }

        private byte[] Rpc(byte[] message)
        {
            TdsReader r = new TdsReader(message, SkipAllHeaders(message));
            ushort nameLength = r.UShort();
            if (nameLength == 0xFFFF)
                r.UShort();
            else
                r.Chars(nameLength);
            r.UShort();
            List<object> values = new List<object>();
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            while (!r.End)
            {
                // Output parameters never get a value back, whereas SQL Server returns them as
                // RETURNVALUE tokens.
                string name = r.Chars(r.Byte());
                r.Byte();
                object value = r.TypedValue();
                values.Add(value);
                if (values.Count > 2)
                    parameters[name] = value;
            }
            TdsWriter w = new TdsWriter();
            db.Execute(Convert.ToString(values[0]), parameters, w, true);
            return w.ToArray();
        }

        private byte[] Transaction(byte[] message)
        {
            TdsReader r = new TdsReader(message, SkipAllHeaders(message));
            ushort request = r.UShort();
            TdsWriter w = new TdsWriter();
            byte[] descriptor = BitConverter.GetBytes(1L);
            try
            {
                if (request == 5)
                {
                    db.Run("BEGIN");
                    w.EnvChange(8, descriptor, new byte[0], false);
                }
                else if (request == 7)
                {
                    db.Run("COMMIT");
                    w.EnvChange(9, new byte[0], descriptor, false);
                }
                else if (request == 8)
                {
                    db.Run("ROLLBACK");
                    w.EnvChange(10, new byte[0], descriptor, false);
                }
                // Requests other than begin, commit and rollback, such as a save point, are
                // answered as done with nothing done, where SQL Server acts on them.
                w.Done(0xFD, 0, 0, 0);
            }
            catch (Exception ex)
            {
                w.Error(ex.Message);
                w.Done(0xFD, 0x02, 0, 0);
            }
            return w.ToArray();
        }
    }
}
