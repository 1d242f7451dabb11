// SQL Server stand-in: writes the TDS tokens of a reply (ENVCHANGE, LOGINACK, COLMETADATA, ROW, DONE, ERROR).
using System.Text;

namespace SqlServerStandIn
{
    public enum ColumnKind { Int, BigInt, Bit, Decimal, Float, DateTime, Text, Binary }

    public class Column
    {
        public string Name;
        public ColumnKind Kind;
        public byte Precision = 38;
        public byte Scale;
    }

    public class TokenWriter
    {
        public const ushort DoneMore = 0x0001;
        public const ushort DoneError = 0x0002;
        public const ushort DoneCount = 0x0010;
        public const ushort DoneAttention = 0x0020;

        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly DateTime BaseDate = new DateTime(1900, 1, 1);
        private readonly MemoryStream m_Stream = new MemoryStream();
        private readonly BinaryWriter m_Writer;

        public TokenWriter()
        {
            m_Writer = new BinaryWriter(m_Stream, Encoding.Unicode);
        }

        public byte[] ToArray()
        {
            m_Writer.Flush();
            return m_Stream.ToArray();
        }

        private void BVarChar(string text)
        {
            m_Writer.Write((byte)text.Length);
            m_Writer.Write(Encoding.Unicode.GetBytes(text));
        }

        private void UsVarChar(string text)
        {
            m_Writer.Write((ushort)text.Length);
            m_Writer.Write(Encoding.Unicode.GetBytes(text));
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            m_Writer.Write((byte)0xE3);
            m_Writer.Write((ushort)(3 + 2 * (newValue.Length + oldValue.Length)));
            m_Writer.Write(type);
            BVarChar(newValue);
            BVarChar(oldValue);
        }

        public void EnvChangeCollation()
        {
            m_Writer.Write((byte)0xE3);
            m_Writer.Write((ushort)(3 + Collation.Length));
            m_Writer.Write((byte)7);
            m_Writer.Write((byte)Collation.Length);
            m_Writer.Write(Collation);
            m_Writer.Write((byte)0);
        }

        public void LoginAck()
        {
            const string program = "Microsoft SQL Server";
            m_Writer.Write((byte)0xAD);
            m_Writer.Write((ushort)(1 + 4 + 1 + 2 * program.Length + 4));
            m_Writer.Write((byte)1);
            m_Writer.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            BVarChar(program);
            // The LOGINACK carries fixed version bytes, the same as the prelogin VERSION option,
            // where SQL Server reports its actual TDS and server versions.
            m_Writer.Write(new byte[] { 12, 0, 0x0F, 0xA0 });
        }

        public void Error(int number, byte severity, string message)
        {
            const string server = "TelreTia SQL Server stand-in";
            m_Writer.Write((byte)0xAA);
            m_Writer.Write((ushort)(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 4));
            m_Writer.Write(number);
            m_Writer.Write((byte)1);
            m_Writer.Write(severity);
            UsVarChar(message);
            BVarChar(server);
            BVarChar(string.Empty);
            // The procedure name is always empty and the line number always 1, where SQL Server
            // reports the line of the batch that raised the error.
            m_Writer.Write(1);
        }

        public void Done(ushort status, ushort command, long rows)
        {
            m_Writer.Write((byte)0xFD);
            m_Writer.Write(status);
            m_Writer.Write(command);
            m_Writer.Write(rows);
        }

