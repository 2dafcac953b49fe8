/*
 * Calculates the 9x7 gas table and writes it to the device: nine pressure points, seven
 * temperature points and one compressibility factor for each pair. The calculation reads the end
 * points from the device's ConfigParametersWidget and spaces the points evenly between them. Each
 * cell is stored as four-decimal text in this widget's own data items through Update9x7TableField.
 * The Write methods read those items back through GetFloatItemValue and send them one parameter at
 * a time, stopping at the first error and clearing an item's hot state only after its write
 * succeeds. Progress and errors reach the widget only through IOperationWidget, and Dispose drops
 * the controller and device references.
 */
using System;
using System.Text;
using System.Windows.Media;

using UIP.Common;
using UIP.Data;
using UIP.Network;
using UIP.UI;

using Fdi.Dtm.Ui;

namespace UIP.VT5.Common
{
    /// <summary>
    /// Wraps one widget controller and the device it had at construction, so the operations reach
    /// config values, table cells, device writes and widget state through one object.
    /// </summary>
    internal class Helper : IDisposable
    {
        #region Member Fields

        /// <summary>
        /// Taken from the controller once, in the constructor. It is used both to look up
        /// ConfigParametersWidget and for every device write.
        /// </summary>
        private IDevice _Device;
        public IWidgetController _Controller;

        /// <summary>
        /// Static, so one callback is shared by every Helper. Each Write method invokes it after
        /// showing a write error and before returning.
        /// </summary>
        public static CloseMeRequestHandler _CloseMeRequestCallback = null;

        #endregion

        #region Constructor

        public Helper(IWidgetController widgetController)
        {
            _Controller = widgetController;
            // Cached here, so a device the controller is given later is not seen by this Helper.
            _Device = widgetController.Device;
        }
        #endregion

        #region Public Methods

        internal void CalculatePressureTemperatureRange()
        {
            double PressureMin;
            double PressureMax;
            double TemperatureMin;
            double TemperatureMax;
            double PressIncr;
            double TempIncr;
            int iTable = 0;
            int iPIdx = 0;
            double iPres = 0;
            double iTemp = 0;
            string strPIdx = "0";
            string strPres = "0";
            string strTemp = "0";
            string strCompr = "0";
            string strTIdx = "0";

            // End points come from cells 0 and 8 of the pressure row and 0 and 6 of the
            // temperature row. A missing or unparsable value reads as 0.
            PressureMin  = GetConfigDoubleItemValue("flowPressGasTable_0") ;
            PressureMax = GetConfigDoubleItemValue("flowPressGasTable_8") ;
            TemperatureMin = GetConfigDoubleItemValue("flowTempGasTable_0") ;
            TemperatureMax = GetConfigDoubleItemValue("flowTempGasTable_6");


            // Nine pressure points leave eight gaps and seven temperatures leave six. For example,
            // pressures 1 to 9 give PressIncr 1, and temperatures -20 to 40 give TempIncr 10.
            PressIncr = (PressureMax - PressureMin) / 8;
            TempIncr = (TemperatureMax-TemperatureMin) / 6;

            // The end points are written back so that they show in the same four-decimal form as
            // the calculated cells.
            Update9x7TableField("flowPressGasTable_" + (iPIdx), PressureMin);
            Update9x7TableField("flowTempGasTable_" + (iTable), TemperatureMin);
            Update9x7TableField("flowPressGasTable_" + (8), PressureMax);
            Update9x7TableField("flowTempGasTable_" + (6), TemperatureMax);

            //Compress
            decimal Compr = 1;


            iPIdx = 1;
            // iPIdx runs from 1 to 9 and the factor cell uses iPIdx - 1, while iTable runs from 1
            // to 7 and uses iTable - 1. The factor cells are therefore flowComprFactGasTable_0_0
            // to _8_6, 63 in all. With min 1 and step 1, iPIdx 3 writes 4 to flowPressGasTable_3.
            for (; iPIdx <= 9; iPIdx++)
            {
                strPIdx = Convert.ToString(iPIdx - 1);

                iPres = PressureMin + PressIncr * iPIdx;

                strPres = string.Format("{0}{1}", "flowPressGasTable_", iPIdx);
                // The value is narrowed to float before it is widened back for formatting, so it
                // carries float precision into the four-decimal text.
                Update9x7TableField(strPres, (float)iPres);

                iTable = 1;
                for (; iTable <= 7; iTable++)
                {
                    strTIdx = Convert.ToString(iTable - 1);

                    // Temperatures are set only during the first pressure pass, so each one is
                    // written once rather than nine times.
                    if (iPIdx == 1)
                    {
                        iTemp = TemperatureMin + TempIncr * iTable;
                        strTemp = string.Format("{0}{1}", "flowTempGasTable_", iTable);
                        Update9x7TableField(strTemp, (float)iTemp);
                    }

                    strCompr = string.Format("{0}{1}_{2}", "flowComprFactGasTable_", strPIdx, strTIdx);

                    // Compr never changes from 1, so every factor cell receives 1.0000. Each write
                    // is logged with its cell name.
                    Update9x7TableField(strCompr, (double)Compr);
                    Log.Info(string.Format("Helper::CalculatePressureTemperatureRange: Compressibility Factor {0} value => {1}", strCompr, Compr));
                }
            }
        }

