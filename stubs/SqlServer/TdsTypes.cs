// Stand-in for Microsoft SQL Server: reading TDS parameter values and writing TDS tokens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;

namespace SqlServer
{
    /// <summary>
    /// Reads the typed values of an RPC request.
    /// </summary>
    internal class TdsReader
    {
        internal static readonly DateTime BaseDate = new DateTime(1900, 1, 1);
        private readonly byte[] data;
        private int position;

        public TdsReader(byte[] data, int position)
        {
            this.data = data;
            this.position = position;
        }

        public bool HasMore
        {
            get { return position < data.Length; }
        }

        public byte Peek()
        {
            return data[position];
        }

        public byte Byte()
        {
            return data[position++];
        }

        public int UShort()
        {
            int value = BitConverter.ToUInt16(data, position);
            position += 2;
            return value;
        }

        public string Unicode(int characters)
        {
            string value = Encoding.Unicode.GetString(data, position, characters * 2);
            position += characters * 2;
            return value;
        }

        private byte[] Take(int count)
        {
            byte[] value = new byte[count];
            Array.Copy(data, position, value, 0, count);
            position += count;
            return value;
        }

        /// <summary>
        /// TYPE_INFO followed by the value; DBNull for a null value.
        /// </summary>
        public object Value()
        {
            byte type = Byte();
            switch (type)
            {
                case 0xE7: // NVARCHAR
                case 0xEF: // NCHAR
                case 0xA7: // VARCHAR
                case 0xAF: // CHAR
                case 0xA5: // VARBINARY
                case 0xAD: // BINARY
                    {
                        int maxLength = UShort();
                        if (type != 0xA5 && type != 0xAD)
                        {
                            Take(5);
                        }

                        byte[] bytes = maxLength == 0xFFFF ? Plp() : Sized(UShort(), 0xFFFF);
                        if (bytes == null)
                        {
                            return DBNull.Value;
                        }

                        if (type == 0xE7 || type == 0xEF)
                        {
                            return Encoding.Unicode.GetString(bytes);
                        }

                        return (type == 0xA7 || type == 0xAF) ? (object)Encoding.GetEncoding(1252).GetString(bytes) : bytes;
                    }
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x6D: // FLTN
                case 0x6F: // DATETIMN
                    {
                        Byte();
                        byte[] bytes = Sized(Byte(), 0);
                        if (bytes == null)
                        {
                            return DBNull.Value;
                        }

                        return Fixed(type, bytes);
                    }
                default:
                    throw new NotSupportedException("Unsupported parameter type 0x" + type.ToString("X2"));
            }
        }

        private object Fixed(byte type, byte[] bytes)
        {
            switch (type)
            {
                case 0x68:
                    return bytes[0] != 0;
                case 0x6D:
                    return bytes.Length == 4 ? BitConverter.ToSingle(bytes, 0) : BitConverter.ToDouble(bytes, 0);
                case 0x6F:
                    if (bytes.Length == 4)
                    {
                        return BaseDate.AddDays(BitConverter.ToUInt16(bytes, 0)).AddMinutes(BitConverter.ToUInt16(bytes, 2));
                    }

                    return BaseDate.AddDays(BitConverter.ToInt32(bytes, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(bytes, 4) * 10 / 3.0));
                default:
                    switch (bytes.Length)
                    {
                        case 1:
                            return (int)bytes[0];
                        case 2:
                            return (int)BitConverter.ToInt16(bytes, 0);
                        case 4:
                            return BitConverter.ToInt32(bytes, 0);
                        default:
                            return BitConverter.ToInt64(bytes, 0);
                    }
            }
        }

        /// <summary>
        /// The value's bytes; null when the length is the type's null length.
        /// </summary>
        private byte[] Sized(int length, int nullLength)
        {
            return length == nullLength ? null : Take(length);
        }

        private byte[] Plp()
        {
            ulong total = BitConverter.ToUInt64(data, position);
            position += 8;
            if (total == ulong.MaxValue)
            {
                return null;
            }

            MemoryStream value = new MemoryStream();
            int chunk;
            while ((chunk = BitConverter.ToInt32(data, position)) != 0)
            {
                position += 4;
                value.Write(data, position, chunk);
                position += chunk;
            }

            position += 4;
            return value.ToArray();
        }

        /// <summary>
        /// Values as SQLite stores them: dates as sortable text, bits as 0 or 1.
        /// </summary>
        public static object ToSqlite(object value)
        {
            if (value is DateTime)
            {
                DateTime date = (DateTime)value;
                return date.ToString(date.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            }

            if (value is bool)
            {
                return (bool)value ? 1 : 0;
            }

            return value;
        }
    }

    /// <summary>
    /// Builds the token stream of a reply.
    /// </summary>
    internal class TdsWriter
    {
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private readonly MemoryStream buffer = new MemoryStream();

        public byte[] ToArray()
        {
            return buffer.ToArray();
        }

        public void Byte(byte value)
        {
            buffer.WriteByte(value);
        }

        public void Bytes(byte[] value)
        {
            buffer.Write(value, 0, value.Length);
        }

        public void UShort(int value)
        {
            Bytes(BitConverter.GetBytes((ushort)value));
        }

        public void UShortBigEndian(int value)
        {
            Byte((byte)(value >> 8));
            Byte((byte)value);
        }

        public void Int(int value)
        {
            Bytes(BitConverter.GetBytes(value));
        }

        private void BVarChar(string value)
        {
            Byte((byte)value.Length);
            Bytes(Encoding.Unicode.GetBytes(value));
        }

