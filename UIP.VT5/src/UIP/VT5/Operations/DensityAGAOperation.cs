/*
 * Computes a 9 by 7 table of gas compressibility factors for the AGA case and decides whether the
 * result may be sent to the device. Execute locks the widgets and lets BeginAGACalculation make
 * one MVCalculation.AGA3Calc call per pressure and temperature pair, using 21 mole fractions. It
 * then unlocks the widgets and turns any positive response code into error text. The Helper built
 * from the controller handles every read and write of item values, and SendToDevice is enabled
 * only after a run that returned 0.
 */
using System;
using UIP.UI;
using UIP.DeviceUI;
using UIP.VT5.Common;
using UIP.Data;
using UIP.Common;
using UIP.Network;
using Localization = UIP.Localization;

namespace UIP.VT5.Operations
{
    class DensityAGAOperation : OperationBase, IOperation, IDisposable
    {
        #region Members

        Helper _Helper;

        #endregion Members
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="controller">Controller to read and update the controls</param>
        public DensityAGAOperation(IWidgetController controller) : 
            base(controller)
        {

            _Helper = new Helper(Controller);
        }

        /// <summary>
        /// Execute the operation
        /// </summary>
        /// <returns>false is execution failed</returns>
        public bool Execute()
        {
            if (_Helper == null || Controller == null)
            {
                return false;
            }
            _Helper.SetWidgetState(false);

            int errorCode = BeginAGACalculation();

            _Helper.SetWidgetState(true);

            // Only positive codes are looked up; 0 and negative codes give empty text, so no error
            // info is shown for them.
            string errorText = errorCode > 0 ? _Helper.GetDescriptor(errorCode) : string.Empty;

            if (!string.IsNullOrEmpty(errorText))
            {

                Log.Error(string.Format("DensityAGAOperation::Execute: Response code is {0}", errorCode));

                _Helper.UpdateErrorInfo(errorText);

            }
            IControl sendToDevice = Controller.GetControl("SendToDevice");

            if (sendToDevice == null)
            {
                return false;
            }
            // A negative code leaves SendToDevice enabled but skips the success state below, which
            // needs exactly 0.
            sendToDevice.Enabled = errorCode > 0 ? false : true;

            if (errorCode == 0)
            {
                _Helper.SetSuccessfulCalculateWidgetState(true);
            }

            // A failed calculation still returns true; false only means a missing helper,
            // controller or SendToDevice control.
            return true;
        }

        /// <summary>
        /// perform the calculation
        /// </summary>
        /// <returns>response code</returns>
        private int BeginAGACalculation()
        {
            if (_Helper == null)
            {
                return 0;
            }
            
            double flowZ = 0.0d;
            double flowDens = 0.0d;

            // Each stored mole fraction is divided by 100 and rounded to 7 places, so a stored
            // 85.5 becomes 0.855.
            double[] flowMoleFracs = new double[21];
            for(int i = 0; i < 21; i++)
            {
                double CompGasval = _Helper.GetFloatItemValue("flowMoleFractions_" + i) / 100.0f;
                flowMoleFracs[i] = Math.Round(CompGasval, 7);
            }

            double flowPressMin = _Helper.GetConfigDoubleItemValue("flowPressGasTable_0");
            double flowPressMax = _Helper.GetConfigDoubleItemValue("flowPressGasTable_8");
            double flowTempMin = _Helper.GetConfigDoubleItemValue("flowTempGasTable_0");
            double flowTempMax = _Helper.GetConfigDoubleItemValue("flowTempGasTable_6");

            int flowPressureUnits = _Helper.GetConfigIntItemValue("PressureUnits");
            int flowTemperatureUnits = _Helper.GetConfigIntItemValue("TemperatureUnits");

            int response = 0;
            // Runs before any pressure or temperature value of the table is read in the loops
            // below.
            _Helper.CalculatePressureTemperatureRange();
            // The 1-based counters become 0-based item suffixes: pressures 0 to 8 and temperatures
            // 0 to 6, 63 cells in all.
            for (int pressIndex = 1; pressIndex <= 9; pressIndex++)
            {
                int pressIndx = pressIndex - 1;
                double flowPress = _Helper.GetFloatItemValue("flowPressGasTable_" + pressIndx);

                for (int tempIndex = 1; tempIndex <= 7; tempIndex++)
                {
                    int tempIndx = tempIndex - 1;
                    double flowTemp = _Helper.GetFloatItemValue("flowTempGasTable_" + tempIndx);

                    response = MVCalculation.AGA3Calc(flowPress, flowPressureUnits, flowTemp,
                        flowTemperatureUnits, flowMoleFracs, ref flowZ, ref flowDens);

                    if (response > 0)
                    {
                        Log.Error(string.Format("DensityAGAOperation::BeginAGACalculation: Response code is {0}", response));
                        break;
                    }

                    // For pressure 2 and temperature 5 this gives flowComprFactGasTable_2_5, the
                    // same naming the send operation writes to the device.
                    string tableField = string.Format("{0}{1}_{2}", "flowComprFactGasTable_", pressIndx, tempIndx);

                    // Only Z is stored; the density returned through flowDens is not used.
                    _Helper.Update9x7TableField(tableField, flowZ);
                    Log.Info(string.Format("DensityAGAOperation::BeginAGACalculation: Compressibility Factor {0} value => {1}", tableField, flowZ));
                }

                // The inner break leaves only the temperature loop, so the code is checked again
                // here to stop the pressure loop; cells before the failing one keep their new
                // values and later ones keep what they held.
                if (response > 0)
                {
                    Log.Error(string.Format("DensityAGAOperation::BeginAGACalculation: Response code is {0}", response));
                    break;
                }
            }

            // 0 means every cell was filled; otherwise it is the first failing code.
            return response;
        }

        /// <summary>
        /// Dispose the object
        /// </summary>
        /// <param name="disposable">false called from destructor</param>
        protected override void Dispose(bool disposable)
        {
            // Nulling the helper makes a second Dispose do nothing and makes a later Execute
            // return false.
            if (disposable && _Helper != null)
            {
                _Helper.Dispose();
                _Helper = null;
            }
            base.Dispose(disposable);
        }
    }
}
