using System;
using System.IO;
using UIP.Common;
using UIP.Core;
using Xunit;

namespace UIP.Tests
{
    /// <summary>
    /// The core's job: loading an XML configuration from the package folder into definitions.
    /// </summary>
    public class CoreConfigurationTests
    {
        private static DeviceRegistry LoadRegistry()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Data", "Package");
            return new DeviceRegistry(new UIPPackage(new AssemblyPackageInformation("UIP.Tests", "1.0.0.0", "null", folder)));
        }

        [Fact]
        public void DeviceRegistryFindsTheDefinitionWhoseVersionRangeHoldsTheDevice()
        {
            DeviceRegistryConfiguration registry = LoadRegistry().Configuration;

            Assert.Equal("MeterV4", registry.GetDeviceDefinition("96", "200", "5", "HART").Name);
            Assert.Equal("MeterV1", registry.GetDeviceDefinition("96", "200", "2", "HART").Name);
        }

        [Fact]
        public void DeviceRegistryStepsDownToAnOlderDefinitionAndGivesNullWhenNoneMatches()
        {
            DeviceRegistryConfiguration registry = LoadRegistry().Configuration;

            // Version 12 lies above every range; the lookup steps down to 9.
            Assert.Equal("MeterV4", registry.GetDeviceDefinition("96", "200", "12", "HART").Name);
            Assert.Null(registry.GetDeviceDefinition("97", "200", "5", "HART"));
        }
    }
}
