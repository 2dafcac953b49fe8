using System;
using uFdiUIP.Core.Log;
using uFdiUIP.DataTypes;

namespace uFdiUIP.HART
{
    /// <summary>
    /// One field of a HART request or reply. Its bytes are Length bytes at Position of the data;
    /// they are converted by its data type through UIP's UIP.Core.Parameter (HART's big-endian
    /// integers and IEEE floats, packed ASCII, dates). Bitmask, the shifts, BitPosition and
    /// ProcessItemName come from the definition and are not applied to the bytes.
    /// </summary>
    public class HartParameter : Parameter
    {
        private readonly ILogger _Logger;

        public HartParameter(string name, string dataType, int length, ILogger logger)
            : base(name, dataType)
        {
            Length = length;
            _Logger = logger;
        }

        public int Length { get; private set; }

        public int Position { get; set; }

        public int Bitmask { get; set; }

        public int ShiftLeft { get; set; }

        public int ShiftRight { get; set; }

        public int BitPosition { get; set; }

        public string ProcessItemName { get; set; }

        /// <summary>
        /// Writes Value's bytes into data at Position; false, logged, when Value does not fit the
        /// field's type and length.
        /// </summary>
        public bool Pack(byte[] data)
        {
            try
            {
                Array.Copy(Field().Pack(), 0, data, Position, Length);
                return true;
            }
            catch (Exception ex)
            {
                _Logger.Exception(string.Format("HartParameter::Pack:Failed to pack {0} = {1}", Name, Value), ex, LogType.FileOnly);
                return false;
            }
        }

        /// <summary>
        /// Sets Value from the field's bytes of data; false, logged, when data is too short or the
        /// bytes do not convert.
        /// </summary>
        public bool Unpack(byte[] data)
        {
            if (data.Length < Position + Length)
            {
                _Logger.Error(string.Format("HartParameter::Unpack:{0} needs bytes {1} to {2}, the reply has {3}", Name, Position, Position + Length - 1, data.Length), LogType.FileOnly);
                return false;
            }

            try
            {
                byte[] field = new byte[Length];
                Array.Copy(data, Position, field, 0, Length);
                global::UIP.Core.Parameter converter = Field();
                converter.Unpack(field);
                Value = converter.Value;
                return true;
            }
            catch (Exception ex)
            {
                _Logger.Exception(string.Format("HartParameter::Unpack:Failed to unpack {0}", Name), ex, LogType.FileOnly);
                return false;
            }
        }

        private global::UIP.Core.Parameter Field()
        {
            return new global::UIP.Core.Parameter(Name, DataType, Length) { Value = Value };
        }
    }
}
