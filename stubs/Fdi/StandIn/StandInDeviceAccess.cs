// STAND-IN FOR THE FDI HOST, NOT THE REAL HOST.
// A plain in-memory device behind IDeviceAccess so the project's code can run and be tested
// without an FDI host. It was written from the project's callers (UIP.FDI's FDIChannelMaster,
// FDIReadHelper, FDIWriteHelper, HartCommand) and knows nothing of a real device.
//
// Rules:
// - Every BeginX completes at once, on the calling thread, and calls its AsyncCallback exactly
//   once. EndX returns the payload, or throws the failure (for example a null request list, or a
//   sendData text it cannot parse). An exception thrown by the caller's callback is caught and
//   written to Console.Error; it never comes back out of BeginX.
// - DeviceModel: values are kept by node path, "/ParameterSet/<name>" as UIP.FDI builds it
//   (ParameterPath(name) gives that path). BeginRead answers one ReadResult per specifier, in
//   request order: OKSuccess with the stored DataValue; BadNodeIdUnknown for a path never preset
//   or written; BadAttributeIdInvalid for an attribute other than Value; BadInvalidArgument for a
//   null specifier. BeginWrite answers one WriteResult per specifier, in request order: it stores
//   the value (creating the node if new) and answers OKSuccess; a null value is refused with
//   BadInvalidArgument and not stored. SetStatus(path, code) makes reads and writes of that path
//   answer that code instead (for example NoDeviceFound). Array index ranges are ignored.
// - AccessControl: InitLock and ExitLock always succeed; nothing is exclusive.
// - DirectAccess: InitDirectAccess and ExitDirectAccess do nothing. Transfer takes
//   <sendData xmlns="http://HCF/2012/FDI/PROFILE/HART" COMMAND="n" REQUEST="HEX"/> and answers
//   <receiveData xmlns="http://HCF/2012/FDI/PROFILE/HART" COMMAND="n" REPLY="HEX"/>.
//   The reply rule, per command number n:
//     * a request that carries data bytes is taken as written: its bytes become the data of n;
//     * REPLY = 00 00 (the two HART status bytes, always "no error") + the data of n, then zero
//       bytes up to DefaultReplyLength data bytes;
//     * the data of n is the last request data sent under n, or what SetReplyData(n, ...) preset,
//       or nothing.
//   Why: UIP.FDI takes the REPLY hex as the reply buffer and HartCommand.Unpack reads each reply
//   parameter at [Position, Position + Length), positions counting the two status bytes; for
//   n > 255 it first drops the first two bytes, so positions count from the data. A write
//   command has no reply parameters but needs a non-empty REPLY; a read command sends no data and
//   needs a REPLY long enough for its parameters. So a write is echoed after the status bytes (as
//   HART writes are), a read of the same command returns what was last written, and a command
//   with nothing written answers zeros. DefaultReplyLength is 253 so that a REPLY is at least 255
//   bytes, the largest HART data field (HartFrame._MAXDATASIZE): any parameter a configuration can
//   place fits. Different command numbers are not linked: the stand-in has no DD configuration,
//   so a read command that reads what another command wrote answers zeros unless preset.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Fdi.DataTypes;
using Fdi.DeviceAccess;
using Fdi.Dtm.Facilities;

namespace Fdi.StandIn
{
    /// <summary>
    /// One DirectAccess transfer: the command number and the request bytes.
    /// </summary>
    public class StandInTransfer
    {
        public StandInTransfer(int command, byte[] request)
        {
            Command = command;
            Request = request;
        }

        public int Command { get; private set; }

        public byte[] Request { get; private set; }
    }

    /// <summary>
    /// Stand-in for the FDI host's device access (not the real host). See the file header for the
    /// rules it answers by.
    /// </summary>
    public class StandInDeviceAccess : IDeviceAccess, IDeviceModel, IAccessControl, IDirectAccess
    {
        public const string HartNamespace = "http://HCF/2012/FDI/PROFILE/HART";

        private const string ReadOperation = "Read";
        private const string WriteOperation = "Write";
        private const string InitLockOperation = "InitLock";
        private const string ExitLockOperation = "ExitLock";
        private const string InitDirectAccessOperation = "InitDirectAccess";
        private const string TransferOperation = "Transfer";
        private const string ExitDirectAccessOperation = "ExitDirectAccess";