        private void UsVarChar(string value)
        {
            UShort(value.Length);
            Bytes(Encoding.Unicode.GetBytes(value));
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Byte(0xE3);
            UShort(3 + (newValue.Length + oldValue.Length) * 2);
            Byte(type);
            BVarChar(newValue);
            BVarChar(oldValue);
        }

        public void CollationEnvChange()
        {
            Byte(0xE3);
            UShort(3 + Collation.Length);
            Byte(7);
            Byte((byte)Collation.Length);
            Bytes(Collation);
            Byte(0);
        }

        public void LoginAck(string programName)
        {
            Byte(0xAD);
            UShort(1 + 4 + 1 + programName.Length * 2 + 4);
            Byte(1);
            Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            BVarChar(programName);
            Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
        }

        public void Error(int number, byte severity, string text)
        {
            const string serverName = "localhost";
            Byte(0xAA);
            UShort(4 + 1 + 1 + 2 + text.Length * 2 + 1 + serverName.Length * 2 + 1 + 4);
            Int(number);
            Byte(1);
            Byte(severity);
            UsVarChar(text);
            BVarChar(serverName);
            BVarChar(string.Empty);
            Int(1);
        }

        /// <summary>
        /// DONE, DONEINPROC or DONEPROC; the client counts affected rows only when the command
        /// is not a SELECT (0xC1).
        /// </summary>
        public void Done(byte token, ushort status, long rowCount, int command = 0)
        {
            Byte(token);
            UShort(status);
            UShort(command);
            Bytes(BitConverter.GetBytes(rowCount));
        }

        public void ReturnStatus(int value)
        {
            Byte(0x79);
            Int(value);
        }

        /// <summary>
        /// COLMETADATA and the rows of the reader's current result set; returns the row count.
        /// A column's type is its declared type, else the type of its first value.
        /// </summary>
        public int ResultSet(SqliteDataReader reader)
        {
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[reader.FieldCount];
                for (int i = 0; i < row.Length; i++)
                {
                    row[i] = reader.IsDBNull(i) ? DBNull.Value : reader.GetValue(i);
                }

                rows.Add(row);
            }

            Type[] types = new Type[reader.FieldCount];
            for (int i = 0; i < types.Length; i++)
            {
                types[i] = reader.GetFieldType(i);
                foreach (object[] row in rows)
                {
                    if ((types[i] == null || types[i] == typeof(object)) && row[i] != DBNull.Value)
                    {
                        types[i] = row[i].GetType();
                    }
                }
            }

            Byte(0x81);
            UShort(types.Length);
            for (int i = 0; i < types.Length; i++)
            {
                Int(0);
                UShort(0x0001);
                TypeInfo(types[i]);
                BVarChar(reader.GetName(i));
            }

            foreach (object[] row in rows)
            {
                Byte(0xD1);
                for (int i = 0; i < types.Length; i++)
                {
                    Value(types[i], row[i]);
                }
            }

            return rows.Count;
        }

        private void TypeInfo(Type type)
        {
            if (type == typeof(int) || type == typeof(short) || type == typeof(byte))
            {
                Byte(0x26);
                Byte(4);
            }
            else if (type == typeof(long))
            {
                Byte(0x26);
                Byte(8);
            }
            else if (type == typeof(bool))
            {
                Byte(0x68);
                Byte(1);
            }
            else if (type == typeof(double) || type == typeof(float) || type == typeof(decimal))
            {
                Byte(0x6D);
                Byte(8);
            }
            else if (type == typeof(DateTime))
            {
                Byte(0x6F);
                Byte(8);
            }
            else if (type == typeof(byte[]))
            {
                Byte(0xA5);
                UShort(8000);
            }
            else
            {
                Byte(0xE7);
                UShort(8000);
                Bytes(Collation);
            }
        }

        private void Value(Type type, object value)
        {
            bool isNull = value == DBNull.Value;
            if (type == typeof(int) || type == typeof(short) || type == typeof(byte))
            {
                Byte((byte)(isNull ? 0 : 4));
                if (!isNull)
                {
                    Int(Convert.ToInt32(value));
                }
            }
            else if (type == typeof(long))
            {
                Byte((byte)(isNull ? 0 : 8));
                if (!isNull)
                {
                    Bytes(BitConverter.GetBytes(Convert.ToInt64(value)));
                }
            }
            else if (type == typeof(bool))
            {
                Byte((byte)(isNull ? 0 : 1));
                if (!isNull)
                {
                    Byte((byte)(Convert.ToBoolean(value) ? 1 : 0));
                }
            }
            else if (type == typeof(double) || type == typeof(float) || type == typeof(decimal))
            {
                Byte((byte)(isNull ? 0 : 8));
                if (!isNull)
                {
                    Bytes(BitConverter.GetBytes(Convert.ToDouble(value)));
                }
            }
            else if (type == typeof(DateTime))
            {
                Byte((byte)(isNull ? 0 : 8));
                if (!isNull)
                {
                    DateTime date = Convert.ToDateTime(value);
                    Int((date.Date - TdsReader.BaseDate).Days);
                    Bytes(BitConverter.GetBytes((uint)Math.Round(date.TimeOfDay.TotalMilliseconds * 3 / 10)));
                }
            }
            else
            {
                byte[] bytes = isNull ? null : (value as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture)));
                UShort(isNull ? 0xFFFF : bytes.Length);
                if (!isNull)
                {
                    Bytes(bytes);
                }
            }
        }
    }
}
