using System;
using System.IO;
using System.Linq;
using System.Threading;
using Fdi.DeviceAccess;
using Fdi.StandIn;
using UIP.Common;
using UIP.Data;
using UIP.FDI;
using Xunit;
using FloatValue = Fdi.DataTypes.FloatValue;
using FdiStatus = Fdi.DeviceAccess.StatusCode;

namespace UIP.Tests.FDI
{
    /// <summary>
    /// FDIDataSource over FDIChannelMaster over the stand-in device, joined as
    /// ApplicationViewModel.InitializeDataSource joins them, with tests/Data/FDI/DDConfiguration.xml.
    /// </summary>
    public class FdiDataSourceTests
    {
        private static readonly string ComputeTypePath = StandInDeviceAccess.ParameterPath("compute_type");

        private sealed class FdiStack : IDisposable
        {
            public readonly StandInDeviceAccess Device = new StandInDeviceAccess();
            public readonly FDIDataSource DataSource;

            public FdiStack(IDeviceAccess deviceAccess = null)
            {
                FDIChannelMaster channel = new FDIChannelMaster(deviceAccess ?? Device, true);
                NamedProperties properties = new NamedProperties();
                properties["CONNECTION_TYPE"] = "UIP.FDI.Hart";
                DataSource = new FDIDataSource(properties, null);
                DataSource.DDConfigurationPath = Path.Combine(AppContext.BaseDirectory, "Data", "FDI", "DDConfiguration.xml");
                DataSource.Initialize(channel);
            }

            public FDAStatusCode Read(out ItemValueResult[] values, params string[] names)
            {
                ItemCollection items = new ItemCollection();
                items.AddItems(names);
                DiagnosticInfo[] diagnostics;
                return DataSource.Read(new OperationContext(), items, out values, out diagnostics);
            }

            public void Dispose()
            {
                // Stop cancels what is queued and stops the channel; Dispose releases the rest.
                DataSource.Stop();
                DataSource.Dispose();
            }
        }

        /// <summary>
        /// Device access whose device model cannot be reached, as when the device is gone.
        /// </summary>
        private sealed class NoDeviceModel : IDeviceAccess
        {
            private readonly StandInDeviceAccess _Device = new StandInDeviceAccess();

            public IDeviceModel DeviceModel { get { return null; } }

            public IAccessControl AccessControl { get { return _Device; } }

            public IDirectAccess DirectAccess { get { return _Device; } }
        }

        /// <summary>
        /// The thread that serves a queued read.
        /// </summary>
        private static Thread Worker(FDIDataSource dataSource)
        {
            Thread worker = null;
            using (ManualResetEventSlim served = new ManualResetEventSlim())
            {
                ItemCollection items = new ItemCollection();
                items.AddItems("ChooseComputeType");
                dataSource.ReadAsync(new OperationContext(), items, response => { worker = Thread.CurrentThread; served.Set(); });
                Assert.True(served.Wait(5000));
            }
            return worker;
        }

        private static ItemValueCollection Values(params (string Name, object Value)[] values)
        {
            ItemValueCollection items = new ItemValueCollection();
            foreach ((string name, object value) in values)
            {
                items.Add(new ItemValue(name, value));
            }
            return items;
        }

        [Fact]
        public void DDItemIsReadAndWrittenThroughTheDeviceModel()
        {
            using (FdiStack fdi = new FdiStack())
            {
                fdi.Device.SetValue(ComputeTypePath, new FloatValue(2f));
                ItemValueResult[] values;
                Assert.True(FDAStatusCode.IsGood(fdi.Read(out values, "ChooseComputeType")));
                Assert.Equal(2f, values[0].Value);

                ItemResult[] results = new ItemResult[1];
                DiagnosticInfo[] diagnostics = new DiagnosticInfo[1];
                fdi.DataSource.Write(new OperationContext(), Values(("ChooseComputeType", 3.5f)), ref results, ref diagnostics);

                Assert.True(FDAStatusCode.IsGood(results[0].StatusCode));
                Assert.Equal(3.5f, fdi.Device.GetValue(ComputeTypePath).Value);
            }
        }