        public void ColumnMetadata(IList<Column> columns)
        {
            m_Writer.Write((byte)0x81);
            m_Writer.Write((ushort)columns.Count);
            foreach (Column column in columns)
            {
                m_Writer.Write(0u);
                // Every column is flagged nullable whatever its definition, unlike SQL Server,
                // which clears the flag for NOT NULL columns.
                m_Writer.Write((ushort)0x0009); // nullable, updatability unknown (as SQL Server sends for a plain SELECT)
                switch (column.Kind)
                {
                    case ColumnKind.Int: m_Writer.Write((byte)0x26); m_Writer.Write((byte)4); break;
                    case ColumnKind.BigInt: m_Writer.Write((byte)0x26); m_Writer.Write((byte)8); break;
                    case ColumnKind.Bit: m_Writer.Write((byte)0x68); m_Writer.Write((byte)1); break;
                    case ColumnKind.Float: m_Writer.Write((byte)0x6D); m_Writer.Write((byte)8); break;
                    case ColumnKind.DateTime: m_Writer.Write((byte)0x6F); m_Writer.Write((byte)8); break;
                    case ColumnKind.Decimal:
                        m_Writer.Write((byte)0x6A); m_Writer.Write((byte)17);
                        m_Writer.Write(column.Precision); m_Writer.Write(column.Scale);
                        break;
                    // Text columns are always described as nvarchar(max), and binary and other
                    // kinds as varbinary(max), with values sent in PLP chunks. SQL Server
                    // describes each column with its declared type and length, such as
                    // nvarchar(50).
                    case ColumnKind.Text:
                        m_Writer.Write((byte)0xE7); m_Writer.Write((ushort)0xFFFF); m_Writer.Write(Collation);
                        break;
                    default:
                        m_Writer.Write((byte)0xA5); m_Writer.Write((ushort)0xFFFF);
                        break;
                }
                BVarChar(column.Name ?? string.Empty);
            }
        }

        public void RowStart()
        {
            m_Writer.Write((byte)0xD1);
        }

        /// <summary>Writes one value of a row; null writes the type's NULL.</summary>
        public void Value(Column column, object value)
        {
            switch (column.Kind)
            {
                case ColumnKind.Int:
                case ColumnKind.BigInt:
                    if (value == null) { m_Writer.Write((byte)0); break; }
                    if (column.Kind == ColumnKind.Int) { m_Writer.Write((byte)4); m_Writer.Write((int)Convert.ToInt64(value)); }
                    else { m_Writer.Write((byte)8); m_Writer.Write(Convert.ToInt64(value)); }
                    break;
                case ColumnKind.Bit:
                    if (value == null) { m_Writer.Write((byte)0); break; }
                    m_Writer.Write((byte)1); m_Writer.Write((byte)(Convert.ToInt64(value) != 0 ? 1 : 0));
                    break;
                case ColumnKind.Float:
                    if (value == null) { m_Writer.Write((byte)0); break; }
                    m_Writer.Write((byte)8); m_Writer.Write(Convert.ToDouble(value));
                    break;
                case ColumnKind.DateTime:
                    if (value == null) { m_Writer.Write((byte)0); break; }
                    DateTime date = (DateTime)value;
                    m_Writer.Write((byte)8);
                    m_Writer.Write((date.Date - BaseDate).Days);
                    m_Writer.Write((uint)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                case ColumnKind.Decimal:
                    if (value == null) { m_Writer.Write((byte)0); break; }
                    decimal number = Math.Round((decimal)value, column.Scale);
                    System.Numerics.BigInteger scaled = new System.Numerics.BigInteger(Math.Abs(number) * Pow10(column.Scale));
                    byte[] bytes = scaled.ToByteArray();
                    byte[] magnitude = new byte[16];
                    Buffer.BlockCopy(bytes, 0, magnitude, 0, Math.Min(16, bytes.Length));
                    m_Writer.Write((byte)17);
                    m_Writer.Write((byte)(number < 0 ? 0 : 1));
                    m_Writer.Write(magnitude);
                    break;
                default:
                    byte[] data = value == null ? null : value as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                    if (data == null) { m_Writer.Write(ulong.MaxValue); break; }
                    m_Writer.Write((ulong)data.Length);
                    if (data.Length > 0)
                    {
                        m_Writer.Write((uint)data.Length);
                        m_Writer.Write(data);
                    }
                    m_Writer.Write(0u);
                    break;
            }
        }

        private static decimal Pow10(int scale)
        {
            decimal result = 1;
            for (int i = 0; i < scale; i++)
                result *= 10;
            return result;
        }
    }
}
