using System;
using System.Linq;
using Fdi.StandIn;
using UIP.Tests.FDI;
using UIP.UI;
using UIP.VT5;
using UIP.VT5.Common;
using Xunit;
using FdiStatus = Fdi.DeviceAccess.StatusCode;

namespace UIP.Tests.VT5
{
    /// <summary>
    /// The compressibility-factor widget's operations, run as its buttons run them
    /// (WidgetController.ExecuteOperation), over the started application and the stand-in device:
    /// the AGA8 and SGERG-88 tables and the send to the device.
    /// </summary>
    public class OperationTests
    {
        // 90 % methane, 3 % nitrogen, 2 % carbon dioxide, 4 % ethane, 1 % propane.
        private static readonly double[] Composition = { 90, 3, 2, 4, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 };

        private static WidgetController OpenTable(Vt5App app)
        {
            Assert.True(app.Start());
            WidgetController config = app.OpenWidget("ConfigParametersWidget");
            Set(config, "ChooseComputeType", 1);
            Set(config, "PressureUnits", 7);        // bar
            Set(config, "TemperatureUnits", 32);    // degC
            Set(config, "flowPressGasTable_0", 10);
            Set(config, "flowPressGasTable_8", 50);
            Set(config, "flowTempGasTable_0", -10);
            Set(config, "flowTempGasTable_6", 50);
            Set(config, "StandardDensity", 0.8);
            Set(config, "StandardDensityUnits", 92); // kg/m3

            WidgetController table = app.OpenWidget("CompressibilityFactorWidget");
            for (int i = 0; i < 21; i++)
            {
                Set(table, "flowMoleFractions_" + i, Composition[i]);
            }
            Set(table, "CalorificValue", 40);
            Set(table, "ReferenceCondition", 0);
            return table;
        }

        private static void Set(WidgetController controller, string item, double value)
        {
            controller.GetItem(item).SetUserValue(value.ToString());
        }

        private static float Value(WidgetController controller, string item)
        {
            return Convert.ToSingle(controller.GetItem(item).Value);
        }

        // The table holds a factor as Update9x7TableField writes it: four decimals.
        private static float AsCell(double value)
        {
            return float.Parse(string.Format("{0:0.0000}", value));
        }

        private static byte[] BigEndianFloats(WidgetController controller, params string[] items)
        {
            return items.SelectMany(item => BitConverter.GetBytes(Value(controller, item)).Reverse()).ToArray();
        }

        private static string[] Factors()
        {
            return Enumerable.Range(0, 63).Select(i => "flowComprFactGasTable_" + (i / 7) + "_" + (i % 7)).ToArray();
        }

        [Fact]
        public void AgaFillsTheTableFromTheRangesAndEnablesTheSend()
        {
            using (Vt5App app = new Vt5App())
            {
                WidgetController table = OpenTable(app);

                Assert.True(table.ExecuteOperation("CalcAGA"));

                Assert.Equal(15f, Value(table, "flowPressGasTable_1"));
                Assert.Equal(0f, Value(table, "flowTempGasTable_1"));
                double z = 0;
                double density = 0;
                double[] fractions = Composition.Select(x => x / 100).ToArray();
                Assert.Equal(0, MVCalculation.AGA3Calc(50, 7, -10, 32, fractions, ref z, ref density));
                Assert.Equal(AsCell(z), Value(table, "flowComprFactGasTable_8_0"));
                Assert.True(table.GetControl("SendToDevice").Enabled);
            }
        }

        [Fact]
        public void ARejectedCompositionLeavesTheTableUnsentable()
        {
            using (Vt5App app = new Vt5App())
            {
                WidgetController table = OpenTable(app);
                Set(table, "flowMoleFractions_0", 80);
                table.GetControl("SendToDevice").Enabled = true;

                table.ExecuteOperation("CalcAGA");

                Assert.False(table.GetControl("SendToDevice").Enabled);
                Assert.Equal(1f, Value(table, "flowComprFactGasTable_0_0"));
            }
        }

        [Fact]
        public void SgergTakesTheCodeOfTheSelectedReferenceCondition()
        {
            using (Vt5App app = new Vt5App())
            {
                // Index 0 of the device's list: 14.7 psia and 60 F, SGERG-88 code 4.
                WidgetController table = OpenTable(app);

                Assert.True(table.ExecuteOperation("CalcGERG"));

                double z = 0;
                double density = 0;
                Assert.Equal(0, MVCalculation.GERG88Calc(50, 7, -10, 32, 4, 0.8, 92, 40, 0, 0.02, 0, ref z, ref density));
                Assert.Equal(AsCell(z), Value(table, "flowComprFactGasTable_8_0"));
                Assert.True(table.GetControl("SendToDevice").Enabled);
            }
        }