        [Fact]
        public void ItemOfAHartCommandIsWrittenByPositionAndReadBack()
        {
            using (FdiStack fdi = new FdiStack())
            {
                ItemResult[] results = new ItemResult[2];
                DiagnosticInfo[] diagnostics = new DiagnosticInfo[2];
                FDAStatusCode status = fdi.DataSource.WriteRawData(new OperationContext(),
                    Values(("TableIndex", 2), ("flowTempGasTable_0", 15.5f)), ref results, ref diagnostics);

                Assert.True(FDAStatusCode.IsGood(status));
                // Index, the byte TableMode and TableUnit share, then the float big-endian.
                Assert.Equal(new byte[] { 2, 0, 0x41, 0x78, 0, 0 }, fdi.Device.GetTransfers(150).Last().Request);

                ItemValueResult[] values;
                Assert.True(FDAStatusCode.IsGood(fdi.Read(out values, "flowTempGasTable_0", "TableIndex")));
                Assert.Equal(15.5f, values[0].Value);
                Assert.Equal((byte)2, values[1].Value);
            }
        }

        [Fact]
        public void UnknownItemIsReportedNotAvailable()
        {
            using (FdiStack fdi = new FdiStack())
            {
                ItemValueResult[] values;
                fdi.Read(out values, "NoSuchItem");

                Assert.Equal(FDAStatusCodes.BadNotAvailable, values[0].StatusCode.Code);
                Assert.Empty(fdi.Device.GetTransfers());
            }
        }

        [Fact]
        public void NoDeviceFoundIsReportedAsACommunicationError()
        {
            using (FdiStack fdi = new FdiStack())
            {
                fdi.Device.SetStatus(ComputeTypePath, FdiStatus.NoDeviceFound);
                ItemValueResult[] values;
                FDAStatusCode status = fdi.Read(out values, "ChooseComputeType");

                Assert.Equal((int)FdiStatus.NoDeviceFound, status.Code);
                Assert.Equal(CommunicationStatusCode.CommunicationError, fdi.DataSource.GetCommunicationStatus());
            }
        }

        [Fact]
        public void AReadTheDeviceModelCannotStartIsReportedBad()
        {
            using (FdiStack fdi = new FdiStack(new NoDeviceModel()))
            {
                FDAStatusCode status = null;
                ItemValueResult[] values;
                Thread read = new Thread(() => status = fdi.Read(out values, "ChooseComputeType")) { IsBackground = true };
                read.Start();
                Assert.True(read.Join(5000));
                Assert.True(FDAStatusCode.IsError(status));
            }
        }

        [Fact]
        public void ARestartLeavesOneWorkerAndDisposeEndsIt()
        {
            FdiStack fdi = new FdiStack();
            Thread first = Worker(fdi.DataSource);
            fdi.DataSource.Stop();
            fdi.DataSource.Start();
            Assert.True(first.Join(1000));

            Thread second = Worker(fdi.DataSource);
            Assert.NotEqual(first, second);
            fdi.DataSource.Dispose();
            Assert.True(second.Join(1000));
        }

        [Fact]
        public void AFailedReadDoesNotMarkTheOtherItems()
        {
            using (FdiStack fdi = new FdiStack())
            {
                // reference_condition was never set, so the device answers BadNodeIdUnknown.
                fdi.Device.SetValue(ComputeTypePath, new FloatValue(2f));
                ItemValueResult[] values;
                FDAStatusCode status = fdi.Read(out values, "ChooseComputeType", "ReferenceCondition");

                Assert.True(FDAStatusCode.IsError(status));
                Assert.True(FDAStatusCode.IsGood(values[0].StatusCode));
                Assert.Equal((int)FdiStatus.BadNodeIdUnknown, values[1].StatusCode.Code);
            }
        }

        [Fact]
        public void AFailureInACollectionReadIsNotHiddenByALaterGoodItem()
        {
            StandInDeviceAccess device = new StandInDeviceAccess();
            device.SetValue(ComputeTypePath, new FloatValue(2f));
            // The second transfer is ReadTableCell's T1, which only answers again what T0 answered.
            FailingDevice failing = new FailingDevice(device) { PassTransfers = 1, FailTransfers = 1 };
            using (FdiStack fdi = new FdiStack(failing))
            {
                ItemValueResultCollection values;
                DiagnosticInfoCollection diagnostics;
                // Through the device model: reference_condition was never set.
                ItemCollection items = new ItemCollection();
                items.AddItems("ReferenceCondition", "ChooseComputeType");
                Assert.True(FDAStatusCode.IsError(fdi.DataSource.Read(new OperationContext(), items, out values, out diagnostics)));

                // Through a HART command whose last transaction failed.
                items = new ItemCollection();
                items.AddItems("TableIndex", "flowTempGasTable_0");
                Assert.True(FDAStatusCode.IsError(fdi.DataSource.Read(new OperationContext(), items, out values, out diagnostics)));
            }
        }

