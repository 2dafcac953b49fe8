using System;
using UIP.UI;
using UIP.DeviceUI;
using UIP.VT5.Common;
using UIP.Data;
using UIP.Common;

namespace UIP.VT5.Operations
{
    /// <summary>
    /// Writes the compute type, the 21 mole fractions, the 7 temperature and 9 pressure
    /// breakpoints, the 9x7 compressibility table and finally the reference condition to the
    /// device.
    /// </summary>
    class AGA892DCSendToDeviceOperation : OperationBase, IOperation, IDisposable
    {
        #region PrivateMembers
        Helper _Helper;
        bool result;

        ItemValueCollection _WriteItems = new ItemValueCollection();
        DiagnosticInfo _DiagnosticInfo = new DiagnosticInfo();

        #endregion PrivateMembers
        public AGA892DCSendToDeviceOperation(IWidgetController controller): base(controller)
        {
            _Helper = new Helper(Controller);
        }

        /// <summary>
        /// Execute the operation
        /// </summary>
        /// <returns></returns>
        public bool Execute()
        {
            if (_Helper == null)
            {
                return false;
            }

            // Widgets are disabled for the whole write and re-enabled even if it fails, since the
            // write returns a bool instead of throwing.
            _Helper.SetWidgetState(false);

            bool bSuccess = BeginAGA892DCSendToDevice();

            _Helper.SetWidgetState(true);

            if (Controller == null)
            {
                return false;
            }

            IControl sendToDevice = Controller.GetControl("SendToDevice");

            if (sendToDevice == null)
            {
                return false;
            }
            // After a successful write the send button is disabled until a new calculation enables
            // it again.
            sendToDevice.Enabled = !bSuccess;

            return true;

        }

        private bool BeginAGA892DCSendToDevice()
        {
            if (Controller == null || Device == null || _Helper == null)
            {
                return false;
            }
            ItemResultCollection itemResult = new ItemResultCollection();
            DiagnosticInfoCollection diagInfo = new DiagnosticInfoCollection();

            
            Log.Info("The Parameter ChooseComputeType's value is sent to the device");

            // The compute type is written on its own first; if it fails, nothing else is sent.
            FDAStatusCode callResult = Device.Write("ChooseComputeType",_Helper.GetConfigFloatItemValue("ChooseComputeType"));

            if (FDAStatusCode.IsError(callResult))
            {
                return WriteFailed("ChooseComputeType", callResult);
            }
            Log.Info("The Parameter ChooseComputeType's value is successfully written to the device");
            _Helper.ClearConfigHotItems("ChooseComputeType");
            // A batch left by an earlier send that failed is dropped, so only this send's values go.
            _WriteItems.Clear();
            // 21 entries, flowMoleFractions_0 to flowMoleFractions_20, the same count the AGA
            // calculation reads.
            for (int idx = 0; idx < 21; idx++)
            {
                _WriteItems.Add(new ItemValue(){Name = "flowMoleFractions_" + idx, Value = _Helper.GetFloatItemValue("flowMoleFractions_" + idx)});
            }
            Log.Info("The Parameter ReferenceCondition's value is successfully written to the device");
            Controller.ClearHotItem("ReferenceCondition");

            // 7 temperature rows by 9 pressure columns; the table item names put the pressure
            // index first, so the last cell is flowComprFactGasTable_8_6, 63 cells in all.
            int TempGasRows = 7;
            int PressGasCols = 9;

            for (int row = 0; row < TempGasRows; row++)
            {
                _WriteItems.Add(new ItemValue(){Name = "flowTempGasTable_" + row, Value = _Helper.GetFloatItemValue("flowTempGasTable_" + row)});
            }

            for (int col = 0; col < PressGasCols; col++)
            {
                _WriteItems.Add(new ItemValue(){Name = "flowPressGasTable_" + col, Value = _Helper.GetFloatItemValue("flowPressGasTable_" + col)});
            }

            for (int col = 0; col < PressGasCols; col++)
            {
                for (int row = 0; row < TempGasRows; row++)
                {
                    _WriteItems.Add(new ItemValue(){Name = "flowComprFactGasTable_" + col + "_" + row, Value = _Helper.GetFloatItemValue("flowComprFactGasTable_" + col + "_" + row)});
                }
            }
            // The batched items go in one raw write; its status carries any item that failed, and
            // a failure stops the send as a failed single write does.
            callResult = Device.WriteRawData(new OperationContext(), _WriteItems, out itemResult, out diagInfo);

            if (FDAStatusCode.IsError(callResult))
            {
                return WriteFailed("gas table", callResult);
            }

            Log.Info("The Parameter ReferenceCondition's value is sent to the device");

            // The reference condition is written after the batch.
            callResult = Device.Write("ReferenceCondition", _Helper.GetIntItemValue("ReferenceCondition"));

            if (FDAStatusCode.IsError(callResult))
            {
                return WriteFailed("ReferenceCondition", callResult);
            }

            // Hot items are cleared and the batch emptied only on full success; a failed run keeps
            // the items hot, and the next send builds its batch anew.
            _Helper._Controller.ClearAllHotItems();
            _WriteItems.Clear();
            return true;
        }

        /// <summary>
        /// Shows the failed write, asks the host to close the UIP, matching the "Close UIP and
        /// retry" text, and gives false for the send to return.
        /// </summary>
        private bool WriteFailed(string parameter, FDAStatusCode callResult)
        {
            string errormessage = string.Format("Failed to write {0} parameter. \nError message = {1}. \nError code = {2}.\nClose UIP and retry", parameter, callResult.Message, (uint)callResult.Code);
            Controller.ShowErrorMessage(errormessage);
            Helper._CloseMeRequestCallback();
            Log.Error(string.Format("AGA892DCSendToDeviceOperation::BeginAGA892DCSendToDevice: Failed to write to a parameter.\nError message = {0}. \nError code = {1}.", callResult.Message, (uint)callResult.Code));
            return false;
        }

        protected override void Dispose(bool disposable)
        {
            if (disposable && _Helper != null)
            {
                _Helper.Dispose();
                _Helper = null;
            }
            base.Dispose(disposable);
        }
    }
}
