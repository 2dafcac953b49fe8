/*
 * Holds one field-device frame and converts it to and from bytes. Pack first computes the address
 * from the master type and device identity. It then writes 0xFF preamble bytes, the delimiter, a
 * 1- or 5-byte address, the command, the byte count, the data and an XOR checksum. Unpack walks a
 * received buffer that starts at the delimiter through a state machine and fills the same fields.
 * It takes the two status bytes from the start of the data and reports short or mismatched input
 * through CheckSumError. The Delimiter decides whether both directions use the short or the long
 * address form.
 */
using System;
using UIP.Util;

namespace UIP.FDI
{
    public class HartFrame : Core.UIPBase
    {
        #region Declarations

        /// <summary>
        /// Default number of 0xFF preamble bytes that Pack writes; Clear restores PreampleCount to
        /// it.
        /// </summary>
        private const byte _PREAMBLECOUNT = 5;

        /// <summary>
        /// Default manufacturer ID that PackAddress places in the top byte of a long address.
        /// </summary>
        private const byte _MANUFACTUREID = 31;

        /// <summary>
        /// Largest data length that fits the one-byte byte count and the byte-typed write index.
        /// </summary>
        public static readonly byte _MAXDATASIZE = 255;

        #endregion

        #region Variables

        private HartMasterType _MasterType;

        private HartFrameType _FrameType;

        private HartDelimiter _Delimiter;

        protected byte[] _Data;

        /// <summary>
        /// Holds the unpacked address, or the one Pack computed. Pack shifts it right by 8 for each
        /// byte it writes, so after Pack it holds 0 for an address that fit its 1 or 5 bytes.
        /// </summary>
        private long _Address;

        private byte _DeviceTypeCode;

        private byte _PollingAddress;

        private long _DeviceID;

        private UInt16 _Command;

        private byte _CommandDataLength;

        private byte _Status1;

        private byte _Status2;

        private byte _DataSize;

        private byte _CheckSum;

        private bool _CheckSumError;

        /// <summary>
        /// Write position in _Data for AppendBytes; being a byte, it wraps after 255.
        /// </summary>
        private byte _Index;

        private byte _PreampleCount = _PREAMBLECOUNT;
        
        private byte _ManufactureID = _MANUFACTUREID;

        /// <summary>
        /// Backs HasStatus; no other member of this class reads or sets it.
        /// </summary>
        private bool _Status;

        #endregion

        #region Properties

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public bool CheckSumError
        {
            get { return _CheckSumError; }
            set { _CheckSumError = value; }
        }

        public byte PollingAddress
        {
            get { return _PollingAddress; }
            set { _PollingAddress = value; }
        }

        public byte ManufactureID
        {
            get { return _ManufactureID; }
            set { _ManufactureID = value; }
        }

        public byte DeviceTypeCode
        {
            get { return _DeviceTypeCode; }
            set { _DeviceTypeCode = value; }
        }

        public long DeviceID
        {
            get { return _DeviceID; }
            set { _DeviceID = value; }
        }

        public HartFrameType FrameType
        {
            get { return _FrameType; }
            set { _FrameType = value; }
        }

        /// <summary>
        /// 1 byte preample indicates the start of the command and is used by the receiving device
        /// to synchronize to the frame of the transmitted command. In order to process the next byte
        /// correctly, the receiving device must recognize at least two consecutive bytes of valid
        /// preample, which means 0xFF.
        /// </summary>
        public byte PreampleCount
        {
            get { return _PreampleCount; }
            set { _PreampleCount = value; }
        }

        /// <summary>
        /// 1 byte
        /// </summary>
        public HartDelimiter Delimiter
        {
            get { return _Delimiter; }
            set { _Delimiter = value; }
        }
        
        /// <summary>
        /// 3 or 5 bytes
        /// </summary>
        public long Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        /// <summary>
        /// 1 byte
        /// </summary>
        public UInt16 Command
        {
            get { return _Command; }
            set { _Command = value; }
        }

        /// <summary>
        /// 1 byte
        /// </summary>
        public byte CommandDataLength
        {
            get { return _CommandDataLength; }
            set { _CommandDataLength = value;}
        }

        public HartMasterType MasterType
        {
            get { return _MasterType; }
            set { _MasterType = value; }
        } 

