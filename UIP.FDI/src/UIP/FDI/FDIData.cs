using Fdi.Frame;
using Fdi.DeviceAccess;
using UIP.Common;
using UIP.Network;
using UIP.Controls;
using UIP.Data;

namespace UIP.FDI
{
    public enum HartFrameType
    {
        Long,
        Short
    }

    /// <summary>
    /// Delimiter values combine a frame kind with the long-frame bit, so a delimiter can be tested
    /// with these masks.
    /// </summary>
    public enum HartDelimiter :
        byte
    {
        BurstFrame                = 0x01,
        MasterToSlave             = 0x02,
        SlaveToMaster             = 0x06,
        /// <summary>
        /// Sets bit 0x80 on the short value, for example 0x02 becomes 0x82.
        /// </summary>
        BurstFrameLong            = 0x01 | HartDelimiter.LongFrameMask,
        MasterToSlaveLong         = 0x02 | HartDelimiter.LongFrameMask,
        SlaveToMasterLong         = 0x06 | HartDelimiter.LongFrameMask,
        /// <summary>
        /// Masks the low three bits that carry the frame kind.
        /// </summary>
        ShortFrameMask            = 0x07,
        LongFrameMask             = 0x80
    }

    public enum HartAddressType
    {
        Short,
        Long
    }

    public enum HartMasterType
    {
        /// <summary>
        /// The primary master is 1 and the secondary master is 0, which is the reverse of the
        /// declaration order.
        /// </summary>
        PrimaryMaster       = 0x01,
        SecondaryMaster     = 0x00,
    }

    public enum HartConnectionType
    {
        NONE        = 0,
        RS_485      = 1,
        BEL_202     = 2,
        RS_485_SIM  = 3,
        BEL_202_SIM = 4
    }

    public enum HartErrorCode
    {
        NoError     = 0x00,
        READ_ERROR  = 0x01
    }

    public enum HartFrameState
    {
        None,
        /// <summary>
        /// The states follow the order of the fields in a frame, ending in Ready once the check
        /// byte has been seen.
        /// </summary>
        Preample,
        Delimiter,
        Address,
        Command,
        ByteCount,
        Status,
        Data,
        CheckByte,
        Ready
    }

    public enum ConnectionType
    {
        MODBUS_RTU = 0,
        MODBUS_ASCII = 1,
        MODBUS_SERVICE = 2,
        HART_RS485 = 3,
        HART_BEL202 = 4
    }

    public enum AccessType
    {
        Read,
        Write,
        RawRead,
        RawWrite
    }

    public enum NetworkUsageStatus
    {
        None,
        Idle,
        PrimaryMasterToSlave,
        SecondaryMasterToSlave,
        SlaveToPrimaryMaster,
        SlaveToSecondaryMaster,
        BurstToPrimaryMaster,
        BurstToSecondaryMaster
    }

}