        [Fact]
        public void AValueThatDoesNotParseAsItsTypeIsNotWritten()
        {
            using (FdiStack fdi = new FdiStack())
            {
                fdi.Device.SetValue(ComputeTypePath, new FloatValue(2f));
                ItemResult[] results = new ItemResult[1];
                DiagnosticInfo[] diagnostics = new DiagnosticInfo[1];
                FDAStatusCode status = fdi.DataSource.Write(new OperationContext(), Values(("ChooseComputeType", "two")), ref results, ref diagnostics);

                Assert.True(FDAStatusCode.IsError(status));
                Assert.Equal(2f, fdi.Device.GetValue(ComputeTypePath).Value);
            }
        }

        [Fact]
        public void AnItemTheWriteDidNotSendIsNotReportedWritten()
        {
            using (FdiStack fdi = new FdiStack())
            {
                ItemResultCollection results;
                DiagnosticInfoCollection diagnostics;
                fdi.DataSource.Write(new OperationContext(), Values(("ChooseComputeType", 1f), ("NoSuchItem", 1f)), out results, out diagnostics);

                Assert.True(FDAStatusCode.IsGood(results["ChooseComputeType"].StatusCode));
                Assert.Equal(FDAStatusCodes.BadNotWritable, results["NoSuchItem"].StatusCode.Code);
            }
        }

        [Fact]
        public void AFailedTransactionIsNotHiddenByALaterOne()
        {
            StandInDeviceAccess device = new StandInDeviceAccess();
            // The first transfer is the write of T0, which carries flowPressGasTable_0.
            FailingDevice failing = new FailingDevice(device) { FailTransfers = 1 };
            using (FdiStack fdi = new FdiStack(failing))
            {
                ItemResult[] results = new ItemResult[2];
                DiagnosticInfo[] diagnostics = new DiagnosticInfo[2];
                FDAStatusCode status = fdi.DataSource.WriteRawData(new OperationContext(),
                    Values(("flowPressGasTable_0", 4.5f), ("flowTempGasTable_0", 15.5f)), ref results, ref diagnostics);

                // T1 still wrote flowTempGasTable_0, after the index and mode bytes, and the
                // failed transfer closed its session.
                Assert.True(FDAStatusCode.IsError(status));
                Assert.Equal(new byte[] { 0x41, 0x78, 0, 0 }, device.GetTransfers(150).Last().Request.Skip(2));
                Assert.Equal(0, failing.SessionsOpen);
            }
        }

        /// <summary>
        /// Writes ChooseComputeType through the device model on a thread of its own, so that a
        /// write that never answers fails the test instead of hanging it.
        /// </summary>
        private static FDAStatusCode WriteComputeType(FailingDevice device)
        {
            FDAStatusCode status = null;
            using (FdiStack fdi = new FdiStack(device))
            {
                Thread write = new Thread(() =>
                {
                    ItemResult[] results = new ItemResult[1];
                    DiagnosticInfo[] diagnostics = new DiagnosticInfo[1];
                    status = fdi.DataSource.Write(new OperationContext(), Values(("ChooseComputeType", 3.5f)), ref results, ref diagnostics);
                }) { IsBackground = true };
                write.Start();
                Assert.True(write.Join(5000));
            }
            return status;
        }

        [Fact]
        public void EveryWriteAndTransferReleasesTheLockAndAnswers()
        {
            StandInDeviceAccess device = new StandInDeviceAccess();
            FailingDevice failing = new FailingDevice(device);
            using (FdiStack fdi = new FdiStack(failing))
            {
                ItemResult[] results = new ItemResult[1];
                DiagnosticInfo[] diagnostics = new DiagnosticInfo[1];
                fdi.DataSource.WriteRawData(new OperationContext(), Values(("flowPressGasTable_0", 4.5f)), ref results, ref diagnostics);
                Assert.Equal(0, failing.LocksHeld);
            }

            failing.FailWrite = true;
            Assert.True(FDAStatusCode.IsError(WriteComputeType(failing)));
            Assert.Equal(0, failing.LocksHeld);

            failing.FailWrite = false;
            failing.FailRelease = true;
            Assert.True(FDAStatusCode.IsGood(WriteComputeType(failing)));
            Assert.Equal(3.5f, device.GetValue(ComputeTypePath).Value);

            failing.RefuseLock = true;
            Assert.True(FDAStatusCode.IsError(WriteComputeType(failing)));
        }
    }
}
