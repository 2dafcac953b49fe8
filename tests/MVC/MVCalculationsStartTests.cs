using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fdi.StandIn;
using FSx4xx_MV_Calculations_UIP.Control;
using uFdiUIP.Core;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Log;
using uFdiUIP.DataTypes;
using uFdiUIP.DataTypes.DataValues;
using uFdiUIP.HART;
using uFdiUIP.Service;
using UIP.Localization;
using UIP.VT5.Common;
using Xunit;
using IAccessControl = Fdi.DeviceAccess.IAccessControl;
using IDeviceAccess = Fdi.DeviceAccess.IDeviceAccess;
using IDeviceModel = Fdi.DeviceAccess.IDeviceModel;
using IDirectAccess = Fdi.DeviceAccess.IDirectAccess;

namespace UIP.Tests.MVC
{
    /// <summary>
    /// What MVCalculationsUIP.Init starts, but the WPF control: the controller over HartDataSource
    /// over the service's channel, with the configuration and texts shipped beside the assembly.
    /// </summary>
    public class MVCalculationsStartTests : IDisposable
    {
        private static readonly OperationContext ScanAllBlocks = new OperationContext { OperationMode = OperationMode.ScanAllBlocks };

        private readonly StandInDeviceAccess _Device = new StandInDeviceAccess();
        private readonly List<IDisposable> _Sources = new List<IDisposable>();

        /// <summary>
        /// Runs what is posted to it on the thread pool with itself as the current context, as a
        /// UI thread's dispatcher runs it on that thread.
        /// </summary>
        private sealed class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback callback, object state)
            {
                ThreadPool.QueueUserWorkItem(S =>
                {
                    SetSynchronizationContext(this);
                    callback(state);
                    SetSynchronizationContext(null);
                });
            }
        }

        /// <summary>
        /// A host whose device access is gone.
        /// </summary>
        private sealed class NoDeviceAccess : IDeviceAccess
        {
            public IDeviceModel DeviceModel
            {
                get { return null; }
            }

            public IAccessControl AccessControl
            {
                get { return null; }
            }

            public IDirectAccess DirectAccess
            {
                get { return null; }
            }
        }

        private Controller Open(IDeviceAccess deviceAccess)
        {
            HartDataSource source = new HartDataSource(new HartCommunicationChannel(deviceAccess), new DPIContainer(), new Logger());
            _Sources.Add(source);
            Assert.True(source.Initialize(Path.Combine(AppContext.BaseDirectory, "Config", "HartCommandConfiguration.xml")));
            return new Controller(source, new Device());
        }

        public void Dispose()
        {
            _Sources.ForEach(S => S.Dispose());
        }

        [Fact]
        public async Task ReadAnswersOnTheContextThatAsked()
        {
            _Device.SetReplyData(161, new byte[] { 2, 3 });
            UiContext ui = new UiContext();
            TaskCompletionSource<SynchronizationContext> answeredOn = new TaskCompletionSource<SynchronizationContext>();
            DpiList<ReadResult> results = null;
            Controller controller = Open(_Device);
            SynchronizationContext test = SynchronizationContext.Current;

            SynchronizationContext.SetSynchronizationContext(ui);
            controller.ReadAsync(ScanAllBlocks, new DpiList<ReadSpecifier> { new ReadSpecifier("GasComputeType"), new ReadSpecifier("GasRef") }, R =>
            {
                results = R;
                answeredOn.SetResult(SynchronizationContext.Current);
            });
            SynchronizationContext.SetSynchronizationContext(test);

            Assert.Same(ui, await answeredOn.Task.WaitAsync(TimeSpan.FromSeconds(5)));
            Assert.Equal(new object[] { (byte)2, (byte)3 }, results.Select(R => R.GetValue()));
        }

        [Fact]
        public async Task WriteSendsTheSelectedGasModeToTheDevice()
        {
            TaskCompletionSource<DpiList<WriteResult>> done = new TaskCompletionSource<DpiList<WriteResult>>();

            Open(_Device).WriteAsync(ScanAllBlocks, new DpiList<WriteSpecifier> { new WriteSpecifier("GasComputeType", new IntValue(2)) }, done.SetResult);

            Assert.Equal(StatusCode.Good, Assert.Single(await done.Task.WaitAsync(TimeSpan.FromSeconds(5))).StatusCode);
            Assert.Equal(new byte[] { 2 }, Assert.Single(_Device.GetTransfers(162)).Request);
        }

        [Fact]
        public async Task ReadWithoutDeviceAccessAnswersBadAsALostConnection()
        {
            TaskCompletionSource<DpiList<ReadResult>> done = new TaskCompletionSource<DpiList<ReadResult>>();

            Open(new NoDeviceAccess()).ReadAsync(ScanAllBlocks, new DpiList<ReadSpecifier> { new ReadSpecifier("GasRef") }, done.SetResult);

            ReadResult result = Assert.Single(await done.Task.WaitAsync(TimeSpan.FromSeconds(5)));
            Assert.True(result.IsStatusBad());
            Assert.Null(result.DiagnosticInfo);
        }

        [Fact]
        public void ShippedTextsNameEveryResponseCode()
        {
            using (ResourceProvider texts = new ResourceProvider())
            {
                Assert.True(texts.Load(Path.Combine(AppContext.BaseDirectory, "Languages", "1033", "MVCalculations.lang")));
                Assert.DoesNotContain(Enum.GetNames(typeof(ResponseCode)), N => texts.GetString(N) == N);
            }
        }
    }
}