        /// <summary>
        /// Reads from the device's ConfigParametersWidget, not from this controller. It returns 0
        /// for a missing widget, an empty name, a missing item or text that does not parse, so the
        /// caller cannot tell these cases from a real zero.
        /// </summary>
        internal double GetConfigDoubleItemValue(string paramName)
        {
            double result = 0;

            IWidgetController CWC = _Device.GetWidget("ConfigParametersWidget");

            if (CWC == null)
            {
                return 0;
            }

            if (CWC == null|| String.IsNullOrEmpty(paramName))
            {
                return 0;
            }

            var item = CWC.GetItem(paramName);

            if(item == null || item.Value == null)
            {
                Log.Error("Helper::GetConfigDoubleItemValue:Data Item" + paramName + "is null");
                return 0;
            }   
            if(!double.TryParse(item.Value.ToString(),out result))
            {
                return 0;
            }
            return result;
        }

        /// <summary>
        /// Same lookup as GetConfigDoubleItemValue, but parsed as int, so text such as "12.5" fails
        /// to parse and gives 0.
        /// </summary>
        internal int GetConfigIntItemValue(string paramName)
        {
            int result = 0;

            IWidgetController CWC = _Device.GetWidget("ConfigParametersWidget");

            if (CWC == null || String.IsNullOrEmpty(paramName))
            {
                return 0;
            }

            var item = CWC.GetItem(paramName);

            if (item == null || item.Value == null)
            {
                Log.Error("Helper::GetConfigIntItemValue:Data Item" + paramName + "is null");
                return 0;
            }
            if (!int.TryParse(item.Value.ToString(), out result))
            {
                return 0;
            }
            return result;
        }

        /// <summary>
        /// Gets the item value from PV Config group with the key 'paramName'
        /// </summary>
        /// <param name="paramName">The key.</param>
        /// <returns>The item value as type Float</returns>
        internal float GetConfigFloatItemValue(string paramName)
        {
            float result = 0;

            IWidgetController CWC = _Device.GetWidget("ConfigParametersWidget");

            if (CWC == null)
            {
                return 0;
            }

            if (CWC == null || String.IsNullOrEmpty(paramName))
            {
                return 0;
            }

            var item = CWC.GetItem(paramName);

            if (item == null || item.Value == null)
            {
                Log.Error(string.Format("Helper::GetConfigFloatItemValue: Data Item {0} is null, returning default value", paramName));
                return 0;
            }
            if (!float.TryParse(item.Value.ToString(), out result))
            {
                return 0;
            }
            return result;
        }

