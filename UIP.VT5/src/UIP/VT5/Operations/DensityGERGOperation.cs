/*
 * Fills the same 9 by 7 compressibility table as the AGA operation, but through
 * MVCalculation.GERG88Calc. Instead of a full composition, that call takes the calorific value,
 * methane and carbon dioxide fractions, a reference condition code and a standard density. Execute
 * locks the widgets around BeginGERGCalculation and maps a positive response code to error text.
 * It enables SendToDevice only when the run returned 0. The Helper built from the controller
 * supplies every input and receives each computed Z value.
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
    class DensityGERGOperation : OperationBase, IOperation, IDisposable
    {
        #region Members

        Helper _Helper;

        #endregion Members

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="controller">Controller to read and update the controls</param>
        public DensityGERGOperation(IWidgetController controller)
            : base(controller)
        {

            _Helper = new Helper(Controller);
        }

        /// <summary>
        /// Execute the operation
        /// </summary>
        /// <returns>false is execution failed</returns>
        public bool Execute()
        {

            // BeginGERGCalculation does not check the helper itself, so this check must come
            // before it is called.
            if (_Helper == null || Controller == null)
            {
                return false;
            }

            _Helper.SetWidgetState(false);

            int errorCode = BeginGERGCalculation();

            _Helper.SetWidgetState(true);

            // Only positive codes are looked up; 0 and negative codes produce no error text.
            string errorText = errorCode > 0 ? _Helper.GetDescriptor(errorCode) : string.Empty;

            if (!string.IsNullOrEmpty(errorText))
            {

                Log.Error(string.Format("DensityGERGOperation::Execute: Response code is {0}", errorCode));

                _Helper.UpdateErrorInfo(errorText);

            }
            IControl sendToDevice = Controller.GetControl("SendToDevice");

            if (sendToDevice == null)
            {
                return false;
            }
            // A failed run still returns true; false is kept for a missing helper, controller or
            // SendToDevice control.
            sendToDevice.Enabled = errorCode > 0 ? false : true;

            if (errorCode == 0)
            {
                _Helper.SetSuccessfulCalculateWidgetState(true);
            }

            return true;
        }

        /// <summary>
        /// perform the calculation
        /// </summary>
        /// <returns>response code</returns>
        private int BeginGERGCalculation()
        {
            double flowZ = 0.0d;
            double flowDens = 0.0d;

            double flowPressMin = _Helper.GetConfigDoubleItemValue("flowPressGasTable_0");
            double flowPressMax = _Helper.GetConfigDoubleItemValue("flowPressGasTable_8");
            double flowTempMin = _Helper.GetConfigDoubleItemValue("flowTempGasTable_0");
            double flowTempMax = _Helper.GetConfigDoubleItemValue("flowTempGasTable_6");

            // Of the mole fractions only items 2 and 7 are used, each divided by 100, so a stored
            // 90 becomes 0.9.
            float flowCv = _Helper.GetFloatItemValue("CalorificValue");
            float flowMethane = _Helper.GetFloatItemValue("flowMoleFractions_2") / 100.0f;
            float flowCarbondioxide = _Helper.GetFloatItemValue("flowMoleFractions_7") / 100.0f;
            // The device keeps the reference condition as its list index (0 = 14.7 psia 60 F,
            // 1 = 14.7 psia 70 F, 2 = 1013.25 mbar 0 C, 3 = 1013.25 mbar 20 C); SGERG-88 takes
            // its own code for each. Any other index gives 0, which the calculation rejects.
            int[] gergReferenceConditions = { 4, 5, 1, 3 };
            int referenceIndex = _Helper.GetIntItemValue("ReferenceCondition");
            // The bounds check keeps a negative or too large index from throwing; for index 3 the
            // code passed on is 3.
            int flowReferenceCondition = referenceIndex >= 0 && referenceIndex < gergReferenceConditions.Length ? gergReferenceConditions[referenceIndex] : 0;
            double flowStandardDensity = _Helper.GetConfigDoubleItemValue("StandardDensity");

            int flowPressureUnits = _Helper.GetConfigIntItemValue("PressureUnits");
            int flowTemperatureUnits = _Helper.GetConfigIntItemValue("TemperatureUnits");
            int StandardDensityUnits = _Helper.GetConfigIntItemValue("StandardDensityUnits");
            int response = 0;
             // Runs before the loop reads any pressure or temperature of the table.
             _Helper.CalculatePressureTemperatureRange();
            // Counters run 1 to 9 and 1 to 7 and are shifted to 0-based item suffixes, giving 63
            // calls, one per cell.
            for (int pressIndex = 1; pressIndex <= 9; pressIndex++)
            {
                int pressIndx = pressIndex - 1;
                double flowPress = _Helper.GetFloatItemValue("flowPressGasTable_" + pressIndx);

                for (int tempIndex = 1; tempIndex <= 7; tempIndex++)
                {
                    int tempIndx = tempIndex - 1;
                    double flowTemp = _Helper.GetFloatItemValue("flowTempGasTable_" + tempIndx);
                     response = MVCalculation.GERG88Calc
                    (
                        flowPress,                   //calc pressure  
                        flowPressureUnits,           //calc pressure units
                        flowTemp,                    //calc temperature 
                        flowTemperatureUnits,        //calc temperature units
                        flowReferenceCondition,      //SGERG-88 code of the user selection 
                        flowStandardDensity,         //normal density, std density
                        StandardDensityUnits,        //normal units, std units
                        (double)flowCv,              // heating value dry
                        0,                           //mode of CV calculation is dry   
                        (double)flowMethane,         //methane in mole fraction 
                        (double)flowCarbondioxide,   //CO2 in mole fraction 
                        ref flowZ,                   //returns Z density factor 
                        ref flowDens                //returns calculated density 
                    );

                    if (response > 0)
                    {
                        Log.Error(string.Format("DensityGERGOperation::BeginGERGCalculation: Response code is {0}", response));
                        // The failing code's text is shown here, at the cell that failed, before
                        // both loops are left.
                        _Helper.UpdateErrorInfo(_Helper.GetDescriptor(response));
                        break;
                    }

                    // Pressure 0 and temperature 6 give flowComprFactGasTable_0_6.
                    string tableField = string.Format("{0}{1}_{2}", "flowComprFactGasTable_", pressIndx, tempIndx);

                    // Only Z is written back; flowDens is not stored.
                    _Helper.Update9x7TableField(tableField, flowZ);
                    Log.Info(string.Format("DensityGERGOperation::BeginGERGCalculation: Compressibility Factor {0} value => {1}", tableField, flowZ));
                }

                // Repeats the check so a failure also leaves the pressure loop; cells already
                // written keep their new Z values.
                if (response > 0)
                {
                    Log.Error(string.Format("DensityGERGOperation::BeginGERGCalculation: Response code is {0}", response));
                    break;
                }
            }
            // 0 when all 63 cells were computed, else the first positive code.
            return response;
        }

        /// <summary>
        /// Dispose the object
        /// </summary>
        /// <param name="disposable">false called from destructor</param>
        protected override void Dispose(bool disposable)
        {
            // The helper is released only on the disposing path and then nulled, so Execute
            // afterwards returns false.
            if (disposable && _Helper != null)
            {
                _Helper.Dispose();
                _Helper = null;
            }
            base.Dispose(disposable);
        }
    }
}
