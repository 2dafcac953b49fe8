using System;
using System.IO;
using Fdi.DataTypes;
using Fdi.StandIn;
using UIP.Common;
using UIP.UI;
using Xunit;

namespace UIP.Tests.VT5
{
    /// <summary>
    /// The start, in the order FDIUIControl.Initialize joins the parts: resource file, data
    /// source from the device registry, device built from the FDA and UI configurations, features
    /// read (InitializeGUI's first step), then the configuration widget reading its items from the
    /// device; and the close.
    /// </summary>
    public class ApplicationStartTests
    {
        [Fact]
        public void TheApplicationStartsFromTheShippedPackage()
        {
            using (Vt5App app = new Vt5App())
            {
                Assert.Equal("Compressibility factor", app.Application.ResourceProvider.GetString("res_CompFact"));

                Assert.True(app.Start());
                app.Application.ReadFeatures();

                Assert.NotNull(app.Application.DataSource);
                WidgetDefinition configWidget = app.Device.DeviceConfiguration.GetWidgetDefinition("ConfigParametersWidget");
                LaunchWidgetDefinition launch = configWidget.GetElement("CompressibilityFactorWidget") as LaunchWidgetDefinition;
                Assert.NotNull(app.Device.DeviceConfiguration.GetWidgetDefinition(launch.Name));
            }
        }

        [Fact]
        public void AnUnknownDeviceEntryStopsTheStart()
        {
            // This registry has no entry for vendor code 31.
            using (Vt5App app = new Vt5App(Path.Combine(AppContext.BaseDirectory, "Data", "Package")))
            {
                Assert.False(app.Application.InitializeDataSource());
                Assert.Null(app.Application.DataSource);
            }
        }

        [Fact]
        public void TheConfigurationWidgetShowsTheDeviceValues()
        {
            using (Vt5App app = new Vt5App())
            {
                app.DeviceAccess.SetValue(StandInDeviceAccess.ParameterPath("P_UnitCode"), new UIntValue(7));
                app.DeviceAccess.SetValue(StandInDeviceAccess.ParameterPath("densityRef"), new FloatValue(0.8f));
                Assert.True(app.Start());

                WidgetController config = app.OpenWidget("ConfigParametersWidget");
                config.RefreshSync();

                Assert.Equal("bar", config.GetItem("PressureUnits").Text);
                Assert.Equal(0.8f, config.GetItem("StandardDensity").Value);
            }
        }

        [Fact]
        public void CloseReleasesTheChannelAndTheContainer()
        {
            Vt5App app = new Vt5App();
            Assert.True(app.Start());

            app.Application.Dispose();

            Assert.Null(app.Application.Channel);
            Assert.Null(app.Application.Container);
        }
    }
}