        /// <summary>
        /// Tests the top bit of the first address byte: bit 7 of a short address or bit 39 of a
        /// long one. For example, short address 0x85 gives true.
        /// </summary>
        public bool IsResponseToPrimaryMaster
        {
            get
            {
                if (!IsLongAddress)
                {
                    return ((0x80 & _Address) == 0x80);
                }

                return ((0x80L << 32 & _Address) == 0x80L << 32);
            }
        }

        /// <summary>
        /// Uses the same layout as IsResponseToPrimaryMaster but tests the next bit down (0x40);
        /// for example, short address 0x40 gives true.
        /// </summary>
        public bool IsSlaveInBurstMode
        {
            get
            {
                if (!IsLongAddress)
                {
                    return ((0x40 & _Address) == 0x40);
                }

                return ((0x40L << 32 & _Address) == 0x40L << 32);
            }
        }

        public bool IsLongAddress
        {
            get
            {
                // Only these three delimiters mean a 5-byte address; every other value, including
                // 0 after Clear, means 1 byte.
                if (_Delimiter == HartDelimiter.BurstFrameLong
                    || _Delimiter == HartDelimiter.MasterToSlaveLong
                    || _Delimiter == HartDelimiter.SlaveToMasterLong)
                    return true;

                return false;
            }
        }

        public bool HasStatus
        {
            get { return _Status; }
            set { _Status = value; }
        }

        public bool IsErrorFrame
        {
            // Any nonzero first status byte marks an error frame; Unpack sets Status1 only when
            // the data holds at least two bytes.
            get { return (_Status1 != 0);}
        }

        public byte DataSize
        {
            get { return _DataSize; }
            set { _DataSize = value; }
        }

        public byte Status1
        {
            get { return _Status1; }
            set { _Status1 = value; }
        }

        public byte Status2
        {
            get { return _Status2; }
            set { _Status2 = value; }
        }