        /// <summary>
        /// Update calculated 9x7 table fields in Config Parameters section of 9x7 Table UI Py-Vt5
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="paramvalue"></param>
        internal void Update9x7TableField(string paramName, double paramvalue)
        {
            // With no controller or name the call does nothing and logs nothing.
            if (_Controller == null || String.IsNullOrEmpty(paramName))
            {
                return;
            }

            // A name with no control on this widget is skipped before any data item is created, so
            // cells that are not shown receive no value.
            var ctrl = _Controller.GetControl(paramName);

            if (ctrl == null)
            {
                return;
            }

            // The operations read the cell's data item, not the cell, so the value goes to the item
            // whatever control shows it. TableTextBlock and TableTextControl show their item's
            // value; a StaticTextBlock cell has no item of its own and is given the text as well.
            string text = string.Format("{0:0.0000}", paramvalue);
            // Creates the bindable item when the name has none yet, so the first calculation can
            // fill an empty table.
            DataItem item = _Controller.GetOrCreateBindableDataItem(paramName);

            if (item == null)
            {
                Log.Error(string.Format("Helper::Update9x7TableField:Failed to update the value for parameter {0}, data item is null", paramName));
                return;
            }
            item.SetUserValue(text);

            if (ctrl.Definition is StaticTextBlockDefinition)
            {
                SetStaticTableFieldText(ctrl, paramName, text);
            }
        }

        /// <summary>
        /// Kept apart from Update9x7TableField so that only a StaticTextBlock cell needs the WPF
        /// control type.
        /// </summary>
        private void SetStaticTableFieldText(IControl ctrl, string paramName, string text)
        {
            // The definition may say StaticTextBlock while the control instance is another type.
            // In that case the cast yields null and only the item keeps the value.
            var control = ctrl as UIP.Controls.StaticTextBlock;

            if (control == null)
            {
                Log.Error(string.Format("Helper::Update9x7TableField:Failed to update the value for parameter {0}, control is null", paramName));
                return;
            }
            control.Text = text;
        }

        /// <summary>
        /// Set the Write to device button state
        /// </summary>
        /// <param name="state"></param>
        internal void SetWidgetState(bool state)
        {
            // Returns quietly when there is no widget or it does not implement IOperationWidget,
            // so the operation also runs without a window. Per IOperationWidget, false means work
            // is in progress and true means it is done.
            if (_Controller == null || _Controller.Widget == null || !(_Controller.Widget is IOperationWidget))
            {
                return;
            }
            (_Controller.Widget as IOperationWidget).OnSendToDevice(state);
        }

        internal void SetReadWidgetState(bool state)
        {
            if (_Controller == null || _Controller.Widget == null || !(_Controller.Widget is IOperationWidget))
            {
                return;
            }
            (_Controller.Widget as IOperationWidget).OnReRead(state);
        }

        internal void SetSuccessfulCalculateWidgetState(bool state)
        {
            if (_Controller == null || _Controller.Widget == null || !(_Controller.Widget is IOperationWidget))
            {
                return;
            }
            (_Controller.Widget as IOperationWidget).OnSuccessfulCalculation(state);
        }

        /// <summary>
        /// Clears the hot state in ConfigParametersWidget, whereas the Write methods clear it on
        /// this controller.
        /// </summary>
        internal void ClearConfigHotItems(string paramName)
        {
            IWidgetController CWC = _Device.GetWidget("ConfigParametersWidget");

            if (CWC == null)
            {
                return;
            }
            CWC.ClearHotItem(paramName);
        }