        [Fact]
        public void SendWritesTheCalculatedTableToTheDevice()
        {
            using (Vt5App app = new Vt5App())
            {
                WidgetController table = OpenTable(app);
                Set(table, "ReferenceCondition", 3);
                Assert.True(table.ExecuteOperation("CalcAGA"));

                Assert.True(table.ExecuteOperation("SendToDevice"));

                Assert.Equal(1u, app.DeviceAccess.GetValue(StandInDeviceAccess.ParameterPath("GasComputeType")).Value);
                Assert.Equal(3u, app.DeviceAccess.GetValue(StandInDeviceAccess.ParameterPath("GasRef")).Value);
                string[] moleFractions = Enumerable.Range(0, 21).Select(i => "flowMoleFractions_" + i).ToArray();
                string[] temperatures = Enumerable.Range(0, 7).Select(i => "flowTempGasTable_" + i).ToArray();
                string[] pressures = Enumerable.Range(0, 9).Select(i => "flowPressGasTable_" + i).ToArray();
                Assert.Equal(BigEndianFloats(table, moleFractions), app.DeviceAccess.GetTransfers(150).Single().Request);
                Assert.Equal(BigEndianFloats(table, temperatures), app.DeviceAccess.GetTransfers(151).Single().Request);
                Assert.Equal(BigEndianFloats(table, pressures), app.DeviceAccess.GetTransfers(152).Single().Request);
                Assert.Equal(BigEndianFloats(table, Factors()), app.DeviceAccess.GetTransfers(153).Single().Request);
                Assert.False(table.GetControl("SendToDevice").Enabled);
                Assert.False(table.IsDirty);
            }
        }

        [Fact]
        public void ASendAfterAFailedOneSendsTheNewValues()
        {
            using (Vt5App app = new Vt5App())
            {
                Helper._CloseMeRequestCallback = () => { };
                WidgetController table = OpenTable(app);
                string referencePath = StandInDeviceAccess.ParameterPath("GasRef");
                app.DeviceAccess.SetStatus(referencePath, FdiStatus.BadNotWritable);
                table.ExecuteOperation("SendToDevice");
                app.DeviceAccess.SetStatus(referencePath, FdiStatus.OKSuccess);
                Set(table, "flowMoleFractions_0", 89);
                Set(table, "flowMoleFractions_1", 4);

                table.ExecuteOperation("SendToDevice");

                Assert.Equal(BigEndianFloats(table, "flowMoleFractions_0", "flowMoleFractions_1"), app.DeviceAccess.GetTransfers(150).Last().Request.Take(8));
            }
        }

        [Fact]
        public void AFailedTableWriteStopsTheSendAndKeepsItEnabled()
        {
            FailingDevice device = null;
            using (Vt5App app = new Vt5App(hostAccess: D => device = new FailingDevice(D)))
            {
                Helper._CloseMeRequestCallback = () => { };
                WidgetController table = OpenTable(app);
                Set(table, "ReferenceCondition", 3);
                Assert.True(table.ExecuteOperation("CalcAGA"));
                // The first transfer of the send is the write of the mole fractions.
                device.FailTransfers = 1;

                table.ExecuteOperation("SendToDevice");

                Assert.True(table.GetControl("SendToDevice").Enabled);
                Assert.Null(app.DeviceAccess.GetValue(StandInDeviceAccess.ParameterPath("GasRef")));
            }
        }

        [Fact]
        public void TheErrorNoteNamesTheCodeAndItsDescription()
        {
            using (Vt5App app = new Vt5App())
            {
                WidgetController table = OpenTable(app);
                Helper helper = new Helper(table);

                string note = helper.GetDescriptor((int)ResponseCode.CALC_FRAC_SUM_OUT_RANGE);

                Assert.Contains("Response code: 24", note);
                Assert.Contains("Description: The mole fractions do not add up to 100 %.", note);
                foreach (ResponseCode code in Enum.GetValues(typeof(ResponseCode)))
                {
                    Assert.NotEqual(code.ToString(), table.ResourceProvider.GetString(code.ToString()));
                }
            }
        }
    }
}