        // Data bytes after the status bytes that every REPLY has at least (see the file header).
        private const int DefaultReplyLength = 253;

        private readonly object _Sync = new object();
        private readonly Dictionary<string, DataValue> _Values = new Dictionary<string, DataValue>(StringComparer.Ordinal);
        private readonly Dictionary<string, DateTime> _ValueTimes = new Dictionary<string, DateTime>(StringComparer.Ordinal);
        private readonly Dictionary<string, StatusCode> _Statuses = new Dictionary<string, StatusCode>(StringComparer.Ordinal);
        private readonly Dictionary<int, byte[]> _CommandData = new Dictionary<int, byte[]>();
        private readonly List<StandInTransfer> _Transfers = new List<StandInTransfer>();

        #region Preset and inspect

        /// <summary>
        /// The node path UIP.FDI uses for a device parameter: "/ParameterSet/" + name.
        /// </summary>
        public static string ParameterPath(string name)
        {
            return "/ParameterSet/" + name;
        }

        /// <summary>
        /// Presets the value of a node, for example SetValue(ParameterPath("Tag"), new StringValue("FT-1")).
        /// A null value removes the node, so reads answer BadNodeIdUnknown.
        /// </summary>
        public void SetValue(string nodePath, DataValue value)
        {
            if (nodePath == null)
            {
                throw new ArgumentNullException("nodePath");
            }
            lock (_Sync)
            {
                if (value == null)
                {
                    _Values.Remove(nodePath);
                    _ValueTimes.Remove(nodePath);
                }
                else
                {
                    _Values[nodePath] = value;
                    _ValueTimes[nodePath] = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// The current value of a node (preset or last written), or null if it has none.
        /// </summary>
        public DataValue GetValue(string nodePath)
        {
            lock (_Sync)
            {
                DataValue value;
                _Values.TryGetValue(nodePath, out value);
                return value;
            }
        }

        /// <summary>
        /// Makes reads and writes of the node answer this status instead of the rules (for example
        /// StatusCode.NoDeviceFound). OKSuccess clears it.
        /// </summary>
        public void SetStatus(string nodePath, StatusCode status)
        {
            if (nodePath == null)
            {
                throw new ArgumentNullException("nodePath");
            }
            lock (_Sync)
            {
                if (status == StatusCode.OKSuccess)
                {
                    _Statuses.Remove(nodePath);
                }
                else
                {
                    _Statuses[nodePath] = status;
                }
            }
        }

        /// <summary>
        /// Presets the data bytes answered after the two status bytes for a command, until a
        /// request with data is sent under that command. Null forgets the data.
        /// </summary>
        public void SetReplyData(int command, byte[] data)
        {
            lock (_Sync)
            {
                if (data == null)
                {
                    _CommandData.Remove(command);
                }
                else
                {
                    _CommandData[command] = (byte[])data.Clone();
                }
            }
        }

        /// <summary>
        /// The data bytes a transfer of this command answers now after the status bytes, before
        /// padding (last request data or preset), or an empty array.
        /// </summary>
        public byte[] GetReplyData(int command)
        {
            lock (_Sync)
            {
                byte[] data;
                if (_CommandData.TryGetValue(command, out data))
                {
                    return (byte[])data.Clone();
                }
                return new byte[0];
            }
        }

        /// <summary>
        /// Every DirectAccess transfer received, in order.
        /// </summary>
        public List<StandInTransfer> GetTransfers()
        {
            lock (_Sync)
            {
                return new List<StandInTransfer>(_Transfers);
            }
        }

        /// <summary>
        /// The transfers received under one command number, in order.
        /// </summary>
        public List<StandInTransfer> GetTransfers(int command)
        {
            lock (_Sync)
            {
                return _Transfers.FindAll(t => t.Command == command);
            }
        }

        #endregion

        #region IDeviceAccess

        public IDeviceModel DeviceModel
        {
            get { return this; }
        }

        public IAccessControl AccessControl
        {
            get { return this; }
        }

        public IDirectAccess DirectAccess
        {
            get { return this; }
        }

        #endregion

        #region IDeviceModel

        public IAsyncResult BeginRead(FdiList<ReadSpecifier> itemsToRead, bool flag, int timeout, AsyncCallback callback, object state)
        {
            return Run(ReadOperation, callback, state, () => Read(itemsToRead));
        }

        public FdiList<ReadResult> EndRead(IAsyncResult asyncResult)
        {
            return End<FdiList<ReadResult>>(asyncResult, ReadOperation);
        }

        public IAsyncResult BeginWrite(FdiList<WriteSpecifier> itemsToWrite, bool flag, AsyncCallback callback, object state)
        {
            return Run(WriteOperation, callback, state, () => Write(itemsToWrite));
        }

        public FdiList<WriteResult> EndWrite(IAsyncResult asyncResult)
        {
            return End<FdiList<WriteResult>>(asyncResult, WriteOperation);
        }

        private FdiList<ReadResult> Read(FdiList<ReadSpecifier> itemsToRead)
        {
            if (itemsToRead == null)
            {
                throw new ArgumentNullException("itemsToRead");
            }
            FdiList<ReadResult> results = new FdiList<ReadResult>();
            lock (_Sync)
            {
                DateTime now = DateTime.UtcNow;
                foreach (ReadSpecifier spec in itemsToRead)
                {
                    ReadResult result = new ReadResult();
                    result.ServerTimestamp = now;
                    string path = (spec == null || spec.Node == null) ? null : spec.Node.NodePath;
                    StatusCode preset;
                    DataValue value;
                    if (path == null)
                    {
                        result.StatusCode = StatusCode.BadInvalidArgument;
                    }
                    else if (_Statuses.TryGetValue(path, out preset))
                    {
                        result.StatusCode = preset;
                    }
                    else if (spec.AttributeType != AttributeType.Value)
                    {
                        result.StatusCode = StatusCode.BadAttributeIdInvalid;
                    }
                    else if (!_Values.TryGetValue(path, out value))
                    {
                        result.StatusCode = StatusCode.BadNodeIdUnknown;
                    }
                    else
                    {
                        result.Value = value;
                        result.SourceTimestamp = _ValueTimes[path];
                        result.StatusCode = StatusCode.OKSuccess;
                    }
                    if (result.StatusCode != StatusCode.OKSuccess)
                    {
                        result.InnerErrorInfo = ErrorInfo(result.StatusCode, path);
                    }
                    results.Add(result);
                }
            }
            return results;
        }

        private FdiList<WriteResult> Write(FdiList<WriteSpecifier> itemsToWrite)
        {
            if (itemsToWrite == null)
            {
                throw new ArgumentNullException("itemsToWrite");
            }
            FdiList<WriteResult> results = new FdiList<WriteResult>();
            lock (_Sync)
            {
                DateTime now = DateTime.UtcNow;
                foreach (WriteSpecifier spec in itemsToWrite)
                {
                    WriteResult result = new WriteResult();
                    string path = (spec == null || spec.Node == null) ? null : spec.Node.NodePath;
                    DataValue value = spec == null ? null : spec.Value;
                    StatusCode preset;
                    if (path == null)
                    {
                        result.ResultCode = StatusCode.BadInvalidArgument;
                    }
                    else if (_Statuses.TryGetValue(path, out preset))
                    {
                        result.ResultCode = preset;
                    }
                    else if (value == null)
                    {
                        result.ResultCode = StatusCode.BadInvalidArgument;
                    }
                    else
                    {
                        _Values[path] = value;
                        _ValueTimes[path] = now;
                        result.ResultCode = StatusCode.OKSuccess;
                    }
                    if (result.ResultCode != StatusCode.OKSuccess)
                    {
                        result.InnerErrorInfo = ErrorInfo(result.ResultCode, path);
                    }
                    results.Add(result);
                }
            }
            return results;
        }

        private static InnerErrorInfo ErrorInfo(StatusCode status, string path)
        {
            string text = "Stand-in device: " + status + " for node " + (path ?? "(none)");
            return new InnerErrorInfo(status.ToString(), new LocalizedText(text, "en-US"));
        }

        #endregion

        #region IAccessControl

        public IAsyncResult BeginInitLock(NodeSpecifier node, string reason, AsyncCallback callback, object state)
        {
            return Run(InitLockOperation, callback, state, () => true);
        }

        public void EndInitLock(IAsyncResult asyncResult)
        {
            End<bool>(asyncResult, InitLockOperation);
        }

        public IAsyncResult BeginExitLock(NodeSpecifier node, AsyncCallback callback, object state)
        {
            return Run(ExitLockOperation, callback, state, () => true);
        }

        public void EndExitLock(IAsyncResult asyncResult)
        {
            End<bool>(asyncResult, ExitLockOperation);
        }

        #endregion

        #region IDirectAccess

        public IAsyncResult BeginInitDirectAccess(string options, AsyncCallback callback, object state)
        {
            return Run(InitDirectAccessOperation, callback, state, () => true);
        }

        public void EndInitDirectAccess(IAsyncResult asyncResult)
        {
            End<bool>(asyncResult, InitDirectAccessOperation);
        }

        public IAsyncResult BeginTransfer(string sendData, AsyncCallback callback, object state)
        {
            return Run(TransferOperation, callback, state, () => Transfer(sendData));
        }

        public string EndTransfer(IAsyncResult asyncResult)
        {
            return End<string>(asyncResult, TransferOperation);
        }

        public IAsyncResult BeginExitDirectAccess(bool force, AsyncCallback callback, object state)
        {
            return Run(ExitDirectAccessOperation, callback, state, () => true);
        }

        public void EndExitDirectAccess(IAsyncResult asyncResult)
        {
            End<bool>(asyncResult, ExitDirectAccessOperation);
        }

        private string Transfer(string sendData)
        {
            if (sendData == null)
            {
                throw new ArgumentNullException("sendData");
            }
            XElement request = XElement.Parse(sendData);
            if (request.Name.LocalName != "sendData")
            {
                throw new FormatException("Expected a sendData element, got " + request.Name.LocalName + ".");
            }
            XAttribute commandAttribute = request.Attribute("COMMAND");
            int command;
            if (commandAttribute == null
                || !int.TryParse(commandAttribute.Value, NumberStyles.None, CultureInfo.InvariantCulture, out command)
                || command > ushort.MaxValue)
            {
                throw new FormatException("sendData has no valid COMMAND attribute.");
            }
            XAttribute requestAttribute = request.Attribute("REQUEST");
            byte[] requestData = Convert.FromHexString(requestAttribute == null ? string.Empty : requestAttribute.Value);

            byte[] reply;
            lock (_Sync)
            {
                if (requestData.Length > 0)
                {
                    _CommandData[command] = (byte[])requestData.Clone();
                }
                byte[] data;
                if (!_CommandData.TryGetValue(command, out data))
                {
                    data = new byte[0];
                }
                reply = new byte[2 + Math.Max(data.Length, DefaultReplyLength)];
                Array.Copy(data, 0, reply, 2, data.Length);
                _Transfers.Add(new StandInTransfer(command, requestData));
            }

            XElement receiveData = new XElement(XName.Get("receiveData", HartNamespace),
                new XAttribute("COMMAND", command.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("REPLY", Convert.ToHexString(reply)));
            return receiveData.ToString(SaveOptions.DisableFormatting);
        }

        #endregion

        #region Completion

        /// <summary>
        /// The IAsyncResult the stand-in hands out; End checks it belongs to this device and to
        /// the matching Begin.
        /// </summary>
        private sealed class StandInResult<T> : AsyncResult<T>
        {
            public StandInResult(StandInDeviceAccess owner, string operation, AsyncCallback callback, object state)
                : base(callback, state)
            {
                Owner = owner;
                Operation = operation;
            }

            public StandInDeviceAccess Owner { get; private set; }

            public string Operation { get; private set; }
        }

        private IAsyncResult Run<T>(string operation, AsyncCallback callback, object state, Func<T> work)
        {
            StandInResult<T> result = new StandInResult<T>(this, operation, callback, state);
            T value = default(T);
            Exception failure = null;
            try
            {
                value = work();
            }
            catch (Exception ex)
            {
                failure = ex;
            }
            try
            {
                if (failure == null)
                {
                    result.ReportCompletion(value);
                }
                else
                {
                    result.ReportFailure(failure);
                }
            }
            catch (Exception ex)
            {
                // Thrown by the caller's callback: shown, not passed back to BeginX.
                Console.Error.WriteLine("StandInDeviceAccess: the " + operation + " callback threw: " + ex);
            }
            return result;
        }

        private T End<T>(IAsyncResult asyncResult, string operation)
        {
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }
            StandInResult<T> result = asyncResult as StandInResult<T>;
            if (result == null || result.Owner != this || result.Operation != operation)
            {
                throw new ArgumentException("The IAsyncResult was not returned by this device's Begin" + operation + ".", "asyncResult");
            }
            return result.Result;
        }

        #endregion
    }
}