        /// <summary>
        /// Method to write TempGasTableValues to device
        /// </summary>
        /// <returns></returns>
        internal FDAStatusCode WriteTempRangeValues()
        {
            // Returns Bad before any write when either reference is missing, for example after
            // Dispose.
            if (_Controller == null || _Device == null)
            {
                return FDAStatusCode.Bad;
            }

            var iTemps = 7;
            var initStatusCode = FDAStatusCode.Good;
            // Writes temperatures 0 to 6 in order. On the first error it shows the message,
            // invokes the close callback and returns that status, so items written before the
            // failure stay cleared and the failed and later items keep their hot state. If every
            // write succeeds, the result is the last Good status.
            for (var Idx = 0; Idx < iTemps; Idx++)
            {
                Log.Info("The Parameter flowTempGasTable_" + Idx + "'s value is sent to the device");
                // The value comes from this widget's item; a missing or unparsable item sends 0 to
                // the device.
                initStatusCode = _Device.Write("flowTempGasTable_" + Idx, GetFloatItemValue("flowTempGasTable_" + Idx));

                if (FDAStatusCode.IsError(initStatusCode))
                {
                    //ERROR MESSAGE
                    string errorMsg = string.Format("Failed to read {0} parameter. \nError message = {1}. \nError code = {2}.\nClose UIP and retry",
                          ("flowTempGasTable_" + Idx), initStatusCode.Message, (uint)initStatusCode.Code);

                    _Controller.ShowErrorMessage(errorMsg);
                    //TO DISABLE FORM
                    _CloseMeRequestCallback.Invoke();
                    return initStatusCode;
                }
                else
                {
                    Log.Info("The Parameter flowTempGasTable_" + Idx + "'s value is successfully written to the device");
                }
                // Reached only after a successful write, because the error branch has already
                // returned.
                _Controller.ClearHotItem("flowTempGasTable_" + Idx);
            }
            return initStatusCode;
        }

        /// <summary>
        /// Method to write PressureGasTableValuesto device
        /// </summary>
        /// <returns></returns>
        internal FDAStatusCode WritePressRangeValues()
        {
            if (_Controller == null || _Device == null)
            {
                return FDAStatusCode.Bad;
            }

            var iPress = 9;
            var initStatusCode = FDAStatusCode.Good;
            // Same flow as WriteTempRangeValues over the nine pressure cells 0 to 8.
            for (var Idx = 0; Idx < iPress; Idx++)
            {
                Log.Info("The Parameter flowPressGasTable_" + Idx + "'s value is sent to the device");
                initStatusCode = _Device.Write("flowPressGasTable_" + Idx, GetFloatItemValue("flowPressGasTable_" + Idx));

                if (FDAStatusCode.IsError(initStatusCode))
                {
                    //ERROR MESSAGE
                    string errorMsg = string.Format("Failed to read {0} parameter. \nError message = {1}. \nError code = {2}.\nClose UIP and retry",
                          ("flowPressGasTable_" + Idx), initStatusCode.Message, (uint)initStatusCode.Code);

                    _Controller.ShowErrorMessage(errorMsg);
                    //TO DISABLE FORM
                    _CloseMeRequestCallback.Invoke();
                    return initStatusCode;
                }
                else
                {
                    Log.Info("The Parameter flowPressGasTable_" + Idx + "'s value is successfully written to the device");
                }
                _Controller.ClearHotItem("flowPressGasTable_" + Idx);
            }
            return initStatusCode;
        }

        /// <summary>
        /// Method to write CompFactTbales to device
        /// </summary>
        /// <returns></returns>
        internal FDAStatusCode WriteCompZValues()
        {
            if (_Controller == null || _Device == null)
            {
                return FDAStatusCode.Bad;
            }

            var iTemps = 7;
            var iPress = 9;
            var initStatusCode = FDAStatusCode.Good;
            // Writes in pressure-major order: _0_0 to _0_6, then _1_0, and so on, 63 writes in
            // all. The break in the inner loop leaves only that loop, so the check after it is
            // what stops the outer loop.
            for (var PIdx = 0; PIdx < iPress; PIdx++)
            {
                for (var TIdx = 0; TIdx < iTemps; TIdx++)
                {
                    Log.Info("The Parameter flowComprFactGasTable_" + PIdx + "_" + TIdx + "'s value is sent to the device");
                    initStatusCode = _Device.Write("flowComprFactGasTable_" + PIdx + "_" + TIdx, GetFloatItemValue("flowComprFactGasTable_" + PIdx + "_" + TIdx));
                    if (FDAStatusCode.IsError(initStatusCode))
                    {
                        //ERROR MESSAGE
                        string errorMsg = string.Format("Failed to read {0} parameter. \nError message = {1}. \nError code = {2}.\nClose UIP and retry",
                              ("flowComprFactGasTable_" + PIdx + "_" + TIdx), initStatusCode.Message, (uint)initStatusCode.Code);

                        _Controller.ShowErrorMessage(errorMsg);
                        //TO DISABLE FORM
                        _CloseMeRequestCallback.Invoke();
                        break;
                    }
                    else
                    {
                        Log.Info("The Parameter flowComprFactGasTable_" + PIdx + "_" + TIdx + "'s value is successfully written to the device");
                    }
                    _Controller.ClearHotItem("flowComprFactGasTable_" + PIdx + "_" + TIdx);
                }
                // Carries the inner loop's error out, so no later row is written and the failing
                // status is returned.
                if (FDAStatusCode.IsError(initStatusCode))
                {
                    break;
                }
            }
            return initStatusCode;
        }
        #endregion

