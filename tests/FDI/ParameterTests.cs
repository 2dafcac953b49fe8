using System;
using UIP.Core;
using Xunit;

namespace UIP.Tests.FDI
{
    /// <summary>
    /// Parameter packs and unpacks the fields of HART commands: big-endian, IEEE 754 floats,
    /// packed ASCII, HART dates.
    /// </summary>
    public class ParameterTests
    {
        private static void AssertRoundTrip(string dataType, object value, params byte[] bytes)
        {
            Parameter packer = new Parameter("p", dataType, bytes.Length) { Value = value };
            Assert.Equal(bytes, packer.Pack());

            Parameter unpacker = new Parameter("p", dataType, bytes.Length);
            unpacker.Unpack(bytes);
            Assert.Equal(value, unpacker.Value);
        }

        [Fact]
        public void FieldsPackAsHartSendsThemAndUnpackToTheirType()
        {
            AssertRoundTrip("Float", 15.5f, 0x41, 0x78, 0x00, 0x00);
            AssertRoundTrip("Int16", (short)-2, 0xFF, 0xFE);
            AssertRoundTrip("UInt24", 0x010203u, 0x01, 0x02, 0x03);
            AssertRoundTrip("Packed", "ABCD", 0x04, 0x20, 0xC4);
            AssertRoundTrip("Date", new DateTime(2024, 5, 17), 17, 5, 124);
        }

        [Fact]
        public void AValueTooLargeForItsBytesIsRefused()
        {
            Assert.Throws<OverflowException>(() => new Parameter("p", "UInt8", 1) { Value = 256 }.Pack());
            Assert.Throws<OverflowException>(() => new Parameter("p", "Int8", 1) { Value = -129 }.Pack());
        }
    }
}
