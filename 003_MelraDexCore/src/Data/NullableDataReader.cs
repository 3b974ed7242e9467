using System;
using System.Data;
using System.Globalization;

namespace MelraDex.Core.Data
{
    /// <summary>
    /// Wraps an <see cref="IDataReader"/> and reads columns by name. The plain getters give the
    /// type's default (0, false, empty string, DateTime.MinValue) for a NULL column; the
    /// GetNullable* getters give null. Values are converted rather than cast, so a provider that
    /// hands back another numeric type (long for int, sbyte/ulong for bit) reads the same.
    /// </summary>
    public class NullableDataReader : IDisposable
    {
        private readonly IDataReader _reader;

        /// <summary>
        /// Initializes a new instance of the <see cref="NullableDataReader"/> class.
        /// </summary>
        /// <param name="reader">The reader to wrap; it is closed when this one is disposed.</param>
        public NullableDataReader(IDataReader reader)
        {
            _reader = reader;
        }

        /// <summary>
        /// Gets the value of the named column, or null when it is NULL.
        /// </summary>
        public object this[string name]
        {
            get { return GetValue(name); }
        }

        public bool Read()
        {
            return _reader.Read();
        }

        public bool NextResult()
        {
            return _reader.NextResult();
        }

        public int GetOrdinal(string name)
        {
            return _reader.GetOrdinal(name);
        }

        public bool IsDBNull(int i)
        {
            return _reader.IsDBNull(i);
        }

        public bool IsDBNull(string name)
        {
            return _reader.IsDBNull(_reader.GetOrdinal(name));
        }

        public int GetInt32(string name)
        {
            return GetNullableInt32(name) ?? 0;
        }

        public long GetInt64(string name)
        {
            return GetNullableInt64(name) ?? 0L;
        }

        public short GetInt16(string name)
        {
            object value = GetValue(name);
            return value == null ? (short)0 : Convert.ToInt16(value, CultureInfo.InvariantCulture);
        }

        public byte GetByte(string name)
        {
            object value = GetValue(name);
            return value == null ? (byte)0 : Convert.ToByte(value, CultureInfo.InvariantCulture);
        }

        public bool GetBoolean(string name)
        {
            return GetNullableBoolean(name) ?? false;
        }

        public double GetDouble(string name)
        {
            object value = GetValue(name);
            return value == null ? 0d : Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        public decimal GetDecimal(string name)
        {
            object value = GetValue(name);
            return value == null ? 0m : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        public DateTime GetDateTime(string name)
        {
            return GetNullableDateTime(name) ?? DateTime.MinValue;
        }

        public string GetString(string name)
        {
            return GetNullableString(name) ?? string.Empty;
        }

        public int? GetNullableInt32(string name)
        {
            object value = GetValue(name);
            return value == null ? (int?)null : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public long? GetNullableInt64(string name)
        {
            object value = GetValue(name);
            return value == null ? (long?)null : Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        public bool? GetNullableBoolean(string name)
        {
            object value = GetValue(name);
            if (value == null)
            {
                return null;
            }

            // BIT columns may come back as a number or a one-byte array, depending on the provider.
            byte[] bytes = value as byte[];
            if (bytes != null)
            {
                return bytes.Length > 0 && bytes[0] != 0;
            }

            return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        public DateTime? GetNullableDateTime(string name)
        {
            object value = GetValue(name);
            return value == null ? (DateTime?)null : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
        }

        public string GetNullableString(string name)
        {
            object value = GetValue(name);
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public Guid? GetNullableGuid(string name)
        {
            object value = GetValue(name);
            if (value == null)
            {
                return null;
            }

            if (value is Guid)
            {
                return (Guid)value;
            }

            byte[] bytes = value as byte[];
            return bytes != null ? new Guid(bytes) : new Guid(value.ToString());
        }

        /// <summary>
        /// Closes and disposes the wrapped reader.
        /// </summary>
        public void Dispose()
        {
            if (_reader != null)
            {
                _reader.Dispose();
            }
        }

        /// <summary>
        /// Gets the value of the named column, or null when it is NULL.
        /// </summary>
        private object GetValue(string name)
        {
            object value = _reader[name];
            return value == DBNull.Value ? null : value;
        }
    }
}