        #region private Methods

        internal float GetFloatItemValue(string paramName)
        {
            float result = 0;
            // Reads this controller's item, not ConfigParametersWidget. A cell stored as "1.2346"
            // returns 1.2346f, and text that does not parse returns 0.
            var item = _Controller.GetItemValue(paramName);

            if (item == null || item.Value == null)
            {
                Log.Error(string.Format("Helper::GetFloatItemValue: Data Item {0} is null, returning default value", paramName));
                return 0;
            }
            if (!float.TryParse(item.Value.ToString(), out result))
            {
                return 0;
            }
            return result;
        }

        internal int GetIntItemValue(string paramName)
        {
            int result = 0;
            var item = _Controller.GetItemValue(paramName);

            if (item == null || item.Value == null)
            {
                Log.Error(string.Format("Helper::GetFloatItemValue: Data Item {0} is null, returning default value", paramName));
                return 0;
            }
            if (!int.TryParse(item.Value.ToString(), out result))
            {
                return 0;
            }
            return result;
        }


        /// <summary>
        /// Builds two lines. The first is the res_ResponseCode format filled with the number; the
        /// second is the res_ResponseDesc format filled with the resource whose key is the enum
        /// member's name. It returns an empty string when there are no resources or the number does
        /// not parse.
        /// </summary>
        internal string GetDescriptor(int result)
        {
            if (_Controller == null || _Controller.ResourceProvider == null)
            {
                Log.Error("CompressibilityFactorFor9X7CalculationOperation::GetDescriptor: Control does not contain a value");
                return string.Empty;
            }

            // Convert the number to the enum value
            ResponseCode enumResult;
            if (!Enum.TryParse(result.ToString(), out enumResult))
            {
                Log.Error("CompressibilityFactorFor9X7CalculationOperation::GetDescriptor: Unable to convert to a string");
                return string.Empty;
            }

            var strBuilder = new StringBuilder();
            var statusResCode = string.Format(_Controller.ResourceProvider.GetString("res_ResponseCode"), result);
            var statusResDesc = string.Format(_Controller.ResourceProvider.GetString("res_ResponseDesc"), _Controller.ResourceProvider.GetString(enumResult.ToString()));

            strBuilder.AppendLine(statusResCode);
            strBuilder.AppendLine(statusResDesc);
            return strBuilder.ToString();
        }

        /// <summary>
        /// Method to Update Bottom's Info Notes 
        /// </summary>
        internal void UpdateErrorInfo(string message)
        {
            // Empty messages are dropped, so a blank note never replaces the current one.
            if (_Controller == null || string.IsNullOrEmpty(message))
            {
                return;
            }

            if (_Controller.Widget == null || !(_Controller.Widget is IOperationWidget))
            {
                return;
            }

            (_Controller.Widget as IOperationWidget).UpdateNoteInfo(message, MessageType.Error);
        }
        /// <summary>
        /// The string is parsed by WPF's BrushConverter, so names such as "Red" and hex forms such
        /// as "#FF0000" are accepted.
        /// </summary>
        public Brush GetBrush(string color)
        {
            BrushConverter converter = new BrushConverter();
            return converter.ConvertFromString(color) as Brush;
        }
        #endregion


        /// <summary>
        /// Only drops the references and does not dispose the controller or device. The static
        /// close callback is left as it is for other instances.
        /// </summary>
        public void Dispose()
        {
            if (_Controller != null)
            {
                _Controller = null;
            }

            if (_Device != null)
            {
                _Device = null;
            }
        }
    }
}
