// SQL Server stand-in: one client connection speaking TDS 7.4 (PRELOGIN, LOGIN7, SQL batch, attention).
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    public class TdsSession
    {
        private const byte PacketSqlBatch = 0x01;
        private const byte PacketReply = 0x04;
        private const byte PacketAttention = 0x06;
        private const byte PacketLogin7 = 0x10;
        private const byte PacketPrelogin = 0x12;

        private readonly TcpClient m_Client;
        private readonly NetworkStream m_Stream;
        private readonly DatabaseFolder m_Databases;
        private readonly string m_User;
        private readonly string m_Password;
        private int m_PacketSize = 4096;
        private BatchRunner m_Runner;

        public TdsSession(TcpClient client, DatabaseFolder databases, string user, string password)
        {
            m_Client = client;
            m_Stream = client.GetStream();
            m_Databases = databases;
            m_User = user;
            m_Password = password;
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
                        case PacketPrelogin:
                            Send(PreloginReply());
                            break;
                        case PacketLogin7:
                            if (!Login(message))
                                return;
                            break;
                        case PacketSqlBatch:
                            Send(m_Runner.Run(BatchText(message)));
                            break;
                        case PacketAttention:
                            TokenWriter attention = new TokenWriter();
                            attention.Done(TokenWriter.DoneAttention, 0, 0);
                            Send(attention.ToArray());
                            break;
                        default:
                            TokenWriter unsupported = new TokenWriter();
                            unsupported.Error(50000, 16, "The SQL Server stand-in supports SQL batches only (request type " + type + ").");
                            unsupported.Done(TokenWriter.DoneError, 0, 0);
                            Send(unsupported.ToArray());
                            break;
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                if (m_Runner != null)
                    m_Runner.Dispose();
                m_Client.Close();
            }
        }

        #region - Messages -

        /// <summary>Reads the packets of one message until the end-of-message status; null when the client closed.</summary>
        private byte[] ReadMessage(out byte type)
        {
            type = 0;
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            while (true)
            {
                if (!ReadExactly(header, 8))
                    return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadExactly(body, body.Length))
                    return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                    return message.ToArray();
            }
        }

        private bool ReadExactly(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = m_Stream.Read(buffer, read, count - read);
                if (n == 0)
                    return false;
                read += n;
            }
            return true;
        }

        /// <summary>Sends a reply split into packets of the negotiated size.</summary>
        private void Send(byte[] payload)
        {
            int max = m_PacketSize - 8;
            int offset = 0;
            byte packetId = 1;
            do
            {
                int count = Math.Min(max, payload.Length - offset);
                bool last = offset + count >= payload.Length;
                byte[] packet = new byte[count + 8];
                packet[0] = PacketReply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((count + 8) >> 8);
                packet[3] = (byte)((count + 8) & 0xFF);
                packet[6] = packetId++;
                Buffer.BlockCopy(payload, offset, packet, 8, count);
                m_Stream.Write(packet, 0, packet.Length);
                offset += count;
            }
            while (offset < payload.Length);
            m_Stream.Flush();
        }

        #endregion

        #region - Prelogin and login -

        /// <summary>
        /// The ENCRYPTION option is answered with 0x02 (not supported), so every session stays
        /// unencrypted. SQL Server supports encrypted connections, but a client that requires
        /// encryption cannot connect here.
        /// </summary>
        private static byte[] PreloginReply()
        {
            // VERSION, ENCRYPTION (not supported: no TLS), INSTOPT, THREADID, MARS, terminator
            byte[][] options =
            {
                new byte[] { 12, 0, 0x0F, 0xA0, 0, 0 },
                new byte[] { 0x02 },
                new byte[] { 0x00 },
                new byte[0],
                new byte[] { 0x00 }
            };
            int headerLength = options.Length * 5 + 1;
            MemoryStream reply = new MemoryStream();
            int offset = headerLength;
            for (int i = 0; i < options.Length; i++)
            {
                reply.WriteByte((byte)i);
                reply.WriteByte((byte)(offset >> 8));
                reply.WriteByte((byte)offset);
                reply.WriteByte((byte)(options[i].Length >> 8));
                reply.WriteByte((byte)options[i].Length);
                offset += options[i].Length;
            }
            reply.WriteByte(0xFF);
            foreach (byte[] option in options)
                reply.Write(option, 0, option.Length);
            return reply.ToArray();
        }

        private static string LoginString(byte[] login, int position, bool password = false)
        {
            int offset = BitConverter.ToUInt16(login, position);
            int length = BitConverter.ToUInt16(login, position + 2) * 2;
            byte[] text = new byte[length];
            Buffer.BlockCopy(login, offset, text, 0, length);
            if (password)
            {
                for (int i = 0; i < text.Length; i++)
                {
                    byte b = (byte)(text[i] ^ 0xA5);
                    text[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
                }
            }
            return Encoding.Unicode.GetString(text);
        }

        private bool Login(byte[] login)
        {
            int requestedSize = BitConverter.ToInt32(login, 8);
            string user = LoginString(login, 40);
            string password = LoginString(login, 44, true);
            string database = LoginString(login, 68);
            if (string.IsNullOrEmpty(database))
                database = "master";

            TokenWriter reply = new TokenWriter();
            // Only the single user and password pair given on the command line is accepted. SQL
            // Server checks them against its own logins and can also use Windows authentication.
            if (user != m_User || password != m_Password)
            {
                reply.Error(18456, 14, "Login failed for user '" + user + "'.");
                reply.Done(TokenWriter.DoneError, 0, 0);
                Send(reply.ToArray());
                return false;
            }
            if (!m_Databases.Exists(database))
            {
                reply.Error(4060, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
                reply.Error(18456, 14, "Login failed for user '" + user + "'.");
                reply.Done(TokenWriter.DoneError, 0, 0);
                Send(reply.ToArray());
                return false;
            }

            m_Runner = new BatchRunner(m_Databases, database);
            if (requestedSize >= 512 && requestedSize <= 32767)
                m_PacketSize = requestedSize;

            reply.EnvChange(1, database, "master");
            reply.EnvChangeCollation();
            reply.EnvChange(2, "us_english", string.Empty);
            reply.LoginAck();
            reply.EnvChange(4, m_PacketSize.ToString(), "4096");
            reply.Done(0, 0, 0);
            Send(reply.ToArray());
            return true;
        }

        private static string BatchText(byte[] message)
        {
            int headers = BitConverter.ToInt32(message, 0);
            if (headers < 4 || headers > message.Length)
                headers = 0;
            return Encoding.Unicode.GetString(message, headers, message.Length - headers);
        }

        #endregion
    }
}
