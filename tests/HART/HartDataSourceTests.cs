using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Fdi.StandIn;
using uFdiUIP.Core;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Log;
using uFdiUIP.DataTypes;
using uFdiUIP.DataTypes.DataValues;
using uFdiUIP.HART;
using uFdiUIP.Service;
using Xunit;

namespace UIP.Tests.HART
{
    /// <summary>
    /// HartDataSource over the service's HartCommunicationChannel over the stand-in device, with
    /// the shipped configuration (uFdiUIP.HART/Config/HartCommandConfiguration.xml).
    /// </summary>
    public class HartDataSourceTests : IDisposable
    {
        private static readonly string ShippedConfiguration = Path.Combine(AppContext.BaseDirectory, "Config", "HartCommandConfiguration.xml");

        private readonly StandInDeviceAccess _Device = new StandInDeviceAccess();
        private readonly List<IDisposable> _Sources = new List<IDisposable>();
        private readonly List<string> _Files = new List<string>();

        private sealed class Source : HartDataSource
        {
            public Source(StandInDeviceAccess device)
                : base(new HartCommunicationChannel(device), new DPIContainer(), new Logger())
            {
            }

            public void CheckChangeCounter()
            {
                SendChangeCounterRequest();
            }
        }

        private Source Open(string configuration = null)
        {
            Source source = new Source(_Device);
            _Sources.Add(source);
            Assert.True(source.Initialize(configuration ?? ShippedConfiguration));
            return source;
        }

        /// <summary>
        /// The shipped configuration with a change, in a file of its own.
        /// </summary>
        private string Configuration(Action<XDocument> change)
        {
            XDocument document = XDocument.Load(ShippedConfiguration);
            change(document);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            document.Save(path);
            _Files.Add(path);
            return path;
        }

        private static DpiList<ReadSpecifier> Items(params string[] names)
        {
            return new DpiList<ReadSpecifier>(names.Select(N => new ReadSpecifier(N)));
        }

        /// <summary>
        /// HART floats: IEEE 754, big-endian.
        /// </summary>
        private static byte[] Floats(params float[] values)
        {
            byte[] data = new byte[4 * values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                BinaryPrimitives.WriteSingleBigEndian(data.AsSpan(4 * i), values[i]);
            }
            return data;
        }

        public void Dispose()
        {
            _Sources.ForEach(S => S.Dispose());
            _Files.ForEach(File.Delete);
        }

        [Fact]
        public async Task ReadAsyncAnswersEachItemFromTheCommandThatCarriesIt()
        {
            _Device.SetReplyData(160, new byte[] { 32, 7 });
            _Device.SetReplyData(161, new byte[] { 2, 1 }.Concat(Floats(0.75f, 36.5f)).ToArray());
            TaskCompletionSource<DpiList<ReadResult>> done = new TaskCompletionSource<DpiList<ReadResult>>();

            Open().ReadAsync(new OperationContext { OperationMode = OperationMode.ScanAllBlocks }, Items("T_UnitCode", "P_UnitCode", "GasComputeType", "GasRef", "densityRef", "refCalorifcValue"), done.SetResult);
            DpiList<ReadResult> results = await done.Task.WaitAsync(TimeSpan.FromSeconds(5));

            Assert.All(results, R => Assert.Equal(StatusCode.Good, R.StatusCode));
            Assert.Equal(new object[] { (byte)32, (byte)7, (byte)2, (byte)1, 0.75f, 36.5f }, results.Select(R => R.GetValue()));
        }

        [Fact]
        public void WrittenTableReadsBackThroughTheDevice()
        {
            // PA_1 is shown as ten times the device's value, so it goes to the device divided by ten.
            string scaled = Configuration(D => D.Descendants("Variable").Single(V => (string)V.Attribute("name") == "PA_1")
                .Add(new XAttribute("scalingFactor", "10"), new XAttribute("operation", "Multiplication")));
            DpiList<WriteSpecifier> table = new DpiList<WriteSpecifier>(Enumerable.Range(1, 9).Select(I => new WriteSpecifier("PA_" + I, new DoubleValue(I * 10)))
                .Concat(Enumerable.Range(1, 7).Select(I => new WriteSpecifier("TA_" + I, new DoubleValue(I - 40.25)))));

            Assert.All(Open(scaled).Write(table), R => Assert.Equal(StatusCode.Good, R.StatusCode));
            // The device answers the read command what the write command stored.
            _Device.SetReplyData(167, _Device.GetReplyData(168));
            DpiList<ReadResult> readBack = Open(scaled).Read(Items(table.Select(W => W.Name).ToArray()));

            Assert.Equal(table.Select(W => (double)W.Value.Value), readBack.Select(R => Convert.ToDouble(R.GetValue())));
        }

