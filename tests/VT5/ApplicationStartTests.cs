using System;
using System.IO;
using Fdi.DataTypes;
using Fdi.StandIn;
using UIP.Common;
using UIP.Data;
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
        public void AUnitChoiceIsWrittenToTheDeviceAtOnce()
        {
            using (Vt5App app = new Vt5App())
            {
                Assert.True(app.Start());
                WidgetController config = app.OpenWidget("ConfigParametersWidget");
                config.RefreshSync();

                // What SelectControl does with the pick: the user value, then the AutoWrite.
                DataItem units = config.GetItem("PressureUnits");
                units.SetUserValue(((EnumDataItem)units).GetEnumItem("psi"));
                Assert.True(config.GetControl("PressureUnits").Definition.AutoWrite);
                config.WriteItem(units);

                Assert.Equal(6u, app.DeviceAccess.GetValue(StandInDeviceAccess.ParameterPath("P_UnitCode")).Value);
            }
        }

        [Fact]
        public void AnEntryThatIsNoNumberIsFlagged()
        {
            using (Vt5App app = new Vt5App())
            {
                app.DeviceAccess.SetValue(StandInDeviceAccess.ParameterPath("densityRef"), new FloatValue(0.8f));
                Assert.True(app.Start());
                WidgetController config = app.OpenWidget("ConfigParametersWidget");
                config.RefreshSync();

                DataItem density = config.GetItem("StandardDensity");
                density.SetUserValue("38,5 MJ");

                Assert.True(density.IsHot);
                Assert.Equal("res_InputStringNotCorrectFormat", density["UserValue"]);

                // A number entered after it clears the flag.
                density.SetUserValue("2");
                Assert.False(density.IsInvalidData);
                Assert.Null(density["UserValue"]);
            }
        }

        [Fact]
        public void AReadTheDataSourceRefusesIsReportedBad()
        {
            using (Vt5App app = new Vt5App())
            {
                Assert.True(app.Start());
                ItemValueResultCollection results;
                DiagnosticInfoCollection diagnostics;
                // The data source throws on a read of no items.
                FDAStatusCode status = app.Device.Read(new OperationContext(), new ItemCollection(), out results, out diagnostics);

                Assert.True(FDAStatusCode.IsError(status));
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
