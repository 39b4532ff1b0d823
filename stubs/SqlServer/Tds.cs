// Stand-in for SQL Server: reading the typed values of RPC parameters and writing the response
// tokens (ENVCHANGE, COLMETADATA, ROW, DONE, ERROR) of the TDS protocol.
using System;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>A result column's SQL Server type: bigint, int, smallint, tinyint, bit, datetime,
    /// decimal, float, nvarchar or varbinary.</summary>
    public class ColumnType
    {
        public string Name;
        public int Length;
        public byte Precision = 38;
        public byte Scale;
        public bool Identity;
    }

    public class TdsWriter
    {
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private readonly MemoryStream ms = new MemoryStream();

        public byte[] ToArray() { return ms.ToArray(); }
        public void Byte(byte b) { ms.WriteByte(b); }
        public void Bytes(byte[] b) { ms.Write(b, 0, b.Length); }
        public void UShort(ushort v) { Bytes(BitConverter.GetBytes(v)); }
        public void UInt(uint v) { Bytes(BitConverter.GetBytes(v)); }

        private void BVarChar(string s)
        {
            Byte((byte)s.Length);
            Bytes(Encoding.Unicode.GetBytes(s));
        }

        /// <summary>ENVCHANGE; text values go as B_VARCHAR (length in characters), others as B_VARBYTE.</summary>
        public void EnvChange(byte type, byte[] newValue, byte[] oldValue, bool text)
        {
            int div = text ? 2 : 1;
            Byte(0xE3);
            UShort((ushort)(3 + newValue.Length + oldValue.Length));
            Byte(type);
            Byte((byte)(newValue.Length / div));
            Bytes(newValue);
            Byte((byte)(oldValue.Length / div));
            Bytes(oldValue);
        }

        public void Done(byte token, ushort status, ushort curCmd, long count)
        {
            Byte(token);
            UShort(status);
            UShort(curCmd);
            Bytes(BitConverter.GetBytes(count));
        }

        public void Error(string message)
        {
            byte[] text = Encoding.Unicode.GetBytes(message);
            byte[] server = Encoding.Unicode.GetBytes("SqlServerStandIn");
            Byte(0xAA);
            UShort((ushort)(4 + 1 + 1 + 2 + text.Length + 1 + server.Length + 1 + 4));
            UInt(50000);
            Byte(1);
            Byte(16);
            UShort((ushort)(text.Length / 2));
            Bytes(text);
            Byte((byte)(server.Length / 2));
            Bytes(server);
            Byte(0);
            UInt(1);
        }

        public void ColMetadata(string[] names, ColumnType[] types)
        {
            Byte(0x81);
            UShort((ushort)names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                ColumnType t = types[i];
                UInt(0);
                // nullable, updatability unknown (not read-only), identity
                UShort((ushort)(0x01 | 0x08 | (t.Identity ? 0x10 : 0)));
                // Every column is flagged nullable, and varbinary always declares 8000 bytes. Text
                // columns declare at most 4000 characters and all carry the one Collation array.
                // SQL Server reports each column's declared nullability and length, and its own
                // collation.
                switch (t.Name)
                {
                    case "bigint": Byte(0x26); Byte(8); break;
                    case "int": Byte(0x26); Byte(4); break;
                    case "smallint": Byte(0x26); Byte(2); break;
                    case "tinyint": Byte(0x26); Byte(1); break;
                    case "bit": Byte(0x68); Byte(1); break;
                    case "float": Byte(0x6D); Byte(8); break;
                    case "datetime": Byte(0x6F); Byte(8); break;
                    case "decimal": Byte(0x6A); Byte(17); Byte(t.Precision); Byte(t.Scale); break;
                    case "varbinary": Byte(0xA5); UShort(8000); break;
                    default: Byte(0xE7); UShort((ushort)(Math.Min(t.Length, 4000) * 2)); Bytes(Collation); break;
                }
                BVarChar(names[i]);
            }
        }

        public void Row(object[] values, ColumnType[] types)
        {
            Byte(0xD1);
            for (int i = 0; i < values.Length; i++)
                Value(values[i], types[i]);
        }

        private void Value(object v, ColumnType t)
        {
            bool isNull = v == null || v is DBNull;
            switch (t.Name)
            {
                case "bigint":
                case "int":
                case "smallint":
                case "tinyint":
                    int size = t.Name == "bigint" ? 8 : t.Name == "int" ? 4 : t.Name == "smallint" ? 2 : 1;
                    if (isNull) { Byte(0); break; }
                    Byte((byte)size);
                    byte[] b = BitConverter.GetBytes(Convert.ToInt64(v));
                    ms.Write(b, 0, size);
                    break;
                case "bit":
                    if (isNull) { Byte(0); break; }
                    Byte(1);
                    Byte((byte)(Convert.ToInt64(v) != 0 ? 1 : 0));
                    break;
                case "float":
                    if (isNull) { Byte(0); break; }
                    Byte(8);
                    Bytes(BitConverter.GetBytes(Convert.ToDouble(v)));
                    break;
                case "datetime":
                    DateTime? d = isNull ? null : SqlFunctions.ToDate(v);
                    if (d == null) { Byte(0); break; }
                    Byte(8);
                    TimeSpan span = d.Value - SqlFunctions.Base1900;
                    Bytes(BitConverter.GetBytes((int)Math.Floor(span.TotalDays)));
                    Bytes(BitConverter.GetBytes((uint)Math.Round((span - TimeSpan.FromDays(Math.Floor(span.TotalDays))).TotalMilliseconds * 0.3)));
                    break;
                case "decimal":
                    if (isNull) { Byte(0); break; }
                    decimal m = Math.Round(SqlFunctions.ToDecimal(v), t.Scale);
                    BigInteger unscaled = new BigInteger(Math.Abs(m) * (decimal)Math.Pow(10, t.Scale));
                    byte[] magnitude = new byte[16];
                    byte[] raw = unscaled.ToByteArray();
                    Buffer.BlockCopy(raw, 0, magnitude, 0, Math.Min(raw.Length, 16));
                    // A decimal value always goes out 17 bytes long, whatever the column's
                    // precision. SQL Server uses a shorter length for lower precisions.
                    Byte(17);
                    Byte((byte)(m < 0 ? 0 : 1));
                    Bytes(magnitude);
                    break;
                case "varbinary":
                    if (isNull) { UShort(0xFFFF); break; }
                    byte[] bytes = v as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(v));
                    UShort((ushort)bytes.Length);
                    Bytes(bytes);
                    break;
                default:
                    if (isNull) { UShort(0xFFFF); break; }
                    byte[] text = Encoding.Unicode.GetBytes(SqlFunctions.ToText(v));
                    UShort((ushort)text.Length);
                    Bytes(text);
                    break;
            }
        }
    }

    public class TdsReader
    {
        private readonly byte[] data;
        private int pos;

        public TdsReader(byte[] data_, int pos_)
        {
            data = data_;
            pos = pos_;
        }

        public bool End { get { return pos >= data.Length || data[pos] == 0xFF || data[pos] == 0x80; } }
        public byte Byte() { return data[pos++]; }
        public ushort UShort() { pos += 2; return BitConverter.ToUInt16(data, pos - 2); }
        public int Int() { pos += 4; return BitConverter.ToInt32(data, pos - 4); }

        public byte[] Take(int n)
        {
            byte[] b = new byte[n];
            Buffer.BlockCopy(data, pos, b, 0, n);
            pos += n;
            return b;
        }

        public string Chars(int n)
        {
            return Encoding.Unicode.GetString(Take(n * 2));
        }

        /// <summary>Reads a parameter's TYPE_INFO and value; NULL comes back as null.</summary>
        public object TypedValue()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x1F: return null;
                case 0x30: return (long)Byte();
                case 0x32: return (long)Byte();
                case 0x34: return (long)BitConverter.ToInt16(Take(2), 0);
                case 0x38: return (long)Int();
                case 0x7F: return BitConverter.ToInt64(Take(8), 0);
                case 0x3E: return BitConverter.ToDouble(Take(8), 0);
                case 0x3D: return DateTimeValue(8);
                case 0x26:
                case 0x68:
                case 0x6D:
                case 0x6F:
                    {
                        Byte();
                        int len = Byte();
                        if (len == 0) return null;
                        if (type == 0x6F) return DateTimeValue(len);
                        if (type == 0x6D) return len == 4 ? BitConverter.ToSingle(Take(4), 0) : BitConverter.ToDouble(Take(8), 0);
                        byte[] b = new byte[8];
                        Buffer.BlockCopy(Take(len), 0, b, 0, len);
                        long value = BitConverter.ToInt64(b, 0);
                        if (len == 2) value = (short)value;
                        if (len == 4) value = (int)value;
                        return value;
                    }
                case 0x6A:
                case 0x6C:
                    {
                        Byte();
                        Byte();
                        byte scale = Byte();
                        int len = Byte();
                        if (len == 0) return null;
                        bool positive = Byte() == 1;
                        byte[] magnitude = Take(len - 1);
                        byte[] unsigned = new byte[magnitude.Length + 1];
                        Buffer.BlockCopy(magnitude, 0, unsigned, 0, magnitude.Length);
                        decimal d = (decimal)new BigInteger(unsigned) / (decimal)Math.Pow(10, scale);
                        // Decimal and numeric parameters come back as double, so digits beyond
                        // double precision are lost. SQL Server keeps the exact decimal value.
                        return (double)(positive ? d : -d);
                    }
                case 0xE7:
                case 0xEF:
                case 0xA7:
                case 0xAF:
                case 0xA5:
                case 0xAD:
                    {
                        ushort max = UShort();
                        bool text = type != 0xA5 && type != 0xAD;
                        if (text) Take(5);
                        byte[] bytes;
                        if (max == 0xFFFF)
                            bytes = Plp();
                        else
                        {
                            ushort len = UShort();
                            bytes = len == 0xFFFF ? null : Take(len);
                        }
                        if (bytes == null) return null;
                        if (!text) return bytes;
                        // varchar and text bytes are always decoded as Latin1, whatever collation
                        // Take(5) skipped. SQL Server decodes them with the code page of that
                        // collation.
                        return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(bytes) : Encoding.Latin1.GetString(bytes);
                    }
                case 0x63:
                case 0x23:
                case 0x22:
                    {
                        Int();
                        if (type != 0x22) Take(5);
                        int len = Int();
                        if (len == -1) return null;
                        byte[] bytes = Take(len);
                        return type == 0x63 ? Encoding.Unicode.GetString(bytes) : type == 0x23 ? Encoding.Latin1.GetString(bytes) : (object)bytes;
                    }
                default:
                    // Parameter types with no case here throw, such as uniqueidentifier or
                    // datetime2. SQL Server accepts these types.
                    throw new NotSupportedException("TDS type 0x" + type.ToString("X2") + " is not supported by this stand-in");
            }
        }

        private object DateTimeValue(int len)
        {
            int days = len == 8 ? Int() : UShort();
            long ticks = len == 8 ? (uint)Int() : UShort();
            DateTime d = SqlFunctions.Base1900.AddDays(days);
            d = len == 8 ? d.AddMilliseconds(Math.Round(ticks / 0.3)) : d.AddMinutes(ticks);
            return d;
        }

        private byte[] Plp()
        {
            ulong total = BitConverter.ToUInt64(Take(8), 0);
            if (total == ulong.MaxValue) return null;
            MemoryStream ms = new MemoryStream();
            while (true)
            {
                int chunk = Int();
                if (chunk == 0) break;
                byte[] b = Take(chunk);
                ms.Write(b, 0, b.Length);
            }
            return ms.ToArray();
        }
    }
}