        [Fact]
        public void SecondReadOfAnItemComesFromTheCache()
        {
            Source source = Open();
            source.Read(Items("GasRef"));

            Assert.Equal(StatusCode.Good, source.Read(Items("GasRef"))[0].StatusCode);
            Assert.Single(_Device.GetTransfers(161));
        }

        [Fact]
        public void ChangedConfigurationCounterClearsTheCache()
        {
            Source source = Open();
            // The first reading (counter 0) only seeds the counter.
            source.CheckChangeCounter();
            Assert.True(SpinWait.SpinUntil(() => _Device.GetTransfers(0).Count == 1, 5000));
            source.Read(Items("GasRef"));
            byte[] counterOne = new byte[16];
            counterOne[15] = 1;
            _Device.SetReplyData(0, counterOne);

            source.CheckChangeCounter();

            Assert.True(SpinWait.SpinUntil(() => source.Read(Items("GasRef")) != null && _Device.GetTransfers(161).Count == 2, 5000));
        }

        [Fact]
        public void ItemNoCommandCarriesComesBackBadAndIsNotCached()
        {
            Source source = Open();
            DpiList<WriteResult> written = source.Write(new DpiList<WriteSpecifier> { new WriteSpecifier("GasRef", new IntValue(2)), new WriteSpecifier("NoSuchItem", new IntValue(2)) });
            DpiList<ReadResult> read = source.Read(Items("GasComputeType", "NoSuchItem"));

            Assert.Equal(new[] { false, true }, written.Select(R => R.IsStatusBad()));
            Assert.Equal(new[] { false, true }, read.Select(R => R.IsStatusBad()));
            Assert.Null(read[1].GetValue());
        }

        /// <summary>
        /// A read command that carries GasRef with this priority.
        /// </summary>
        private static XElement Preferred(int number, string priority)
        {
            return XElement.Parse(string.Format("<Command name='ReadGasRef{0}' number='{0}' operation='Read' type='HartCommand'><Transaction name='T0'><Reply name='Reply'><Param name='GasRef' position='0' priority='{1}'/></Reply></Transaction></Command>", number, priority));
        }

        [Fact]
        public void PreferredCommandServesOnlyItsOwnItem()
        {
            // A command ahead of the others that carries GasRef with a priority is GasRef's.
            string preferred = Configuration(D => D.Descendants("commandSection").Single().AddFirst(Preferred(171, "1")));

            DpiList<ReadResult> results = Open(preferred).Read(Items("GasRef", "GasComputeType"));

            Assert.All(results, R => Assert.Equal(StatusCode.Good, R.StatusCode));
            Assert.Single(_Device.GetTransfers(171));
            Assert.Single(_Device.GetTransfers(161));

            // Of two preferred commands, the lower number wins: 2 before 10.
            string twoPreferred = Configuration(D => D.Descendants("commandSection").Single().AddFirst(Preferred(172, "10"), Preferred(173, "2")));

            Open(twoPreferred).Read(Items("GasRef"));

            Assert.Empty(_Device.GetTransfers(172));
            Assert.Single(_Device.GetTransfers(173));
        }

        [Fact]
        public void AStatusGroupEntryThatIsNoResponseCodeIsSkipped()
        {
            string noted = Configuration(D => D.Descendants("Command").First(C => (string)C.Attribute("number") == "161").Add(XElement.Parse(
                "<Transaction name='Codes'><Transaction name='Note'/></Transaction>")));

            Assert.Equal(StatusCode.Good, Open(noted).Read(Items("GasRef"))[0].StatusCode);
        }
    }
}