        /// <summary>
        /// variable
        /// </summary>
        public byte[] Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        /// <summary>
        /// 1 byte
        /// </summary>
        public byte CheckSum
        {
            get { return _CheckSum; }
            set { _CheckSum = value; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor to create Hart Frame 
        /// </summary>
        public HartFrame()
        {
        }

        /// <summary>
        /// Constructor to create Hart Frame based on given frame type
        /// </summary>
        public HartFrame(HartFrameType frameType)
        {
            Guard.ArgumentNotNull(frameType, "frameType");

            _FrameType = frameType;
        }         
        #endregion

        #region Methods

        /// <summary>
        /// Method to allocate buffer to the hart frame based or size of data defined
        /// </summary>
        public void AllocDataBuffer()
        {            
            // Replaces _Data with a zeroed buffer of DataSize bytes, so DataSize must be set
            // first. _Index is not reset, so AppendBytes continues from its current position.
            _Data = new byte[(int)_DataSize];
        }

        public void AppendBytes(byte[] data)
        {
            // The length is cast to byte, so the source array must hold at most 255 bytes.
            AppendBytes(data, 0, (byte)data.Length);
        }

        public void AppendBytes(byte[] data, byte size)
        {
            AppendBytes(data, 0, size);
        }

        public void AppendBytes(byte[] data, int offset, byte size)
        {
            // _Data must already be allocated with room from _Index onward; otherwise Array.Copy
            // throws and _Index stays unchanged.
            Array.Copy(data, offset, _Data, _Index, size);

            _Index += size;
        }
        public object Clone()
        {
            // The copy gets its own array of Data bytes. PollingAddress, ManufactureID,
            // DeviceTypeCode, DeviceID, MasterType, HasStatus and the times are left at their
            // defaults in the copy.
            HartFrame hartFrame = new HartFrame();
            hartFrame._Address = _Address;
            hartFrame._CheckSum = CheckSum;
            hartFrame._Command = _Command;
            hartFrame._CommandDataLength = _CommandDataLength;
            if (_Data != null)
            {
                hartFrame._Data = (byte[])_Data.Clone();
            }
            hartFrame._DataSize = _DataSize;

            hartFrame._Delimiter = _Delimiter;
            hartFrame._FrameType = _FrameType;
            
            hartFrame._Index = _Index;
            hartFrame._PreampleCount = _PreampleCount;

            hartFrame.Status1 = Status1;
            hartFrame.Status2 = Status2;

            hartFrame.CheckSumError = CheckSumError;

            return hartFrame;
        }

        public void Clear()
        {
            // PreampleCount goes back to its default, so a Pack after Clear still writes the
            // preamble bytes. The device identity fields and MasterType are kept.
            _PreampleCount = _PREAMBLECOUNT;

            _Delimiter = 0;

            _Address = 0;
            _Command = 0;
            _CommandDataLength = 0;
            _DataSize = 0;

            _Status1 = 0;
            _Status2 = 0;

            _Data = null;
            _CheckSum = 0;

            // Resets the AppendBytes write position so a newly allocated buffer fills from the
            // start.
            _Index = 0;                       
        }

        /// <summary>
        /// Builds the address from master type and identity, ignoring any Address set before. In
        /// the long form, the top byte is 0x80 for a primary master plus ManufactureID, followed by
        /// DeviceTypeCode and then DeviceID in the low 24 bits. For example, a primary master with
        /// ManufactureID 31, DeviceTypeCode 0x10 and DeviceID 0x123456 gives 0x9F10123456.
        /// </summary>
        private void PackAddress()
        {
            _Address = 0;
            if (IsLongAddress)
            {
                if (_MasterType == HartMasterType.PrimaryMaster)
                    _Address = 0x80;

                _Address += _ManufactureID;
                _Address = _Address << 8;

                _Address |= _DeviceTypeCode;
                _Address = _Address << 24;

                // DeviceID is expected to fit in 24 bits, since higher bits would overlap the
                // device type code.
                _Address |= _DeviceID;                
            }
            else
            {
                // In the short form, the address is 0x80 for a primary master plus PollingAddress;
                // for example, polling address 5 gives 0x85.
                if (_MasterType == HartMasterType.PrimaryMaster)
                    _Address = 0x80;

                _Address += _PollingAddress;
            }
        }

        /// <summary>
        /// The buffer must not be null or empty. Fields are combined with their current values (the
        /// address is ORed in), so this suits a new or cleared frame.
        /// </summary>
        public void Unpack(byte[] commandBuffer)
        {
            Guard.CollectionNotNullOrEmpty(commandBuffer, "commandBuffer");

            HartFrameState state = HartFrameState.None;

            int j = 0;
            // The loop stops at Ready or at the end of the buffer; a buffer that ends before the
            // check byte leaves CheckSumError at its previous value.
            while (j < commandBuffer.Length && state != HartFrameState.Ready)
            {
                switch (state)
                {
                    case HartFrameState.None:
                        // Parse to Preample State
                        state = HartFrameState.Preample;

                        break;

                    // None and Preample consume no bytes, so commandBuffer[0] is read as the
                    // delimiter and any preamble must already be stripped.
                    case HartFrameState.Preample:
                        state = HartFrameState.Delimiter;
                        break;

                    case HartFrameState.Delimiter:
                        Delimiter = (HartDelimiter)commandBuffer[j];
                        j++;

                        state = HartFrameState.Address;

                        break;

                    case HartFrameState.Address:
                        // The delimiter read just before this decides the address width.
                        int addressSize = (IsLongAddress == true) ? 5 : 1;

                        // A buffer too short for the address is reported through CheckSumError,
                        // and parsing stops with the later fields unset.
                        if (commandBuffer.Length - j < addressSize)
                        {
                            CheckSumError = true;
                            return;
                        }
                       
                        // Bytes are read most significant first, in the order Pack writes them;
                        // for example, long-form bytes 9F 10 12 34 56 give 0x9F10123456.
                        Address |= commandBuffer[j];
                        j++;
                       
                        for(int count = 1;count < addressSize;count++)
                        {
                            Address <<= 8;
                            Address |= commandBuffer[j];
                            j++;                        
                        }

                        state = HartFrameState.Command;

                        break;

                    case HartFrameState.Command:
                        // Only one command byte is read here.
                        Command = commandBuffer[j];
                        j++;

                        state = HartFrameState.ByteCount;

                        break;

                    case HartFrameState.ByteCount:
                        // The byte count sizes the data; a zero count skips straight to the check
                        // byte.
                        CommandDataLength = commandBuffer[j];
                        DataSize = CommandDataLength;
                        AllocDataBuffer();
                        j++;

                        if (CommandDataLength == 0)
                        {
                            state = HartFrameState.CheckByte;
                        }
                        else
                        {
                            state = HartFrameState.Status;                        
                        }

                        break;

                    // Consumes no bytes; the status bytes are taken from the data in the Data
                    // state.
                    case HartFrameState.Status:
                        if (DataSize > 0)
                            state = HartFrameState.Data;
                        else
                        {
                            state = HartFrameState.CheckByte;
                        }

                        break;

                    case HartFrameState.Data:
                        // Data shorter than the byte count is reported through CheckSumError, and
                        // parsing stops.
                        if (commandBuffer.Length - j < DataSize)
                        {
                            CheckSumError = true;
                            return;
                        }

                        byte[] data = new byte[DataSize];
                        Array.Copy(commandBuffer, j, data, 0 ,DataSize);
                        Data = data;
                        j += DataSize;

                        // With at least two data bytes, the first two become Status1 and Status2,
                        // and they also stay in Data.
                        if (data != null && data.Length > 1)
                        {
                            _Status1 = data[0];
                            _Status2 = data[1];
                        }

                        state = HartFrameState.CheckByte;

                        break;
                   
                    case HartFrameState.CheckByte:
                        CheckSum = commandBuffer[j];

                        // The XOR covers every byte before the check byte, from the delimiter
                        // onward. For example, bytes 02 80 00 00 give 0x82, so a check byte of
                        // 0x82 clears CheckSumError.
                        byte checksum = 0;
                        for (int k = 0; k < j; k++)
                        {
                            checksum = (byte)(checksum ^ commandBuffer[k]);
                        }

                        CheckSumError = false;
                        if (checksum != CheckSum)
                        {
                            CheckSumError = true;
                        }
                        j++;

                        state = HartFrameState.Ready;
                        break;
                }
            }
        }

        /// <summary>
        /// Stores the master type, which PackAddress reads, so the computed address replaces any
        /// Address set before.
        /// </summary>
        public byte[] Pack(HartMasterType masterType)
        {
            Guard.ArgumentNotNull(masterType, "masterType");

            _MasterType = masterType;

            int bufferIndex = 0;

            // The size counts the preamble, delimiter, address (1 or 5 bytes), command, byte count
            // and check byte, plus any data. With the default 5 preamble bytes, a short address
            // and no data, this is 5+1+1+1+1+1 = 10 bytes.
            int size = _PreampleCount + 1 + (IsLongAddress == true ? 5 : 1) + 1 + 1 + 1;
            if (Data != null)
            {
                size += Data.Length;
                // Whenever Data is set, the byte count follows its length.
                CommandDataLength = (byte)Data.Length;
            }

            // A command above 0xFF takes one more byte.
            if (Command > 0xFF)
                size++;

            byte[] commandBuffer = new byte[size];

            for (; bufferIndex < _PreampleCount; bufferIndex++)
                commandBuffer[bufferIndex] = 0xFF;

            commandBuffer[bufferIndex] = (byte)_Delimiter;
            bufferIndex++;

            int addressSize = (IsLongAddress == true ? 5 : 1);

            // i starts at the last address byte and moves backward, so the most significant byte
            // comes first; for example, 0x9F10123456 is written as 9F 10 12 34 56.
            int i = bufferIndex + addressSize - 1;
            PackAddress();
            for (int count = 0; count < addressSize; count++)
            {
                commandBuffer[i] = unchecked((byte)(_Address & 0xFF));
                i--;
                _Address = _Address >> 8;

                bufferIndex++;
            }

            if (Command > 0xFF)
            {
                // Commands above 0xFF are written as 0x1F followed by the low byte of the command.
                commandBuffer[bufferIndex] = 0x1F;
                bufferIndex++;

                commandBuffer[bufferIndex] = unchecked((byte)(0xFF & Command));
                bufferIndex++;                
            }
            else
            {
                commandBuffer[bufferIndex] = unchecked((byte)Command);
                bufferIndex++;                
            }

            commandBuffer[bufferIndex] = CommandDataLength;
            bufferIndex++;

            if (Data != null)
            {
                Array.Copy(Data, 0, commandBuffer, bufferIndex, Data.Length);
            }

            // The index advances by CommandDataLength even when Data is null.
            bufferIndex += CommandDataLength;

            byte lrc = 0;
           
            int j;
            // The checksum XORs everything after the preamble, from the delimiter through the
            // data, which is the span Unpack checks when given the frame without its preamble.
            for (j = PreampleCount; j < bufferIndex; j++)
            {
                lrc = (byte)(lrc ^ commandBuffer[j]);
            }
            
            commandBuffer[bufferIndex] = lrc;
            bufferIndex++;

            return commandBuffer;
        }
   
        #endregion
    }
}
