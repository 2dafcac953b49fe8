/*
 * Provides a WPF device panel that reads gas composition, unit codes, reference settings, a 9 × 7
 * pressure and temperature grid and its 63 compressibility factors, lets the user edit them,
 * recomputes the factors with MvCalcs in AGA8 or SGERG88 mode, and writes them back. Initialize
 * attaches the mole-fraction handlers and calls ReadParametersfromDevice, whose callback fills the
 * controls, the shared range and factor lists and the _flowMoleFraction snapshot; SetRules then
 * shows the panel for the mode and CreateTable builds its bound DataTable. Generate clears
 * PressRangeGasValues, TempRangeGasValues and CompZValues and rebuilds them from the range boxes.
 * Send writes the fractions that differ from the snapshot plus the whole grid, and refreshes the
 * snapshot on success. _isInitialise makes both combo boxes skip their device writes while a read
 * sets them, and edits to the mole-fraction boxes reach a total check through the assistant's
 * Idled event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using MvCalcs;
using uFdiUIP.Core;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Delegates;
using uFdiUIP.DataTypes;
using uFdiUIP.DataTypes.DataValues;
using System.Data;
using ABB.CommonUX.Controls.Notification;
using PanelData;
using System.Windows.Input;

namespace FSx4xx_MV_Calculations_UIP.Control
{
    /// <summary>
    /// Interaction logic for MVCalculations.xaml
    /// </summary>
    public partial class MVCalculations : DataControl
    {
        /// <summary>
        /// Holds Definition cast to MVCalculationsDefinition. When the cast yields null, Initialize
        /// logs and stops before any resource text, combo-box items or device read are set up.
        /// </summary>
        private MVCalculationsDefinition MVCalculationsDefinition;

        /// <summary>
        /// The 21 mole-fraction boxes in device order: position k matches parameter
        /// flowMoleFractions_k and flowMoleFractionValues[k], e.g. position 7 is txtHydrogen and
        /// flowMoleFractions_7. The total checks, GetAGA8valuesfromTextboxes and the read callback
        /// all depend on this order.
        /// </summary>
        private System.Windows.Controls.TextBox[] moleFractionTextBoxes;
        /// <summary>
        /// Current calculation mode: 1 selects AGA8 and 2 SGERG88, the keys of GasModes. It stays 0
        /// until a read or a selection sets it. SetRules ignores values other than 1 and 2, while
        /// the generate and send handlers take any value other than 1 down the SGERG88 path.
        /// </summary>
        private uint _gasMode;

        /// <summary>
        /// Raw unit code from T_UnitCode, passed unchanged to both calculation calls; GetTempUnit
        /// turns the same code into TUnitStr for display.
        /// </summary>
        private int TUnitValue;

        /// <summary>
        /// Raw unit code from P_UnitCode, passed unchanged as the pressure unit to both AGA3Calc
        /// and GERG88Calc.
        /// </summary>
        private int PUnitValue;

        /// <summary>
        /// Raw unit code from Density_UnitCode, passed only to GERG88Calc together with
        /// StandardDensityValue.
        /// </summary>
        private int DensityUnitValue;

        /// <summary>
        /// Standard density read from densityRef. BeginGERGCalculation passes this stored number,
        /// while txtStdDensity only shows it rounded to two decimals.
        /// </summary>
        private double StandardDensityValue;
        private string _tUnitStr;
        private string _pUnitStr;
        private string _densityUnitStr;

        /// <summary>
        /// GasModes for ComboBox (key,value)
        /// </summary>
        private ObservableCollection<KeyValuePair<int, string>> GasModes { get; set; }

        /// <summary>
        /// GasReferenceConditions for ComboBox (key,value)
        /// </summary>
        private ObservableCollection<KeyValuePair<int, string>> GasRefCondns { get; set; }

        /// <summary>
        /// Temperature unit text
        /// </summary>
        public string TUnitStr
        {
            get
            {
                return _tUnitStr;
            }
            set
            {
                _tUnitStr = value;
                // Raising the change lets the XAML bindings show the unit once the read sets it.
                // CreateTable copies TUnitStr into the temperature column headers when it runs, so
                // the headers follow a new unit only on the next table rebuild.
                OnPropertyChanged("TUnitStr");
            }
        }

        /// <summary>
        /// Pressure unit text
        /// </summary>
        public string PUnitStr
        {
            get
            {
                return _pUnitStr;
            }
            set
            {
                _pUnitStr = value;
                // CreateTable puts PUnitStr into each pressure row label, e.g. "P1 [bar]    1.5",
                // when it builds the table.
                OnPropertyChanged("PUnitStr");
            }
        }

        /// <summary>
        /// Density unit text
        /// </summary>
        public string DensityUnitStr
        {
            get
            {
                return _densityUnitStr;
            }
            set
            {
                _densityUnitStr = value;
                // Setting this raises the change for the bound density unit label; the text comes
                // from GetDensityUnit.
                OnPropertyChanged("DensityUnitStr");
            }
        }

        //AGA

        private FlowMoleFraction _flowMoleFraction = new FlowMoleFraction();
        /// <summary>
        /// The four range limits are parsed from txtLoPress, txtUpPress, txtLoTemp and txtUpTemp by
        /// each calculation and again by CalculatePressureTemperatureRange, which builds the grids
        /// from them, so they carry no value from one run to the next.
        /// </summary>
        private double pressureMin;
        private double pressureMax;
        private double tempMin;
        private double tempMax;
        /// <summary>
        /// Notification list
        /// </summary>
        private List<Notification> notifications = new List<Notification>();

        /// <summary>
        /// Set while a read sets the controls from the device values.
        /// </summary>
        bool _isInitialise = false;

        /// <summary>
        /// Number of mole-fraction parameters, flowMoleFractions_0 to flowMoleFractions_20,
        /// matching the 21 boxes in moleFractionTextBoxes.
        /// </summary>
        int FlowMoleFractions = 21;
        /// <summary>
        /// Nine pressure rows and seven temperature columns give the 63 factor parameters Z11 to
        /// Z97. PressureRowSize - 1, which is 8, is also used as the grid column count: one label
        /// column plus seven temperature columns.
        /// </summary>
        int PressureRowSize = 9;
        int TempColSize = 7;
        /// <summary>
        /// Mole fractions in percent, in moleFractionTextBoxes order. The read callback appends to
        /// this list, so it has to be empty before a re-read; btnReadCompressibility_Click clears
        /// it, and GetAGA8valuesfromTextboxes rebuilds it on each valid total.
        /// </summary>
        List<double> flowMoleFractionValues = new List<double>();
        /// <summary>
        /// Pressure grid with the low limit at index 0 and the high limit at index 8. It is filled
        /// by the read or by CalculatePressureTemperatureRange and emptied by ClearTable.
        /// </summary>
        List<double> PressRangeGasValues = new List<double>();
        /// <summary>
        /// Temperature grid of seven points, low at index 0 and high at index 6, filled and emptied
        /// the same way as the pressures.
        /// </summary>
        List<double> TempRangeGasValues = new List<double>();
        /// <summary>
        /// Factors of the grid in row-major order: index (p - 1) * 7 + (t - 1) holds parameter
        /// Z{p}{t}, e.g. Z23 sits at index 9. CreateTable, both calculations and both send methods
        /// depend on this layout.
        /// </summary>
        List<double> CompZValues = new List<double>();
        /// <summary>
        /// Per-mode copies of the last factors, so switching the mode combo box restores what was
        /// generated for that mode. Each starts empty and gets 63 ones on the first switch into its
        /// mode.
        /// </summary>
        List<double> CompZAGAValues = new List<double>();
        List<double> CompZGERGValues = new List<double>();
        List<double> CompZValuesClone = new List<double>();

        string[] Temperaturelabels = new string[] { "T1","T2","T3","T4","T5","T6","T7" };
        /// <summary>
        /// Row label prefixes used by CreateTable, one per pressure row, P1 for index 0 up to P9
        /// for index 8.
        /// </summary>
        string[] Pressurelabels = new string[] { "P1", "P2", "P3", "P4", "P5", "P6", "P7", "P8", "P9" };
        /// <summary>
        /// Receives each text change of the mole-fraction boxes and raises Idled, which runs the
        /// total check through assistant_Idled.
        /// </summary>
        TextBoxControlAssistant assistant;
        
        /// <summary>
        /// Backing table for the AGA8 grid. CreateTable clears and refills this same instance
        /// instead of assigning the property, so the change event below fires only if a caller
        /// replaces the table.
        /// </summary>
        private DataTable _dataTable = new DataTable("table");
      
        public System.Data.DataTable DataTable
        {
            get
            {
                return _dataTable;
            }
            set
            {
                _dataTable = value;
                OnPropertyChanged("DataTable");
            }
        }


        /// <summary>
        /// Backing table for the SGERG88 grid, rebuilt in place by CreateTable in the same layout
        /// as the AGA8 one.
        /// </summary>
        private DataTable _dataTableGERG = new DataTable("tableGERG");

        public DataTable DataTableGERG
        {
            get
            {
                return _dataTableGERG;
            }
            set
            {
                _dataTableGERG = value;
                OnPropertyChanged("DataTableGERG");
            }
        }
        public MVCalculations()
        {
            // Set before InitializeComponent and AddEnumerations so that SelectionChanged events
            // raised while the combo boxes are filled and preset return early instead of writing
            // to the device. It is cleared at the end of the read, and set again by each re-read.
            _isInitialise = true;

            // InitializeComponent creates the named controls that Initialize, the helpers and the
            // handlers below use.
            InitializeComponent();
            //Data Context is required to bind with Grid
            this.DataContext = this;
            // The assistant is built with 1000, and its Idled event drives assistant_Idled, which
            // checks the mole-fraction total in AGA8 mode.
            assistant = new TextBoxControlAssistant(1000);
            assistant.Idled += assistant_Idled;
        }

        /// <summary>
        /// Initialization of the UIP
        /// </summary>
        public override void Initialize()
        {
            // The base initialization runs before Definition is cast below.
            base.Initialize();

            // The order of moleFractionTextBoxes is the order GetAGA8valuesfromTextboxes uses to fill
            // flowMoleFractionValues, which BeginAGACalculation passes to the calculation.
            // Handlers are attached after InitializeComponent, so text set during the first read
            // also goes through the assistant.
            moleFractionTextBoxes = new System.Windows.Controls.TextBox[] {
                    this.txtMethane, this.txtNitrogen, this.txtCarbonDioxide,this.txtEthane,this.txtPropane, txtWater,
                    this.txtHydrogenSulfide,this.txtHydrogen,this.txtCarbonMonoxide,this.txtOxygen,this.txtIsobutane,
                    this.txtnButane,this.txtIsopentane,this.txtnPentane,this.txtnHexane, this.txtnHeptane,this.txtnOctane,this.txtnNonane,
                    this.txtnDecane,this.txtHelium, this.txtArgon
                };
            // Each box gets the same handler, which only forwards to the assistant, so no value is
            // parsed on each keystroke.
            foreach (var item in moleFractionTextBoxes)
                item.TextChanged += new System.Windows.Controls.TextChangedEventHandler(MoleFractionTextBox_TextChanged);

            // as yields null instead of throwing when Definition is of another type, which the
            // branch below handles.
            MVCalculationsDefinition = Definition as MVCalculationsDefinition;

            // On a null definition nothing is read at startup and _isInitialise stays true, so
            // combo selections do not write to the device until a later read completes.
            if (MVCalculationsDefinition == null)
            {
                _Log.Error(String.Format("MVCalculations :: Initialize : Failed to typecast Control definition {0} to MVCalculations definition. MVCalculations Definition is Null", Definition));
                return;
            }
            else
            {
                // Order matters: the resource texts are set, AddEnumerations fills the combo boxes
                // while selection events are still ignored, and only then does the read select the
                // device values in them.
                ApplyXAMLResources();
                AddEnumerations();
                ReadParametersfromDevice();
            }
        }

        /// <summary>
        /// method to set XAML Resources
        /// </summary>
        private void ApplyXAMLResources()
        {
            // Without a ResourceProvider the labels keep the text set in the XAML; each call below
            // looks up one res_ key.
            if (Device.ResourceProvider != null)
            {

                lblGasCalcModeSelection.Content = Device.ResourceProvider.GetString("res_GasCalMode");
                gridMV.Header = Device.ResourceProvider.GetString("res_MainHeader");

                grpPressandTempRangeValues.Header = Device.ResourceProvider.GetString("res_PressTempRange");
                lblLoPress.Content = Device.ResourceProvider.GetString("res_PressLoRange");
                lblLoTemp.Content = Device.ResourceProvider.GetString("res_TempLoRange");
                lblUpPress.Content = Device.ResourceProvider.GetString("res_PressUpRange");
                lblUpTemp.Content = Device.ResourceProvider.GetString("res_TempUpRange");
                lblStdDensity.Content = Device.ResourceProvider.GetString("res_StdDensity");
                lblGasCalcModeSelection.Content = Device.ResourceProvider.GetString("res_GasCalMode");
                btnGenratecompressibility.Content = Device.ResourceProvider.GetString("res_GenerateCompressibilityFactor");
                btnReadCompressibility.Content = Device.ResourceProvider.GetString("res_ReadCompressibilityFactor");
                btnSendtoDevice.Content = Device.ResourceProvider.GetString("res_SendTodevice");
                btnGenratecompressibility.ToolTip = Device.ResourceProvider.GetString("res_GenerateCompressibilityFactorTooltip");
                btnReadCompressibility.ToolTip = Device.ResourceProvider.GetString("res_ReadCompressibilityFactorTooltip");
                btnSendtoDevice.ToolTip = Device.ResourceProvider.GetString("res_SendTodeviceTooltip");

                txtUserInfo.Text = Device.ResourceProvider.GetString("res_UserInfo");
            }
        }

        /// <summary>
        /// methods to add Enumerations
        /// </summary>
        private void AddEnumerations()
        {
            // The keys are the GasComputeType values. The read selects the item whose key matches
            // the device value, WriteGasCalcMode writes the selected key, and _gasMode takes the
            // same key.
            GasModes = new ObservableCollection<KeyValuePair<int, string>>()
            {
                new KeyValuePair<int, string>(1, "ISO12212-2/AGA8"),
                new KeyValuePair<int, string>(2, "ISO12212-3/SGERG88")
            };
            cmbBxGasCalcModeSelection.ItemsSource = GasModes;
            // Presetting index 0 raises SelectionChanged, which returns at once while
            // _isInitialise is set.
            cmbBxGasCalcModeSelection.SelectedIndex = 0;

            // Each key equals the item's position. WriteReferenceCondn writes SelectedIndex as
            // GasRef and the read selects by key, so the two agree only while the keys stay 0 to 3
            // in this order.
            GasRefCondns = new ObservableCollection<KeyValuePair<int, string>>()
            {
              new KeyValuePair<int, string>(0, "14.7 psia 60°F (15.4°C) (UK)"),
              new KeyValuePair<int, string>(1, "14.7 psia70°F (21.6°C) (US)"),
              new KeyValuePair<int, string>(2, "1013.25 mbar and 0°C"),
              new KeyValuePair<int, string>(3, "1013.25 mbar and 20°C")

            };
            cmbRefCondn.ItemsSource = GasRefCondns;
            cmbRefCondn.SelectedIndex = 0;
        }

        #region Helpers

        /// <summary>
        /// Load Progress Bar
        /// </summary>
        private void LoadProgressbar()
        {
            // Shows the busy overlay and disables and dims both panels. Callbacks and catch blocks
            // pair it with UnLoadProgressbar; a path that skips that call leaves the panels
            // disabled.
            grpProgressbar.Visibility = Visibility.Visible;
            gridMV.IsEnabled = false;
            grpCompreesFactorCalcs.IsEnabled = false;
            gridMV.Opacity = 0.2;
            grpCompreesFactorCalcs.Opacity = 0.2;
            gridMV.Background = Brushes.Transparent;
            grpCompreesFactorCalcs.Background = Brushes.Transparent;
            Indicator.Visibility = Visibility.Visible;
            BusyIndicator.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Unload Progress Bar
        /// </summary>
        private void UnLoadProgressbar()
        {
            // Hides the overlay and re-enables both panels at opacity 0.8. Several paths call it
            // more than once in a row, which only sets the same values again.
            grpProgressbar.Visibility = Visibility.Hidden;
            gridMV.IsEnabled = true;
            grpCompreesFactorCalcs.IsEnabled = true;
            Indicator.Visibility = Visibility.Hidden;
            BusyIndicator.Visibility = Visibility.Hidden;
            gridMV.Opacity = 0.8;
            grpCompreesFactorCalcs.Opacity = 0.8;
            gridMV.Background = Brushes.Transparent;
            grpCompreesFactorCalcs.Background = Brushes.Transparent;
        }

        /// <summary>
        /// Display Error Message
        /// </summary>
        /// <param name="infoMsg"></param>
        private void DisplayErrorMessage(string infoMsg)
        {
            try
            {
                // infoMsg is a resource key, e.g. res_UnexpectedError, looked up through
                // Device.ResourceProvider; the notification has a TimeOut of 5000.
                var notification = new Notification
                {
                    TimeOut = 5000,
                    Message = Device.ResourceProvider.GetString(infoMsg),
                    Type = NotificationType.Notification,
                    Severity = NotificationSeverity.Error,
                };
                // Each shown notification is also kept in the notifications list.
                notifications.Add(notification);
                notification.Show();
            }
            catch (Exception ex)
            {
                // A failure here is only logged, so no message reaches the user.
                _Log.EnterBlockMessage("MV Calculations UIP :: DisplayErrorMessage" + ex.Message);
            }
        }
        /// <summary>
        /// Display Notification Message
        /// </summary>
        /// <param name="info"></param>
        /// <param name="msg"></param>
        /// <param name="notificationType"></param>
        /// 
        private void DisplayNotificationMessage(string info, string msg, string notificationType)
        {
            try
            {
                var notification = new Notification();
                // msg is a resource key for Warning, Success and Information. Error (the text
                // GetDescriptor made) and ErrorConfirmation show it as given; ErrorConfirmation
                // offers info through the View button and uses a TimeOut of int.MaxValue, so it
                // stays until dismissed.
                switch (notificationType)
                {
                    case "Warning":
                        notification.TimeOut = 5000;
                        notification.Message = Device.ResourceProvider.GetString(msg);
                        notification.Type = NotificationType.Notification;
                        notification.Severity = NotificationSeverity.Warning;
                        break;
                    case "Success":
                        notification.TimeOut = 5000;
                        notification.Message = Device.ResourceProvider.GetString(msg);
                        notification.Type = NotificationType.Notification;
                        notification.Severity = NotificationSeverity.Success;
                        break;
                    case "Error":
                        notification.TimeOut = 5000;
                        notification.Message = msg;
                        notification.Type = NotificationType.Notification;
                        notification.Severity = NotificationSeverity.Error;
                        break;
                    case "Information":
                        notification.TimeOut = 5000;
                        notification.Message = Device.ResourceProvider.GetString(msg);
                        notification.Type = NotificationType.Notification;
                        notification.Severity = NotificationSeverity.Informational;
                        break;
                    case "ErrorConfirmation":
                        notification.TimeOut = int.MaxValue;
                        notification.Message = msg;
                        notification.Type = NotificationType.Confirmation;
                        notification.Severity = NotificationSeverity.Error;
                        notification.PrimaryButton = new Tuple<string, Action>(Device.ResourceProvider.GetString("res_Okbtn"), PrimaryButton_Click);
                        notification.SecondaryButtons = new Tuple<string, Action>[] { new Tuple<string, Action>(Device.ResourceProvider.GetString("res_Viewbtn"), () => SecondaryButton_Click(info)) };
                        break;

                }
                // A notificationType that matches no case still shows the notification, with only
                // what its constructor sets.
                notifications.Add(notification);
                notification.Show();
            }
            catch (Exception ex)
            {
                // Falls back to the plain error notification and releases the overlay in case it
                // was showing.
                DisplayErrorMessage("res_UnexpectedError");
                _Log.Error("MV Calculations UIP :: DisplayNotificationMessage" + ex.StackTrace);
                UnLoadProgressbar();
            }
        }

        /// <summary>
        /// Action for Primary Button in Notification
        /// </summary>
        private void PrimaryButton_Click()
        {
        }
        /// <summary>
        /// Action for Secordary button in Notification
        /// </summary>
        private void SecondaryButton_Click(string msg)
        {
            // Shows the detail text collected as MessageInfo in a modal warning box, with
            // res_ErrorResponseMsg as its caption.
            MessageBox.Show(msg, Device.ResourceProvider.GetString("res_ErrorResponseMsg"), MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>
        /// Get Temp Unit String
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>

        private string GetTempUnit(int unit)
        {
            // Maps the device unit code to label text. An unknown code gives an empty string, so a
            // column header then reads "T1 []".
            switch (unit)
            {
                case 32://UnitOfTemperature_DegC
                    return "degC";

                case 33://UnitOfTemperature_DegF
                    return "degF";

                case 35://UnitOfTemperature_Kelvin
                    return "Kelvin";

                default:
                    return string.Empty;
            }
        }


        /// <summary>
        /// Get Pressure Unit String
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        private string GetPressUnit(int unit)
        {
            // Code 9 returns an empty string like an unlisted code, so the row label then reads
            // "P1 []    " followed by the pressure.
            switch (unit)
            {
                case 11://UnitOfPressure_Pascal
                    return "Pa";

                case 12://UnitOfPressure_KiloPascal
                    return "kPa";

                case 237://UnitOfPressure_MegaPascal
                    return "MPa";

                case 7://UnitOfPressure_Bar
                    return "bar";

                case 8://UnitOfPressure_MilliBar
                    return "mbar";

                case 6://UnitOfPressure_Psi
                    return "psi";

                case 10://UnitOfPressure_KiloGramPerSquareCentimeter
                    return "kg/SqCm";

                case 9://UnitOfPressure_MillimeterOfMercuryAt_0DegreeCelcius
                    return "";
            }
            return string.Empty;
        }

        /// <summary>
        /// Get Density Unit String
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        private string GetDensityUnit(int unit)
        {
            // Unlisted codes give an empty string for DensityUnitStr.
            switch (unit)
            {
                case 92://UnitOfDensity_KgPerCubicMeter
                    return "kg/Cum";

                case 91://UnitOfDensity_GramPerCubicCentimeter
                    return "g/Cucm";

                case 96://UnitOfDensity_KilogramPerLitre
                    return "kg/L";

                case 95://UnitOfDensity_GramPerMilliLitre
                    return "g/mL";

                case 97://UnitOfDensity_GramPerLitre
                    return "g/L";

                case 98://UnitOfDensity_PoundMassPerCubicInch
                    return "lb/Cuin";

                case 94://UnitOfDensity_PoundMassPerCubicFoot
                    return "lb/Cuft";

                default:
                    return string.Empty;

            }
        }


        /// <summary>
        /// Read Parameters from Device
        /// </summary>
        private void ReadParametersfromDevice()
        {
            // Builds one read request of 107 parameters: 7 settings, 21 mole fractions, 9
            // pressures, 7 temperatures and 63 factors. The callback parses them into the fields,
            // lists and controls; the lists it appends to must be cleared beforehand.
            LoadProgressbar();
            Indicator.Content = Device.ResourceProvider.GetString("res_readparametersfromdevice");
            //Read list of params
            var readParamList = new DpiList<ReadSpecifier>();
            // The three unit codes come back as raw numbers, which GetTempUnit, GetPressUnit and
            // GetDensityUnit turn into labels.
            readParamList.Add(new ReadSpecifier("T_UnitCode")); //IF
            readParamList.Add(new ReadSpecifier("P_UnitCode")); //IF
            readParamList.Add(new ReadSpecifier("Density_UnitCode")); //IF
            readParamList.Add(new ReadSpecifier("densityRef"));
            readParamList.Add(new ReadSpecifier("refCalorifcValue"));
            readParamList.Add(new ReadSpecifier("GasRef"));
            readParamList.Add(new ReadSpecifier("GasComputeType"));


            //Get gas param
            for (int i = 0; i < FlowMoleFractions; i++)
            {
                // Mole-fraction names are numbered from 0, e.g. flowMoleFractions_20 is the last,
                // while the PA_, TA_ and Z names below start at 1.
                readParamList.Add(new ReadSpecifier(("flowMoleFractions_" + i.ToString())));
            }
            //Get AGA param
            for (int i = 1; i <= PressureRowSize; i++)
            {
                // PA_1 to PA_9 are the pressure grid points, from the low limit to the high limit.
                readParamList.Add(new ReadSpecifier(("PA_" + i.ToString())));
            } 
            for (int i = 1; i <= TempColSize; i++)
            {
                // TA_1 to TA_7 are the temperature grid points, from the low limit to the high
                // limit.
                readParamList.Add(new ReadSpecifier(("TA_" + i.ToString())));
            }

            for (int j = 1; j <= PressureRowSize; j++)
            {
                for (int i = 1; i <= TempColSize; i++)
                {
                    // Names join the pressure row and temperature column digits, e.g. row 3,
                    // column 5 gives Z35. Both sizes stay below 10, so each index is one digit.
                    readParamList.Add(new ReadSpecifier(("Z" + j.ToString() + i.ToString())));
                }
            }
            

            var operationContext = new uFdiUIP.Core.Common.OperationContext { OperationMode = OperationMode.ScanAllBlocks };

            //call Read
            Controller.ReadAsync(operationContext, readParamList,
               delegate (DpiList<ReadResult> readResponse)
               {
                   //Checks whether Controller/Device is Disposed
                   if ((Controller == null) || (Controller.Device == null)) return;

                   // With no result list only the overlay and _isInitialise are reset; the
                   // controls keep their previous values.
                   if (readResponse == null)
                   {
                       UnLoadProgressbar();
                       _Log.Error("ReadFromDevice : ReadAsync or ReadAsync.ResultCollection is Null.");
                       _isInitialise = false;
                       return;
                   }

                   // An empty list skips parsing and goes straight to the cleanup after this
                   // block.
                   if (readResponse.Count > 0)
                   {
                       bool IsError = false;
                       String MessageInfo = string.Empty;
                       String Message = Device.ResourceProvider.GetString("res_ErrorResponseMsg");

                       // A bad status without DiagnosticInfo is taken as a lost connection and
                       // replaces the message. One with diagnostics is logged and appended to
                       // MessageInfo, joined by ";\n" after the first. Parsing below still runs
                       // for the values that did arrive.
                       foreach (ReadResult reply in readResponse)
                       {
                           if (reply.IsStatusBad() && reply.DiagnosticInfo == null)
                           {
                               MessageInfo = Device.ResourceProvider.GetString("res_CloseReopenUIP");
                               Message = Device.ResourceProvider.GetString("res_CommunicationLostMsg");
                               _Log.Error("MV Calculations UIP - Communication Lost");
                               IsError = true;
                               UnLoadProgressbar();
                           }
                           else if (reply.IsStatusBad() && reply.DiagnosticInfo != null)
                           {
                               _Log.Error("MV Calculations UIP - Read Failed for Param: " + reply.Name + ", Error: " + reply.DiagnosticInfo.ErrorText.Text);
                               if (IsError)
                                   MessageInfo += ";\n" + Device.ResourceProvider.GetString("res_param") + reply.Name + ", " + Device.ResourceProvider.GetString("res_Error") + reply.DiagnosticInfo.ErrorText.Text;
                               else
                                   MessageInfo = Device.ResourceProvider.GetString("res_ReadFailedMsg") + " " + reply.Name + ", " + Device.ResourceProvider.GetString("res_Error") + " " + reply.DiagnosticInfo.ErrorText.Text;

                               IsError = true;
                               UnLoadProgressbar();
                           }

                       }

                       try
                       {
                           // Find returns null for a missing name and GetValue may be null for a
                           // failed one; either skips the block and leaves the field as it was.
                           var tUnitResult = readResponse.Find(delegate (ReadResult R) { return R.Name.Equals("T_UnitCode"); });
                           if (tUnitResult?.GetValue() != null)
                           {
                               TUnitValue = Convert.ToInt32(tUnitResult.GetValue());
                               TUnitStr = GetTempUnit(Convert.ToInt32(tUnitResult.GetValue()));
                           }


                           ReadResult pUnitResult = readResponse.Find(delegate (ReadResult R) { return R.Name.Equals("P_UnitCode"); });
                           if (pUnitResult?.GetValue() != null)
                           {
                               PUnitValue = Convert.ToInt32(pUnitResult.GetValue());
                               PUnitStr = GetPressUnit(Convert.ToInt32(pUnitResult.GetValue()));
                             
                           }


                           ReadResult densityUnitResult = readResponse.Find(delegate (ReadResult R) { return R.Name.Equals("Density_UnitCode"); });
                           if (densityUnitResult?.GetValue() != null)
                           {
                               DensityUnitValue = Convert.ToInt32(densityUnitResult.GetValue());
                               DensityUnitStr = GetDensityUnit(Convert.ToInt32(densityUnitResult.GetValue()));
                           }

                           ReadResult densityRefResult = readResponse.Find(delegate (ReadResult R) { return R.Name.Equals("densityRef"); });
                           if (densityRefResult?.GetValue() != null)
                           {
                               StandardDensityValue = Convert.ToDouble(densityRefResult.GetValue());
                               // The box shows two decimals, e.g. 0.83456 as "0.83", while
                               // StandardDensityValue keeps the full number for the calculation.
                               txtStdDensity.Text = Convert.ToDouble(densityRefResult.GetValue()).ToString("F2");
                           }

                           ReadResult calorificValueResult = readResponse.Find(delegate (ReadResult R) { return R.Name.Equals("refCalorifcValue"); });
                           if (calorificValueResult?.GetValue() != null)
                           {
                               txtCalorificVal.Text = Convert.ToDouble(calorificValueResult.GetValue()).ToString("F2");
                               // The snapshot is rounded through the same "F2" text as the box,
                               // e.g. 38.456 becomes 38.46 in both, so
                               // WriteGERGCalculationsToDevice finds them equal and skips
                               // refCalorifcValue unless the user edits it.
                               _flowMoleFraction.CaloricficVal = Convert.ToDouble(Convert.ToDouble(calorificValueResult.GetValue()).ToString("F2"));
                           }

                           ReadResult gasRefResult = readResponse.Find(delegate (ReadResult R) { return R.Name.Equals("GasRef"); });
                           if (gasRefResult?.GetValue() != null)
                           {
                               int GasReferenceValue = Convert.ToInt32(gasRefResult.GetValue());
                               // During a read _isInitialise is still true, so this selection
                               // change does not write GasRef back. A value that is not one of the
                               // keys 0..3 makes First() throw, which lands in the catch below.
                               cmbRefCondn.SelectedIndex = cmbRefCondn.Items.IndexOf(GasRefCondns.Where(x => x.Key == GasReferenceValue).First());
                               // Snapshot of the device reference condition, compared by
                               // WriteGERGCalculationsToDevice against the selected index.
                               _flowMoleFraction.RefCondnVal = GasReferenceValue;
                           }

                           ReadResult gasComputeTypeResult = readResponse.Find(delegate (ReadResult R) { return R.Name.Equals("GasComputeType"); });
                           if (gasComputeTypeResult?.GetValue() != null)
                           {
                               int GasValue = Convert.ToInt32(gasComputeTypeResult.GetValue());
                               // Selects the mode by key. As for GasRef, an unknown value makes
                               // First() throw into the catch, which also skips the remaining
                               // values and SetRules.
                               cmbBxGasCalcModeSelection.SelectedIndex = cmbBxGasCalcModeSelection.Items.IndexOf(GasModes.Where(x => x.Key == GasValue).First());
                               // _gasMode is set before SetRules runs below, so the panel shown
                               // matches the device mode.
                               _gasMode = Convert.ToUInt16(GasValue);
                               _flowMoleFraction.GasStdModeVal = GasValue;
                           }


                           //gas properties

                           for (int i = 0; i < FlowMoleFractions; i++)
                           {
                               // Names are looked up by index, so the values are appended in
                               // device order.
                               ReadResult moleFractionResult = readResponse.Find(delegate (ReadResult R) { return R.Name.Equals("flowMoleFractions_" + i.ToString()); });
                               if (moleFractionResult?.GetValue() != null)
                               {
                                   // Each value is rounded to two decimals through text, e.g.
                                   // 85.678 becomes 85.68, matching what the boxes show. A missing
                                   // value is skipped, not replaced, so positions line up with the
                                   // boxes only when all 21 arrive.
                                   flowMoleFractionValues.Add(Convert.ToDouble(Convert.ToDouble(moleFractionResult.GetValue()).ToString("F2")));
                               }
                           }
                           // Assigns the 21 values by position; this needs all 21 entries, and a
                           // shorter list throws into the catch. Each assignment also seeds
                           // _flowMoleFraction, the snapshot the send methods compare against.
                           if(flowMoleFractionValues.Count > 0)
                           {
                               txtMethane.Text = flowMoleFractionValues[0].ToString();
                               _flowMoleFraction.Methane = flowMoleFractionValues[0];
                               txtNitrogen.Text = flowMoleFractionValues[1].ToString();
                               _flowMoleFraction.Nitrogen = flowMoleFractionValues[1];
                               txtCarbonDioxide.Text = flowMoleFractionValues[2].ToString();
                               _flowMoleFraction.CarbonDioxide = flowMoleFractionValues[2];
                               // Carbon dioxide and hydrogen are also copied into the SGERG88
                               // boxes, which are what BeginGERGCalculation and
                               // WriteGERGCalculationsToDevice read.
                               txtSGERG88Carbon.Text = flowMoleFractionValues[2].ToString();
                               txtEthane.Text = flowMoleFractionValues[3].ToString();
                               _flowMoleFraction.Ethane = flowMoleFractionValues[3];
                               txtPropane.Text = flowMoleFractionValues[4].ToString();
                               _flowMoleFraction.Propane = flowMoleFractionValues[4];
                               txtWater.Text = flowMoleFractionValues[5].ToString();
                               _flowMoleFraction.Water = flowMoleFractionValues[5];
                               txtHydrogenSulfide.Text = flowMoleFractionValues[6].ToString();
                               _flowMoleFraction.HydrogenSulfide = flowMoleFractionValues[6];
                               txtHydrogen.Text = flowMoleFractionValues[7].ToString();
                               _flowMoleFraction.Hydrogen = flowMoleFractionValues[7];
                               txtSGERG88Hydrogen.Text = flowMoleFractionValues[7].ToString();
                               txtCarbonMonoxide.Text = flowMoleFractionValues[8].ToString();
                               _flowMoleFraction.CarbonMonoxide = flowMoleFractionValues[8];
                               txtOxygen.Text = flowMoleFractionValues[9].ToString();
                               _flowMoleFraction.Oxygen = flowMoleFractionValues[9];
                               txtIsobutane.Text = flowMoleFractionValues[10].ToString();
                               _flowMoleFraction.Isobutane = flowMoleFractionValues[10];
                               txtnButane.Text = flowMoleFractionValues[11].ToString();
                               _flowMoleFraction.nButane = flowMoleFractionValues[11];
                               txtIsopentane.Text = flowMoleFractionValues[12].ToString();
                               _flowMoleFraction.Isopentane = flowMoleFractionValues[12];
                               txtnPentane.Text = flowMoleFractionValues[13].ToString();
                               _flowMoleFraction.nPentane = flowMoleFractionValues[13];
                               txtnHexane.Text = flowMoleFractionValues[14].ToString();
                               _flowMoleFraction.nHexane = flowMoleFractionValues[14];
                               txtnHeptane.Text = flowMoleFractionValues[15].ToString();
                               _flowMoleFraction.Heptane = flowMoleFractionValues[15];
                               txtnOctane.Text = flowMoleFractionValues[16].ToString();
                               _flowMoleFraction.Octane = flowMoleFractionValues[16];
                               txtnNonane.Text = flowMoleFractionValues[17].ToString();
                               _flowMoleFraction.Nonane = flowMoleFractionValues[17];
                               txtnDecane.Text = flowMoleFractionValues[18].ToString();
                               _flowMoleFraction.Decane = flowMoleFractionValues[18];
                               txtHelium.Text = flowMoleFractionValues[19].ToString();
                               _flowMoleFraction.Helium = flowMoleFractionValues[19];
                               txtArgon.Text = flowMoleFractionValues[20].ToString();
                               _flowMoleFraction.Argon = flowMoleFractionValues[20];
                           }

                           //Pressure Labels
                           for (int i = 1; i <= PressureRowSize; i++)
                           {
                               ReadResult pressureResult = readResponse.Find(delegate (ReadResult R) { return R.Name.Equals("PA_" + i.ToString()); });
                               if (pressureResult?.GetValue() != null)
                               {
                                   // Pressures are rounded to three decimals through text, e.g.
                                   // 12.34567 becomes 12.346.
                                   PressRangeGasValues.Add(Convert.ToDouble(Convert.ToDouble(pressureResult.GetValue()).ToString("F3")));
                               }
                           }

                           //Temperature labels
                           for (int i = 1; i <= TempColSize; i++)
                           {
                               ReadResult temperatureResult = readResponse.Find(delegate (ReadResult R) { return R.Name.Equals("TA_" + i.ToString()); });
                               if (temperatureResult?.GetValue() != null)
                               {
                                   TempRangeGasValues.Add(Convert.ToDouble(Convert.ToDouble(temperatureResult.GetValue()).ToString("F3")));
                               }
                           }

                           //pressure and temperature
                           if (PressRangeGasValues.Count > 0)
                           {
                               // The first and last grid points become the range limits, shown
                               // with five decimals, e.g. 12.346 as "12.34600". Index 8 needs all
                               // nine pressures.
                               txtLoPress.Text = PressRangeGasValues[0].ToString("F5");
                               txtUpPress.Text = PressRangeGasValues[8].ToString("F5");
                           }
                           if (TempRangeGasValues.Count > 0)
                           {
                               txtLoTemp.Text = TempRangeGasValues[0].ToString("F5");
                               // Index 6 is the seventh and highest temperature point.
                               txtUpTemp.Text = TempRangeGasValues[6].ToString("F5");
                           }

                           // Reads in the same row-major order the request used, so CompZValues[(p
                           // - 1) * 7 + (t - 1)] is Z{p}{t}.
                           for (int i = 1; i <= PressureRowSize; i++)
                           {
                               for (int j = 1; j <= TempColSize; j++)
                               {
                                   ReadResult factorResult = readResponse.Find(delegate (ReadResult R) { return R.Name.Equals("Z" + i.ToString() + j.ToString()); });
                                   if (factorResult?.GetValue() != null)
                                   {
                                       // Factors read back are rounded to three decimals, while
                                       // generated ones keep four.
                                       CompZValues.Add(Convert.ToDouble(Convert.ToDouble(factorResult.GetValue()).ToString("F3")));
                                   }
                               }
                           }
                           // SetRules, which shows the mode panel and builds the table, runs only
                           // after a read with no bad result; otherwise the confirmation
                           // notification carries the collected details.
                           if (IsError)
                           {
                               DisplayNotificationMessage(MessageInfo, Message, "ErrorConfirmation");
                           }
                           else
                           {
                               DisplayNotificationMessage("", "res_readparametersfromdevicecompleted", "Success");
                               SetRules();
                           }
                       }
                       catch (Exception ex)
                       {
                           _Log.Error("MVCalculations :: ReadParametersfromDevice" + ex.StackTrace);
                           UnLoadProgressbar();
                           DisplayErrorMessage("res_UnexpectedError");
                       }
                   }
                   // Reached after parsing or after an empty list. The mole-fraction total is
                   // checked here only in AGA8 mode.
                   UnLoadProgressbar();
                   if (_gasMode == 1)
                       GetMoleFractionsTotal();
                   // Cleared last, after the read has set both combo boxes, so only later user
                   // selections write to the device.
                   _isInitialise = false;
               }
           );
        }

        /// <summary>
        /// Finad total Gas percentage
        /// </summary>
        private void GetMoleFractionsTotal()
        {
            // Adds up the parsable box values below 100. A box holding 100 or more is reset to
            // "0.00", which raises TextChanged again; text that does not parse counts as 0.
            double n = 0;
            double value = 0;

            foreach (System.Windows.Controls.TextBox item in moleFractionTextBoxes)
            {
               
                if (double.TryParse(item.Text, out n))
                {
                    if (n >= 100)
                        item.Text = "0.00";
                    else if (n < 100)
                        value = value + n;
                }
            }
            // G15 prints the sum with up to 15 significant digits, e.g. 80 + 15.5 + 4.5 prints
            // "100".
            txtMoleFractionsTot.Text = value.ToString("G15");
           
          

            // The check is on the printed text, so the sum must format exactly as "100". It is
            // printed with 15 significant digits, which hides the floating-point residue of the
            // sum; a sum like 99.99 fails and the box turns red.
            if (txtMoleFractionsTot.Text != "100")
            {

                DisplayNotificationMessage("", "res_MoleFractionTotMessage", "Information");
                
                // This only marks the total red; CheckAGATextboxesTotal sets the border back to
                // black once the sum reaches 100.
                txtMoleFractionsTot.BorderBrush = Brushes.Red;
            }

        }

        /// <summary>
        /// Set Controls based on Stored response
        /// </summary>
        private void SetRules()
        {
            // Mode 1 shows the AGA8 controls and table, mode 2 the SGERG88 ones, each with a
            // header from resources, and both rebuild the table with CreateTable. Any other mode
            // changes nothing, and exceptions are only logged.
            try
            {
                switch (_gasMode)
                {
                    case 1: //AGA
                        gridSGERG88.Visibility = Visibility.Hidden;
                        gridAGA8.Visibility = Visibility.Visible;
                        grpCompreesFactorCalcsTable.Visibility = Visibility.Visible;
                        gridwithButtons.Visibility = Visibility.Visible;
                        grpCompreesFactorGERG.Visibility = Visibility.Hidden;
                        grpCompreesFactorCalcs.Header = Device.ResourceProvider.GetString("res_HeaderDensitywithAGA8");
                        CreateTable(_gasMode);
                        break;
                    case 2://SGERG
                        gridAGA8.Visibility = Visibility.Hidden;
                        grpCompreesFactorCalcsTable.Visibility = Visibility.Hidden;
                        gridSGERG88.Visibility = Visibility.Visible;
                        gridwithButtons.Visibility = Visibility.Visible;
                        grpCompreesFactorGERG.Visibility = Visibility.Visible;
                        grpCompreesFactorCalcs.Header = Device.ResourceProvider.GetString("res_HeaderDensitywithGERG88");
                        CreateTable(_gasMode);
                        break;

                }
            }
            catch (Exception ex)
            {
                _Log.Error("MVCalculations :: SetRules" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Rebuilds the table for the given mode from the range and factor lists: a "Ranges Values"
        /// label column and columns T1 to T7, a first row of the seven temperatures, then one row
        /// per pressure with its seven factors. It needs nine pressures and seven temperatures even
        /// without factors; shorter lists throw into the catch, which shows the unexpected-error
        /// notification. temp[2] is a copy of CompZValues.
        /// </summary>
        private void CreateTable(uint gasMode)
        {
            try
            {
                List<List<double>> temp= new List<List<double>>();
                for (int i = 0; i < 3; i++)
                {
                    temp.Add(new List<double>());
                }
                foreach (var item in PressRangeGasValues)
                {
                    temp[0].Add(item);
                }
                foreach (var item in TempRangeGasValues)
                {
                    temp[1].Add(item);
                }
                foreach (var item in CompZValues)
                {
                    temp[2].Add(item);
                }

                switch (gasMode)
                {
                    case 1:

                        // Rows are cleared before columns, and the columns are rebuilt so the
                        // headers pick up the current TUnitStr.
                        _dataTable.Clear();
                        _dataTable.Columns.Clear();
                       

                        // i runs from 0 to 7: i = 0 adds "Ranges Values", and i = 1 to 7 add
                        // headers such as "T1 [degC]".
                        for (int i = 0; i < PressureRowSize-1; i++)
                        {
                            if (i==0)
                            _dataTable.Columns.Add("Ranges Values");
                            else
                            _dataTable.Columns.Add("T"+ i.ToString() +" ["+ TUnitStr + "]");
                        }

                        // Columns added by name alone hold strings, so the numbers are stored as
                        // text in the table.
                        _dataTable.Rows.Add(" ", TempRangeGasValues[0], TempRangeGasValues[1], TempRangeGasValues[2], TempRangeGasValues[3], TempRangeGasValues[4], TempRangeGasValues[5],TempRangeGasValues[6]);
                        // Without factors only the temperature row is shown. With them, row r
                        // takes temp[2][(r - 1) * 7] to temp[2][(r - 1) * 7 + 6]; e.g. P2 uses
                        // indexes 7 to 13, so all 63 entries are needed.
                        if (temp[2].Count>0)
                        { 
                            // The label joins the prefix, the unit and the pressure, e.g. "P1
                            // [bar]    1.5".
                            _dataTable.Rows.Add(Pressurelabels[0] +" ["+PUnitStr+"]    "+ PressRangeGasValues[0].ToString(), temp[2][0], temp[2][1], temp[2][2], temp[2][3], temp[2][4], temp[2][5], temp[2][6]);
                            _dataTable.Rows.Add(Pressurelabels[1] +" ["+PUnitStr+"]    " + PressRangeGasValues[1].ToString(), temp[2][7], temp[2][8], temp[2][9], temp[2][10], temp[2][11], temp[2][12], temp[2][13]);
                            _dataTable.Rows.Add(Pressurelabels[2] +" ["+PUnitStr+"]    " + PressRangeGasValues[2].ToString(), temp[2][14], temp[2][15], temp[2][16], temp[2][17], temp[2][18], temp[2][19], temp[2][20]);
                            _dataTable.Rows.Add(Pressurelabels[3] +" ["+PUnitStr+"]    " + PressRangeGasValues[3].ToString(), temp[2][21], temp[2][22], temp[2][23], temp[2][24], temp[2][25], temp[2][26], temp[2][27]);
                            _dataTable.Rows.Add(Pressurelabels[4] +" ["+PUnitStr+"]    " + PressRangeGasValues[4].ToString(), temp[2][28], temp[2][29], temp[2][30], temp[2][31], temp[2][32], temp[2][33], temp[2][34]);
                            _dataTable.Rows.Add(Pressurelabels[5] +" ["+PUnitStr+"]    " + PressRangeGasValues[5].ToString(), temp[2][35], temp[2][36], temp[2][37], temp[2][38], temp[2][39], temp[2][40], temp[2][41]);
                            _dataTable.Rows.Add(Pressurelabels[6] +" ["+PUnitStr+"]    " + PressRangeGasValues[6].ToString(), temp[2][42], temp[2][43], temp[2][44], temp[2][45], temp[2][46], temp[2][47], temp[2][48]);
                            _dataTable.Rows.Add(Pressurelabels[7] +" ["+PUnitStr+"]    " + PressRangeGasValues[7].ToString(), temp[2][49], temp[2][50], temp[2][51], temp[2][52], temp[2][53], temp[2][54], temp[2][55]);
                            _dataTable.Rows.Add(Pressurelabels[8] +" ["+PUnitStr+"]    "+ PressRangeGasValues[8].ToString(), temp[2][56], temp[2][57], temp[2][58], temp[2][59], temp[2][60], temp[2][61], temp[2][62]);
                        }
                      
                        // The grid binds through this control's DataTable property, and its
                        // columns are generated from the table.
                        datagridAGA.DataContext = this;
                        datagridAGA.ColumnWidth = DataGridLength.Auto;
                        // Columns size to their content but no narrower than 98.
                        datagridAGA.MinColumnWidth = 98;
                        break;

                    case 2:

                        // Same layout as the AGA8 case, built into the SGERG88 table and grid.
                        _dataTableGERG.Clear();
                        _dataTableGERG.Columns.Clear();

                        for (int i = 0; i < PressureRowSize-1; i++)
                        {
                            if (i==0)
                            _dataTableGERG.Columns.Add("Ranges Values");
                            else
                            _dataTableGERG.Columns.Add("T"+i.ToString() + " ["+ TUnitStr + "]");

                        }

                        _dataTableGERG.Rows.Add(" ", TempRangeGasValues[0], TempRangeGasValues[1], TempRangeGasValues[2], TempRangeGasValues[3], TempRangeGasValues[4], TempRangeGasValues[5], TempRangeGasValues[6]);
                        if (temp[2].Count > 0)
                        {
                            _dataTableGERG.Rows.Add(Pressurelabels[0] + " [" + PUnitStr + "]    " + PressRangeGasValues[0].ToString(), temp[2][0], temp[2][1], temp[2][2], temp[2][3], temp[2][4], temp[2][5], temp[2][6]);
                            _dataTableGERG.Rows.Add(Pressurelabels[1] + " [" + PUnitStr + "]    " + PressRangeGasValues[1].ToString(), temp[2][7], temp[2][8], temp[2][9], temp[2][10], temp[2][11], temp[2][12], temp[2][13]);
                            _dataTableGERG.Rows.Add(Pressurelabels[2] + " [" + PUnitStr + "]    " + PressRangeGasValues[2].ToString(), temp[2][14], temp[2][15], temp[2][16], temp[2][17], temp[2][18], temp[2][19], temp[2][20]);
                            _dataTableGERG.Rows.Add(Pressurelabels[3] + " [" + PUnitStr + "]    " + PressRangeGasValues[3].ToString(), temp[2][21], temp[2][22], temp[2][23], temp[2][24], temp[2][25], temp[2][26], temp[2][27]);
                            _dataTableGERG.Rows.Add(Pressurelabels[4] + " [" + PUnitStr + "]    " + PressRangeGasValues[4].ToString(), temp[2][28], temp[2][29], temp[2][30], temp[2][31], temp[2][32], temp[2][33], temp[2][34]);
                            _dataTableGERG.Rows.Add(Pressurelabels[5] + " [" + PUnitStr + "]    " + PressRangeGasValues[5].ToString(), temp[2][35], temp[2][36], temp[2][37], temp[2][38], temp[2][39], temp[2][40], temp[2][41]);
                            _dataTableGERG.Rows.Add(Pressurelabels[6] + " [" + PUnitStr + "]    " + PressRangeGasValues[6].ToString(), temp[2][42], temp[2][43], temp[2][44], temp[2][45], temp[2][46], temp[2][47], temp[2][48]);
                            _dataTableGERG.Rows.Add(Pressurelabels[7] + " [" + PUnitStr + "]    " + PressRangeGasValues[7].ToString(), temp[2][49], temp[2][50], temp[2][51], temp[2][52], temp[2][53], temp[2][54], temp[2][55]);
                            _dataTableGERG.Rows.Add(Pressurelabels[8] + " [" + PUnitStr + "]    " + PressRangeGasValues[8].ToString(), temp[2][56], temp[2][57], temp[2][58], temp[2][59], temp[2][60], temp[2][61], temp[2][62]);
                        }
                        datagridGERG.DataContext = this;
                        datagridGERG.ColumnWidth = DataGridLength.Auto;
                        datagridGERG.MinColumnWidth = 98;
                        break;
                }


            }
            catch (Exception ex)
            {
                _Log.Error("MVCalculations :: CreateTable" + ex.StackTrace);
                DisplayErrorMessage("res_UnexpectedError");
            }
        }

        /// <summary>
        /// Set Datagrid columns binding and content.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void r2_AutoGeneratingColumn(object sender, System.Windows.Controls.DataGridAutoGeneratingColumnEventArgs e)
        {
            // Headers such as "T1 [degC]" contain brackets, and a dot may appear too, which a
            // default binding path would read as path syntax. Wrapping the name in [ ] binds
            // through the row's indexer by column name instead. "Ranges Values" has none of these
            // characters and keeps the generated binding.
            string[] specialChar = new string[] { ".", "[", "]" };

            foreach (var c in specialChar)
            {
                if (e.PropertyName.Contains(c) && e.Column is DataGridBoundColumn)
                {
                    DataGridBoundColumn boundColumn = e.Column as DataGridBoundColumn;
                    boundColumn.Binding = new Binding("[" + e.PropertyName + "]");
                }
            }
        }


        /// <summary>
        /// Set Datagrid columns binding and content.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void r2_AutoGeneratingColumnGERG(object sender, System.Windows.Controls.DataGridAutoGeneratingColumnEventArgs e)
        {
            // Same rebinding as r2_AutoGeneratingColumn, for the SGERG88 grid.
            string[] specialChar = new string[] { ".", "[", "]" };

            foreach (var c in specialChar)
            {
                if (e.PropertyName.Contains(c) && e.Column is DataGridBoundColumn)
                {
                    DataGridBoundColumn boundColumn = e.Column as DataGridBoundColumn;
                    boundColumn.Binding = new Binding("[" + e.PropertyName + "]");
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Gas Calculation Mode value Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbBxGasCalcModeSelection_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                // Skipped during a read, so setting the selection from the device value
                // does not write it straight back to the device.
                if (_isInitialise)
                    return;
                ////AGA - 1, SGERG - 2
                btnGenratecompressibility.IsEnabled = true;
                // Switching modes stops the old table from being sent; btnSendtoDevice stays off
                // until generate succeeds again.
                btnSendtoDevice.IsEnabled = false;
                // The cast expects SelectedValue to be the whole KeyValuePair item; its key, 1 or
                // 2, becomes the mode.
                _gasMode = Convert.ToUInt16(((KeyValuePair<int, string>)cmbBxGasCalcModeSelection.SelectedValue).Key);
                if (_gasMode == 1)
                {
                    // On the first switch into a mode its cache is empty, so it gets 63 ones,
                    // indexes 0 to 62, one per grid cell.
                    if(CompZAGAValues.Count == 0)
                    {
                        for (int i = 0; i <= 62; i++)
                        {
                            CompZAGAValues.Add(1);
                        }
                    }
                    // ToList makes CompZValues a copy, so clearing or refilling it later leaves
                    // the cache intact.
                    CompZValues = CompZAGAValues.ToList();
                }
                    
                else
                {
                    if (CompZGERGValues.Count == 0)
                    {
                        for (int i = 0; i <= 62; i++)
                        {
                            CompZGERGValues.Add(1);
                        }
                    }
                    CompZValues = CompZGERGValues.ToList();
                }
                // The panel is switched only by SetRules after the device confirms the new mode.
                WriteGasCalcMode();
            }
            catch (Exception ex)
            {
                _Log.Error("MVCalculations :: cmbBxGasCalcModeSelection_SelectionChanged" + ex.StackTrace);

            }
        }

        /// <summary>
        /// Write Gas Calculation mode
        /// </summary>
        private void WriteGasCalcMode()
        {
            try
            {
                LoadProgressbar();
                Indicator.Content = Device.ResourceProvider.GetString("res_GasModewriting");

                var writeParam = new DpiList<WriteSpecifier>();
                DataValue writeValue;
                // Reads the selected key again; it equals the _gasMode just set by the selection
                // handler.
                int selectedMode = ((KeyValuePair<int, string>)cmbBxGasCalcModeSelection.SelectedValue).Key;
                writeValue = new IntValue(selectedMode);
                writeParam.Add(new WriteSpecifier("GasComputeType", writeValue));


                Controller.WriteAsync(new uFdiUIP.Core.Common.OperationContext { OperationMode = OperationMode.ScanAllBlocks }, writeParam,
                    delegate (DpiList<WriteResult> writeResponse)
                    {
                    //Checks whether Controller/Device is Disposed
                    if ((Controller == null) || (Controller.Device == null)) return;

                        // A null response only releases the overlay and logs; no notification is
                        // shown and SetRules does not run.
                        if (writeResponse == null)
                        {
                            UnLoadProgressbar();
                            _Log.Error("WriteDevice : writeAsync or WriteAsync.ResultCollection is Null.");
                            return;
                        }

                        if (writeResponse.Count > 0)
                        {
                            bool IsError = false;
                            String MessageInfo = string.Empty;
                            String Message = Device.ResourceProvider.GetString("res_ErrorResponseMsg");

                            // Only one parameter is written, so only the first result is checked.
                            if (writeResponse[0].IsStatusBad() && writeResponse[0].DiagnosticInfo == null)
                            {
                                MessageInfo = Device.ResourceProvider.GetString("res_CloseReopenUIP");
                                Message = Device.ResourceProvider.GetString("res_CommunicationLostMsg");
                                _Log.Error("MV Calculations UIP - Communication Lost");
                                IsError = true;
                                UnLoadProgressbar();
                            }
                            else if (writeResponse[0].IsStatusBad() && writeResponse[0].DiagnosticInfo != null)
                            {
                                MessageInfo = string.Empty;
                                Message = Device.ResourceProvider.GetString("res_ErrorResponseMsg");
                                _Log.Error("Write Gas Calculation Mode - Write Failed for Param: " + writeResponse[0].Name + ", Error: " + writeResponse[0].DiagnosticInfo.ErrorText.Text);
                                MessageInfo = Device.ResourceProvider.GetString("res_WriteFailedMsg") + writeResponse[0].Name + "," + Device.ResourceProvider.GetString("res_Error") + writeResponse[0].DiagnosticInfo.ErrorText.Text;
                                IsError = true;
                                UnLoadProgressbar();
                            }

                            // On success SetRules rebuilds the table from the cached factors of
                            // the new mode; this needs the range lists to still hold nine
                            // pressures and seven temperatures.
                            if (!IsError)
                            {
                                DisplayNotificationMessage("", "res_GasModeupdated", "Success");
                                UnLoadProgressbar();
                                SetRules();
                            }
                            else
                            {
                                DisplayNotificationMessage(MessageInfo, Message, "ErrorConfirmation");
                                UnLoadProgressbar();
                            }
                        }
                    }
                    );
            }
            catch (Exception ex)
            {
                UnLoadProgressbar();
                _Log.Error("MVCalculations :: WriteGasCalcMode " + ex.StackTrace);
            }
        }



        /// <summary>
        /// Allow numbers and single dot
        /// Restrict alphabets and other special characters
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreviewTextInputHandler(object sender, TextCompositionEventArgs e)
        {
            try
            {
                TextBox txtBox = (TextBox)sender;
                // Only the first character of the input is checked, e.g. a letter or '-' is
                // blocked, and a second '.' is blocked when the box already contains one.
                char c = e.Text[0];

                if (!char.IsDigit(c) && c != '.')
                    e.Handled = true;
                else if (c == '.' && txtBox.Text.Contains("."))
                    e.Handled = true;

            }
            catch (Exception ex)
            {
                _Log.Error("MVCalculations :: PreviewTextInputHandler" + ex.StackTrace);
            }
        }



        #endregion

        #region AGA8
        /// <summary>
        /// AGA8 Generation based on Gas bumber selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGenratecompressibility_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // Highlighting is removed first, so only a fresh result is marked yellow.
                SetCellBackgroundColorToTransperent();
                btnSendtoDevice.IsEnabled = false;
                int result;
                if (_gasMode == 1)
                {
                    // The calculation returns 0 on success, a positive response code from MvCalcs,
                    // or -1 when it caught an exception; only positive codes get a description.
                    result = BeginAGACalculation();
                    string returnValue = result > 0 ? GetDescriptor(result) : string.Empty;

                    if (!string.IsNullOrEmpty(returnValue))
                    {
                        _Log.Error(string.Format("DensityAGAOperation::Execute: Response code is {0}", result));
                        // "Error" shows returnValue as given, because GetDescriptor has already
                        // resolved the resource text.
                        DisplayNotificationMessage("", returnValue, "Error");
                        // After a failed run the table is filled with 63 ones and highlighted, and
                        // sending stays disabled.
                        SetDefaultValues();
                        SetCellBackgroundColor();
                        btnSendtoDevice.IsEnabled = false;
                    }
                }
                else
                {
                    result = BeginGERGCalculation();
                    string returnValue = result > 0 ? GetDescriptor(result) : string.Empty;

                    if (!string.IsNullOrEmpty(returnValue))
                    {
                        _Log.Error(string.Format("DensityGERGOperation::Execute: Response code is {0}", result));
                        DisplayNotificationMessage("", returnValue, "Error");
                        SetDefaultValues();
                        SetCellBackgroundColor();
                        btnSendtoDevice.IsEnabled = false;
                    }
                }
            
                // result is 0 when no grid point returned a positive code and no exception
                // occurred; the table is then rebuilt from the refilled lists, highlighted, and
                // sending is enabled.
                if (result == 0)
                {
                    CreateTable(_gasMode);
                    SetCellBackgroundColor();
                    btnSendtoDevice.IsEnabled = true;
                    DisplayNotificationMessage("", "res_GenerateCompressFactorSuccess", "Success");
                }
            }
            catch (Exception ex)
            {
                _Log.Error("MVCalculations :: btnGenratecompressibility_Click " + ex.StackTrace);
                DisplayErrorMessage("res_UnexpectedError");
            }
        }


        /// <summary>
        /// If Gas String and Pressue and temperaature ranges not set by user 
        /// or input ranges are out of bounds of 0.8 and 1.0 as its default value for Z
        /// </summary>
        private void SetDefaultValues()
        {
            // 63 is 9 pressures × 7 temperatures, replacing what a failed calculation left.
            CompZValues.Clear();
            // Adds one default factor per grid cell before rebuilding the table. The range lists
            // CreateTable needs were already rebuilt by CalculatePressureTemperatureRange before
            // the failing calculation.
            for (int i = 0; i < 63; i++)
            {
                CompZValues.Add(1);
            }
            CreateTable(_gasMode);
        }


        /// <summary>
        /// Highlighting cell color yellow which it generated succerss
        /// </summary>
        private void SetCellBackgroundColor()
        {

            try
            {
                // One style with a yellow background goes on the first eight columns, the label
                // column and the seven temperature columns, so the whole table is marked. The
                // grid's columns must already exist; otherwise indexing throws and the exception
                // is only logged.
                Style style = new Style(typeof(DataGridCell));
                style.Setters.Add(new Setter(DataGridCell.BackgroundProperty, Brushes.Yellow));
                if (_gasMode == 1)
                {
                    for (int i = 0; i < PressureRowSize-1; i++)
                        datagridAGA.Columns[i].CellStyle = style;
                }
                else
                {
                    for (int i = 0; i < PressureRowSize-1; i++)
                        datagridGERG.Columns[i].CellStyle = style;
                }
                    

            }
            catch (Exception ex)
            {
                _Log.Error("MVCalculations :: SetCellBackgroundColorforAGA " + ex.StackTrace);

            }

        }

        /// <summary>
        /// Transperent cell color
        /// </summary>
        private void SetCellBackgroundColorToTransperent()
        {
            try
            {
                // Same loop with a transparent background, removing the marking set by
                // SetCellBackgroundColor.
                Style style = new Style(typeof(DataGridCell));
                style.Setters.Add(new Setter(DataGridCell.BackgroundProperty, Brushes.Transparent));
                if (_gasMode == 1)
                {
                    for (int i = 0; i < PressureRowSize - 1; i++)
                        datagridAGA.Columns[i].CellStyle = style;
                }
                else
                {
                    for (int i = 0; i < PressureRowSize-1; i++)
                        datagridGERG.Columns[i].CellStyle = style;
                }
                

            }
            catch (Exception ex)
            {
                _Log.Error("MVCalculations :: SetCellBackgroundColorforAGA " + ex.StackTrace);

            }
        }

        /// <summary>
        /// Do AGA Calculations
        /// </summary>
        /// <returns></returns>
        private int BeginAGACalculation()
        {

            try
            {
                // n receives each compressibility factor from AGA3Calc; value is the second output
                // the call fills.
                double n = 0;
                double value = 0;
                // Empties the range and factor lists so the nested loops below refill CompZValues
                // from scratch.
                ClearTable();

                //Get Pressure and Temperature Ranges
                pressureMin = Convert.ToDouble(this.txtLoPress.Text);
                pressureMax = Convert.ToDouble(this.txtUpPress.Text);
                tempMin = Convert.ToDouble(this.txtLoTemp.Text);
                tempMax = Convert.ToDouble(this.txtUpTemp.Text);

                //convert gas properties from %
                List<double> properties = new List<double>();
                // Percent values become fractions, e.g. 85.5 becomes 0.855. The source is
                // flowMoleFractionValues as last set by the read or by GetAGA8valuesfromTextboxes
                // once the total reached 100, not the current box text.
                foreach (var item in flowMoleFractionValues)
                {
                    properties.Add(item / 100.0);
                }
                _Log.Error("PresTempRanges Begin Aga" + pressureMin.ToString() + " : " + pressureMax.ToString() + " : " + tempMin.ToString() + " : " + tempMax.ToString());



                int PressUnit, TempUnit;
                int result = 0;

                PressUnit = PUnitValue;
                TempUnit = TUnitValue;

                // Fills the nine pressures and seven temperatures from the range boxes.
                CalculatePressureTemperatureRange();

                // Pressure in the outer loop and temperature in the inner one give row-major
                // order, e.g. the ninth factor added, index 8, is pressure 2 and temperature 2,
                // sent as Z22.
                foreach (var pressure in PressRangeGasValues)
                {
                    foreach (var temperature in TempRangeGasValues)
                    {
                        // Each grid point is computed on its own with the same composition and
                        // units; the returned factor is kept rounded to four decimals.
                        result = MVCalculation.AGA3Calc(pressure, PressUnit, temperature, TempUnit, properties.ToArray(), ref n, ref value);
                        if (result > 0)
                        {
                            _Log.Error(string.Format("DensityAGAOperation::BeginAGACalculation: Response code is {0}", result));
                            // A positive code stops both loops, leaving the factors computed so
                            // far; the caller then replaces them with defaults.
                            break;
                        }
                        else
                        {
                            CompZValues.Add(Math.Round(n, 4));
                        }
                    }
                    if (result > 0)
                        break;
                }
                if (CompZAGAValues.Count > 0)
                    CompZAGAValues.Clear();
                // A copy is kept as the AGA8 cache, restored when the mode combo box switches back
                // to AGA8.
                CompZAGAValues = CompZValues.ToList();
                return result;
            }
            catch (Exception ex)
            {
                _Log.Error("MVCalculations :: BeginAGACalculation " + ex.StackTrace);
                return -1;
            }
        }
        

        /// <summary>
        /// Get return value discription
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public string GetDescriptor(int result)
        {
            try
            {
                // Descriptions come from Controller.ResourceProvider; an empty result tells the
                // caller there is nothing to show.
                if (Controller == null || Controller.ResourceProvider == null)
                {
                    _Log.Error("DensityAGAOperation::GetDescriptor:The item is null");
                    return string.Empty;
                }
                // -1 shows the unexpected-error notification here and returns an empty string.
                if (result == -1)
                {
                    DisplayErrorMessage("res_UnexpectedError");
                    return string.Empty;
                }
                ResponseCode responseCode;
                // Enum.TryParse accepts the numeric text, and the member name from ToString then
                // serves as the resource key for the description; a number with no named member
                // also parses, and its digits become the key.
                if (Enum.TryParse(result.ToString(), out responseCode))
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    // res_ResponseCode is a format string filled with the code number,
                    // res_ResponseDesc one filled with the description text; each goes on its own
                    // line.
                    string responesCodeHeader = string.Format(Controller.ResourceProvider.GetString("res_ResponseCode"), result);
                    string responseDescription = string.Format(Controller.ResourceProvider.GetString("res_ResponseDesc"), Controller.ResourceProvider.GetString(responseCode.ToString()));
                    stringBuilder.AppendLine(responesCodeHeader);
                    stringBuilder.AppendLine(responseDescription);
                    return stringBuilder.ToString();
                }
                else
                {
                    _Log.Error("DensityAGAOperation::GetDescriptor:Details for the Response code generated is not available");
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                _Log.Error("MVCalculations :: BeginAGACalculation " + ex.StackTrace);
                return string.Empty;
            }

        }
        #endregion

        #region GERG88

        /// <summary>
        /// Do GERG88 Calculation
        /// </summary>
        /// <returns></returns>
        private int BeginGERGCalculation()
        {

            try
            {
                double n = 0;
                double value = 0;
                ClearTable();

                pressureMin = Convert.ToDouble(this.txtLoPress.Text);
                pressureMax = Convert.ToDouble(this.txtUpPress.Text);
                tempMin = Convert.ToDouble(this.txtLoTemp.Text);
                tempMax = Convert.ToDouble(this.txtUpTemp.Text);
                // float.Parse throws on empty or non-numeric text, ending in the catch and -1.
                // Carbon dioxide and hydrogen are divided by 100, e.g. "1.5" gives 0.015.
                float GrossHeatingVal = float.Parse(txtCalorificVal.Text);
                float CarbonDioxide = float.Parse(txtSGERG88Carbon.Text) / 100f;
                float Hydrogen = float.Parse(txtSGERG88Hydrogen.Text) / 100f;

                //Calulate RefCond using index of drop down list box
                int RefCond = 0;
                // The combo position is translated to the code GERG88Calc takes: 0 gives 4, 1
                // gives 5, 2 gives 1 and 3 gives 3; any other index leaves 0.
                if (cmbRefCondn.SelectedIndex == 0)
                {
                    RefCond = 4;
                }
                else if (cmbRefCondn.SelectedIndex == 1)
                {
                    RefCond = 5;
                }
                else if (cmbRefCondn.SelectedIndex == 2)
                {
                    RefCond = 1;
                }
                else if (cmbRefCondn.SelectedIndex == 3)
                {
                    RefCond = 3;
                }

                // The density read from the device, not the text of txtStdDensity.
                double StdDensity = StandardDensityValue;

                int pressUnit = PUnitValue;
                int tempUnit = TUnitValue;
                int densityUnit = DensityUnitValue;
                int result = 0;


                // Builds the same 9 × 7 grid from the range boxes as the AGA8 path.
                CalculatePressureTemperatureRange();

                foreach (var pressure in PressRangeGasValues)
                {
                    foreach (var temperature in TempRangeGasValues)
                    {
                        // No mole-fraction list is used here: the gas is described by the heating
                        // value, carbon dioxide and hydrogen, together with the reference code,
                        // the standard density and the three unit codes.
                        result = MVCalculation.GERG88Calc(pressure, pressUnit, temperature, tempUnit, RefCond, StdDensity, densityUnit, GrossHeatingVal, 0, CarbonDioxide, Hydrogen, ref n, ref value);
                        if (result > 0)
                        {
                            _Log.Error(string.Format("DensityGERGOperation::BeginGERGCalculation: Response code is {0}", result));
                            break;
                        }
                        else
                        {
                            // Factors are rounded to four decimals and stored in the same
                            // row-major order as in AGA8.
                            CompZValues.Add(Math.Round(n, 4));
                        }
                    }
                    if (result > 0)
                        break;
                }
                if (CompZGERGValues.Count > 0)
                    CompZGERGValues.Clear();
                // The copy becomes the SGERG88 cache used when switching modes.
                CompZGERGValues = CompZValues.ToList();
                return result;
            }
            catch (Exception ex)
            {
                _Log.Error("MVCalculations :: BeginGERGCalculation " + ex.StackTrace);
                return -1;
            }
        }

        #endregion
        #region Calculate Pressure and Temperature Ranges
        /// <summary>
        ///  Inserting the UserPreffered into the top of the ranges
        ///  Calculating Pressure and Temperature ranges 
        /// </summary>
        public void CalculatePressureTemperatureRange()
        {
            // Expects empty range lists, as ClearTable leaves them. It inserts each low limit,
            // then appends eight more pressures and six more temperatures at equal steps, giving 9
            // and 7 points. E.g. pressures 1 to 9 give a step of (9 - 1) / 8 = 1 and points 1 to
            // 9; temperatures 0 to 60 give a step of 10 and points 0, 10, ..., 60.
            try
            {
                pressureMin = Convert.ToDouble(this.txtLoPress.Text);
                pressureMax = Convert.ToDouble(this.txtUpPress.Text);
                tempMin = Convert.ToDouble(this.txtLoTemp.Text);
                tempMax = Convert.ToDouble(this.txtUpTemp.Text);

                // Into an empty list, Insert at 0 places the low limit first.
                TempRangeGasValues.Insert(0, tempMin);
                PressRangeGasValues.Insert(0, pressureMin);
                _Log.Error("PresTempRanges CalculatePressureTemperatureRange" + pressureMin.ToString() + " : " + pressureMax.ToString() + " : " + tempMin.ToString() + " : " + tempMax.ToString());

                // Dividing by 8 and by 6 spaces the points so that the last one lands on the high
                // limit.
                double pdiff = ((pressureMax - pressureMin) / (PressureRowSize-1));
                double tdiff = ((tempMax - tempMin) / (TempColSize -1));

                int i = 0;
                int j = 0;
                double pressurePoint = 0;
                double temperaturePoint = 0;


                //Create the pressure and temperature ranges between the lower and upper values
                for (i = 1; i < PressureRowSize; i++)
                {
                    // Each point is rounded to four decimals through text, e.g. 1.33333 becomes
                    // 1.3333.
                    pressurePoint = pressureMin + pdiff * i;
                    PressRangeGasValues.Add((Convert.ToDouble(pressurePoint.ToString("F4"))));

                    for (j = 1; j < TempColSize; j++)
                    {
                        // Temperatures are added only in the first pass of the pressure loop, so
                        // the list gets six extra points, not 48.
                        if (i == 1)
                        {
                            temperaturePoint = tempMin + tdiff * j;
                            TempRangeGasValues.Add((Convert.ToDouble(temperaturePoint.ToString("F4"))));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A parse failure is only logged and leaves the lists empty, since parsing comes
                // before the inserts.
                _Log.Error("MVCalculations :: CalculatePressureTemperatureRange " + ex.StackTrace);
            }
        }

        #endregion
        #region Clear AGA GERG Table
        /// <summary>
        /// Clear AGA and GERG Table
        /// </summary>
        private void ClearTable()
        {
            // Empties both range lists and the factor list; CompZValuesClone keeps a copy of the
            // factors as they were before.
            if (PressRangeGasValues.Count > 0)
            {
                PressRangeGasValues.Clear();

            }
            if (TempRangeGasValues.Count > 0)
            {
                TempRangeGasValues.Clear();
            }
            CompZValuesClone = CompZValues.ToList();
            if (CompZValues.Count > 0)
            {
                CompZValues.Clear();
            }
        }
        #endregion

        /// <summary>
        /// Read AGA parameters from Device
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadCompressibility_Click(object sender, RoutedEventArgs e)
        {
            // The read callback appends to the range, factor and mole-fraction lists, so they are
            // emptied first.
            ClearTable();
            if (flowMoleFractionValues.Count > 0)
            {
                flowMoleFractionValues.Clear();
            }
            // The selections the read sets from the device are not written back.
            _isInitialise = true;
            ReadParametersfromDevice();
            // Runs as soon as the read is started, without waiting for its callback.
            SetCellBackgroundColorToTransperent();
        }


        #region SGERG88 Refernece Conditions Changed event

        /// <summary>
        /// Reference Condition Changed Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbRefCondn_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
         
            // Returns while a read is running, so the selection it sets from GasRef is not written
            // back.
            if (_isInitialise)
                return;
            // Any change of the reference condition disables sending until the next generate.
            btnSendtoDevice.IsEnabled = false;
            WriteReferenceCondn();

        }


        /// <summary>
        /// Write Reference Condition 
        /// </summary>
        private void WriteReferenceCondn()
        {

            try
            {
                LoadProgressbar();
                Indicator.Content = Device.ResourceProvider.GetString("res_WriteRefCondn");

                var writeParam = new DpiList<WriteSpecifier>();

                // Writes the combo position as GasRef, which matches the read only because each
                // key equals its position.
                DataValue writeValue = new IntValue(cmbRefCondn.SelectedIndex);
                writeParam.Add(new WriteSpecifier("GasRef", writeValue));

                Controller.WriteAsync(new uFdiUIP.Core.Common.OperationContext { OperationMode = OperationMode.ScanAllBlocks }, writeParam,
                    delegate (DpiList<WriteResult> writeResponse)
                    {
                        //Checks whether Controller/Device is Disposed
                        if ((Controller == null) || (Controller.Device == null)) return;

                        if (writeResponse == null)
                        {
                            UnLoadProgressbar();
                            _Log.Error("WriteDevice : writeAsync or WriteAsync.ResultCollection is Null.");
                            return;
                        }

                        if (writeResponse.Count > 0)
                        {

                            bool IsError = false;
                            String MessageInfo = string.Empty;
                            String Message = Device.ResourceProvider.GetString("res_ErrorResponseMsg");

                            if (writeResponse[0].IsStatusBad() && writeResponse[0].DiagnosticInfo == null)
                            {
                                MessageInfo = Device.ResourceProvider.GetString("res_CloseReopenUIP");
                                Message = Device.ResourceProvider.GetString("res_CommunicationLostMsg");
                                _Log.Error("MV Calculations UIP - Communication Lost");
                                UnLoadProgressbar();
                                IsError = true;
                            }
                            else if (writeResponse[0].IsStatusBad() && writeResponse[0].DiagnosticInfo != null)
                            {
                                _Log.Error("MV Calculations - Write Failed for Param: " + writeResponse[0].Name + ", Error: " + writeResponse[0].DiagnosticInfo.ErrorText.Text);
                                MessageInfo = Device.ResourceProvider.GetString("res_WriteFailedMsg") + writeResponse[0].Name + ", " + Device.ResourceProvider.GetString("res_Error") + writeResponse[0].DiagnosticInfo.ErrorText.Text;
                                IsError = true;
                                UnLoadProgressbar();
                            }

                            if (IsError)
                            {

                                DisplayNotificationMessage(MessageInfo, Message, "ErrorConfirmation");
                            }
                            else
                            {
                                //Display notification for success
                                DisplayNotificationMessage("", "res_WriteRefCondnComplete", "Success");
                                UnLoadProgressbar();
                            }
                        }
                    }
                    );
            }
            catch (Exception ex)
            {
                DisplayErrorMessage("res_UnexpectedError");
                _Log.Error("MVCalculations :: WriteReferenceCondn" + ex.StackTrace);
                UnLoadProgressbar();
            }
        }

        #endregion

        /// <summary>
        /// Dispatcher.Invoke runs the check on the control's dispatcher, where the text boxes can
        /// be read and changed.
        /// </summary>
        private void assistant_Idled(object sender, EventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // As after a read, only AGA8 mode checks the mole-fraction total.
                if (_gasMode == 1)
                    CheckAGATextboxesTotal();
            }));
        }

        private void MoleFractionTextBox_TextChanged(object sender, EventArgs e)
        {
            // Each change of any mole-fraction box goes to the assistant; the total is checked
            // only when Idled fires.
            assistant.TextChanged();
        }


        /// <summary>
        /// Get AGA8 values from Textboxes
        /// </summary>
        private void CheckAGATextboxesTotal()
        {
            // Same summing rule as GetMoleFractionsTotal: values of 100 or more are reset to
            // "0.00" and unparsable text counts as 0. At exactly "100" the border turns black,
            // flowMoleFractionValues is refreshed and generate is enabled; otherwise the border
            // turns red, a notice is shown and generate is disabled.
            try
            {
                double n;
                double value=0;

                foreach (System.Windows.Controls.TextBox item in moleFractionTextBoxes)
                {
                    if (double.TryParse(item.Text, out n))
                    {
                        // Resetting a box raises TextChanged, so the assistant runs another check
                        // after this one.
                        if (n >= 100)
                            item.Text = "0.00";
                        else if (n < 100)
                            value = value + n;
                    }



                }
                // E.g. 90 + 9.5 + 0.5 prints "100", while 90 + 9.5 prints "99.5" and blocks
                // generation.
                txtMoleFractionsTot.Text = value.ToString("G15");
                if (txtMoleFractionsTot.Text == "100")
                {
                    txtMoleFractionsTot.BorderBrush = Brushes.Black;
                    // Only a valid total updates the list the AGA8 calculation uses; otherwise the
                    // previous list stays.
                    GetAGA8valuesfromTextboxes();
                    btnGenratecompressibility.IsEnabled = true;
                }


                else
                {
                    txtMoleFractionsTot.BorderBrush = Brushes.Red;
                    DisplayNotificationMessage("", "res_MoleFractionTotMessage", "Information");
                    btnGenratecompressibility.IsEnabled = false;
                }


            }
            catch (Exception ex)
            {
                _Log.Error("MVCalculations :: AGATextboxesTotalCheck " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Get AGA8 textbox values
        /// </summary>
        private void GetAGA8valuesfromTextboxes()
        {
            try
            {
                if (flowMoleFractionValues.Count > 0)
                {
                    flowMoleFractionValues.Clear();
                }
                double n;
                foreach (System.Windows.Controls.TextBox item in moleFractionTextBoxes)
                {
                    if (double.TryParse(item.Text, out n))
                    {
                        // Unparsable text counts as 0, so the list always holds 21 entries, in moleFractionTextBoxes
                        // order and in percent.
                        flowMoleFractionValues.Add(Convert.ToDouble(item.Text));
                    }
                    else
                    {
                        flowMoleFractionValues.Add(0);
                    }
                }
            }
            catch (Exception)
            {

                // Rethrows to CheckAGATextboxesTotal, whose catch logs it.
                throw;
            }
        }

        #region Write Calculations To Device

        /// <summary>
        /// Send Data to Device
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSendtoDevice_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // The overlay is released by the write callbacks or by the catch blocks.
                LoadProgressbar();
                if (_gasMode == 1) //AGA
                {
                    Indicator.Content = Device.ResourceProvider.GetString("res_WritngAGAToDev");
                    WriteAGACalculationsToDevice();
                }
                else
                {
                    // WriteGERGCalculationsToDevice only starts the asynchronous write, so the
                    // indicator text set afterwards still shows while it runs.
                    WriteGERGCalculationsToDevice();
                    Indicator.Content = Device.ResourceProvider.GetString("res_WritngGERGToDev");
                }
            }
            catch (Exception ex)
            {
                UnLoadProgressbar();
                _Log.Error("MVCalculations :: btnSendtoDevice_Click" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Send Data to Device based on AGA8
        /// </summary>
        private void WriteAGACalculationsToDevice()
        {

            try
            {
                var writeParam = new DpiList<WriteSpecifier>();
                DataValue writeValue;


                double doubleval = string.IsNullOrEmpty(txtMethane.Text) ? 0 : Convert.ToDouble(txtMethane.Text);
                // Each fraction is written only when it differs from the value held in
                // _flowMoleFraction since the device read or the last successful send. An empty
                // box counts as 0, and non-numeric text throws into the catch. The parameter
                // indexes follow the device numbering used when reading.
                if (_flowMoleFraction.Methane != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_0", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtNitrogen.Text) ? 0 : Convert.ToDouble(txtNitrogen.Text);
                if (_flowMoleFraction.Nitrogen != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_1", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtCarbonDioxide.Text) ? 0 : Convert.ToDouble(txtCarbonDioxide.Text);
                if (_flowMoleFraction.CarbonDioxide != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_2", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtEthane.Text) ? 0 : Convert.ToDouble(txtEthane.Text);
                if (_flowMoleFraction.Ethane != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_3", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtPropane.Text) ? 0 : Convert.ToDouble(txtPropane.Text);
                if (_flowMoleFraction.Propane != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_4", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtWater.Text) ? 0 : Convert.ToDouble(txtWater.Text);
                if (_flowMoleFraction.Water != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_5", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtHydrogenSulfide.Text) ? 0 : Convert.ToDouble(txtHydrogenSulfide.Text);
                if (_flowMoleFraction.HydrogenSulfide != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_6", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtHydrogen.Text) ? 0 : Convert.ToDouble(txtHydrogen.Text);
                if (_flowMoleFraction.Hydrogen != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_7", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtCarbonMonoxide.Text) ? 0 : Convert.ToDouble(txtCarbonMonoxide.Text);
                if (_flowMoleFraction.CarbonMonoxide != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_8", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtOxygen.Text) ? 0 : Convert.ToDouble(txtOxygen.Text);
                if (_flowMoleFraction.Oxygen != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_9", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtIsobutane.Text) ? 0 : Convert.ToDouble(txtIsobutane.Text);
                if (_flowMoleFraction.Isobutane != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_10", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtnButane.Text) ? 0 : Convert.ToDouble(txtnButane.Text);
                if (_flowMoleFraction.nButane != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_11", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtIsopentane.Text) ? 0 : Convert.ToDouble(txtIsopentane.Text);
                if (_flowMoleFraction.Isopentane != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_12", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtnPentane.Text) ? 0 : Convert.ToDouble(txtnPentane.Text);
                if (_flowMoleFraction.nPentane != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_13", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtnHexane.Text) ? 0 : Convert.ToDouble(txtnHexane.Text);
                if (_flowMoleFraction.nHexane != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_14", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtnHeptane.Text) ? 0 : Convert.ToDouble(txtnHeptane.Text);
                if (_flowMoleFraction.Heptane != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_15", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtnOctane.Text) ? 0 : Convert.ToDouble(txtnOctane.Text);
                if (_flowMoleFraction.Octane != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_16", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtnNonane.Text) ? 0 : Convert.ToDouble(txtnNonane.Text);
                if (_flowMoleFraction.Nonane != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_17", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtnDecane.Text) ? 0 : Convert.ToDouble(txtnDecane.Text);
                if (_flowMoleFraction.Decane != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_18", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtHelium.Text) ? 0 : Convert.ToDouble(txtHelium.Text);
                if (_flowMoleFraction.Helium != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_19", writeValue));
                }


                doubleval = string.IsNullOrEmpty(txtArgon.Text) ? 0 : Convert.ToDouble(txtArgon.Text);
                if (_flowMoleFraction.Argon != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_20", writeValue));
                }

                // Unlike the fractions, the whole grid is sent each time: PA_1 to PA_9, TA_1 to
                // TA_7 and all factors, changed or not.
                if (PressRangeGasValues.Count > 0)
                {
                    for (int i = 1; i <= PressRangeGasValues.Count; i++)
                    {
                        writeValue = new DoubleValue(PressRangeGasValues[i - 1]);
                        writeParam.Add(new WriteSpecifier(("PA_" + i.ToString()), writeValue));
                    }
                }

                if (TempRangeGasValues.Count > 0)
                {
                    for (int i = 1; i <= TempRangeGasValues.Count; i++)
                    {
                        writeValue = new DoubleValue(TempRangeGasValues[i - 1]);
                        writeParam.Add(new WriteSpecifier(("TA_" + i.ToString()), writeValue));
                    }
                }

                if (CompZValues.Count > 0)
                {
                    // k walks the 63 factors while i counts temperature columns 1 to 7 and wraps
                    // to the next row j at 8, e.g. k = 7 writes Z21 and k = 62 writes Z97.
                    for (int j = 1, i = 1, k = 0; k < CompZValues.Count; k++)
                    {
                        writeValue = new DoubleValue(CompZValues[k]);
                        writeParam.Add(new WriteSpecifier(("Z" + j.ToString() + i.ToString()), writeValue));
                        i++;
                        if (i == 8)
                        {
                            j++; i = 1;
                        }

                    }

                }

                // Each changed fraction and the full grid go out in one request.
                Controller.WriteAsync(new uFdiUIP.Core.Common.OperationContext { OperationMode = OperationMode.ScanAllBlocks }, writeParam,
                    delegate (DpiList<WriteResult> writeResponse)
                    {
                        //Checks whether Controller/Device is Disposed
                        if ((Controller == null) || (Controller.Device == null)) return;

                        if (writeResponse == null)
                        {
                            UnLoadProgressbar();
                            _Log.Error("WriteAGACalculationsToDevice :: WriteDevice : writeAsync or WriteAsync.ResultCollection is Null.");
                            return;
                        }

                        if (writeResponse.Count > 0)
                        {
                            bool IsError = false;
                            String MessageInfo = string.Empty;
                            String Message = Device.ResourceProvider.GetString("res_ErrorResponseMsg");

                            foreach (WriteResult reply in writeResponse)
                            {
                                // A lost connection shows its notification and returns at once,
                                // skipping the remaining results and the snapshot update.
                                if (reply.IsStatusBad() && reply.DiagnosticInfo == null)
                                {
                                    MessageInfo = Device.ResourceProvider.GetString("res_CloseReopenUIP");
                                    Message = Device.ResourceProvider.GetString("res_CommunicationLostMsg");
                                    _Log.Error("MV Calculations UIP - Communication Lost");
                                    UnLoadProgressbar();
                                    IsError = true;

                                    if (IsError)
                                    {

                                        DisplayNotificationMessage(MessageInfo, Message, "ErrorConfirmation");
                                    }
                                    return;
                                }
                                else if (reply.IsStatusBad() && reply.DiagnosticInfo != null)
                                {
                                    _Log.Error("MV Calculations UIP - Write Failed for Param: " + reply.Name + ", Error: " + reply.DiagnosticInfo.ErrorText.Text);
                                    // Several failures are joined into one detail text: the first
                                    // message, then ";\n" and the next parameter with its error.
                                    if (IsError)
                                        MessageInfo = MessageInfo + ";\n" + Device.ResourceProvider.GetString("res_param") + reply.Name + ", " + Device.ResourceProvider.GetString("res_Error") + reply.DiagnosticInfo.ErrorText.Text;
                                    else
                                        MessageInfo = Device.ResourceProvider.GetString("res_WriteFailedMsg") + reply.Name + " , " + Device.ResourceProvider.GetString("res_Error") + reply.DiagnosticInfo.ErrorText.Text;

                                    IsError = true;
                                    UnLoadProgressbar();
                                }
                            }

                            // A failure leaves the snapshot unchanged, so the next send compares
                            // against the old values and includes the fractions that still differ.
                            if (IsError)
                            {

                                DisplayNotificationMessage(MessageInfo, Message, "ErrorConfirmation");
                                UnLoadProgressbar();
                            }
                            else
                            {
                                // The device now holds the sent fractions, so the next send compares against them.
                                _flowMoleFraction.Methane = string.IsNullOrEmpty(txtMethane.Text) ? 0 : Convert.ToDouble(txtMethane.Text);
                                _flowMoleFraction.Nitrogen = string.IsNullOrEmpty(txtNitrogen.Text) ? 0 : Convert.ToDouble(txtNitrogen.Text);
                                _flowMoleFraction.CarbonDioxide = string.IsNullOrEmpty(txtCarbonDioxide.Text) ? 0 : Convert.ToDouble(txtCarbonDioxide.Text);
                                _flowMoleFraction.Ethane = string.IsNullOrEmpty(txtEthane.Text) ? 0 : Convert.ToDouble(txtEthane.Text);
                                _flowMoleFraction.Propane = string.IsNullOrEmpty(txtPropane.Text) ? 0 : Convert.ToDouble(txtPropane.Text);
                                _flowMoleFraction.Water = string.IsNullOrEmpty(txtWater.Text) ? 0 : Convert.ToDouble(txtWater.Text);
                                _flowMoleFraction.HydrogenSulfide = string.IsNullOrEmpty(txtHydrogenSulfide.Text) ? 0 : Convert.ToDouble(txtHydrogenSulfide.Text);
                                _flowMoleFraction.Hydrogen = string.IsNullOrEmpty(txtHydrogen.Text) ? 0 : Convert.ToDouble(txtHydrogen.Text);
                                _flowMoleFraction.CarbonMonoxide = string.IsNullOrEmpty(txtCarbonMonoxide.Text) ? 0 : Convert.ToDouble(txtCarbonMonoxide.Text);
                                _flowMoleFraction.Oxygen = string.IsNullOrEmpty(txtOxygen.Text) ? 0 : Convert.ToDouble(txtOxygen.Text);
                                _flowMoleFraction.Isobutane = string.IsNullOrEmpty(txtIsobutane.Text) ? 0 : Convert.ToDouble(txtIsobutane.Text);
                                _flowMoleFraction.nButane = string.IsNullOrEmpty(txtnButane.Text) ? 0 : Convert.ToDouble(txtnButane.Text);
                                _flowMoleFraction.Isopentane = string.IsNullOrEmpty(txtIsopentane.Text) ? 0 : Convert.ToDouble(txtIsopentane.Text);
                                _flowMoleFraction.nPentane = string.IsNullOrEmpty(txtnPentane.Text) ? 0 : Convert.ToDouble(txtnPentane.Text);
                                _flowMoleFraction.nHexane = string.IsNullOrEmpty(txtnHexane.Text) ? 0 : Convert.ToDouble(txtnHexane.Text);
                                _flowMoleFraction.Heptane = string.IsNullOrEmpty(txtnHeptane.Text) ? 0 : Convert.ToDouble(txtnHeptane.Text);
                                _flowMoleFraction.Octane = string.IsNullOrEmpty(txtnOctane.Text) ? 0 : Convert.ToDouble(txtnOctane.Text);
                                _flowMoleFraction.Nonane = string.IsNullOrEmpty(txtnNonane.Text) ? 0 : Convert.ToDouble(txtnNonane.Text);
                                _flowMoleFraction.Decane = string.IsNullOrEmpty(txtnDecane.Text) ? 0 : Convert.ToDouble(txtnDecane.Text);
                                _flowMoleFraction.Helium = string.IsNullOrEmpty(txtHelium.Text) ? 0 : Convert.ToDouble(txtHelium.Text);
                                _flowMoleFraction.Argon = string.IsNullOrEmpty(txtArgon.Text) ? 0 : Convert.ToDouble(txtArgon.Text);
                                //Display notification for success
                                DisplayNotificationMessage("", "res_WritngAGAToDevCompletes", "Success");
                                UnLoadProgressbar();
                            }
                        }
                    }
                    );
            }
            catch (Exception ex)
            {
                UnLoadProgressbar();
                _Log.Error("MVCalculations :: WriteAGACalculationsToDevice" + ex.StackTrace);
                DisplayErrorMessage("res_UnexpectedError");
            }

        }

        /// <summary>
        /// Send Data to Device based on GERG88
        /// </summary>
        private void WriteGERGCalculationsToDevice()
        {
            try
            {
                var writeParam = new DpiList<WriteSpecifier>();
                DataValue writeValue;

                // The SGERG88 send writes carbon dioxide (flowMoleFractions_2), hydrogen
                // (flowMoleFractions_7), the calorific value and GasRef from the SGERG88 controls,
                // each only when it differs from the snapshot, plus the full grid.
                double doubleval = string.IsNullOrEmpty(txtSGERG88Carbon.Text) ? 0 : Convert.ToDouble(txtSGERG88Carbon.Text);
                if (_flowMoleFraction.CarbonDioxide != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_2", writeValue));
                }

                doubleval = string.IsNullOrEmpty(txtSGERG88Hydrogen.Text) ? 0 : Convert.ToDouble(txtSGERG88Hydrogen.Text);
                if (_flowMoleFraction.Hydrogen != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("flowMoleFractions_7", writeValue));
                }

                // An empty box sends 36.64 when that differs from the snapshot; the success path
                // stores the same default.
                doubleval = string.IsNullOrEmpty(txtCalorificVal.Text) ? 36.64 : Convert.ToDouble(txtCalorificVal.Text);
                if (_flowMoleFraction.CaloricficVal != doubleval)
                {
                    writeValue = new DoubleValue(doubleval);
                    writeParam.Add(new WriteSpecifier("refCalorifcValue", writeValue));
                }

                // GasRef is also written here when the selected index differs from the value held
                // since the read or the last successful send.
                if (_flowMoleFraction.RefCondnVal != cmbRefCondn.SelectedIndex)
                {
                    writeValue = new IntValue(cmbRefCondn.SelectedIndex);
                    writeParam.Add(new WriteSpecifier("GasRef", writeValue));
                }




                // PA_, TA_ and Z parameters are written in full, as in the AGA8 send.
                if (PressRangeGasValues.Count > 0)
                {
                    for (int i = 1; i <= PressRangeGasValues.Count; i++)
                    {
                        writeValue = new DoubleValue(PressRangeGasValues[i - 1]);
                        writeParam.Add(new WriteSpecifier(("PA_" + i.ToString()), writeValue));
                    }
                }

                if (TempRangeGasValues.Count > 0)
                {
                    for (int i = 1; i <= TempRangeGasValues.Count; i++)
                    {
                        writeValue = new DoubleValue(TempRangeGasValues[i - 1]);
                        writeParam.Add(new WriteSpecifier(("TA_" + i.ToString()), writeValue));
                    }
                }
                if (CompZValues.Count > 0)
                {
                    // Same indexing as the AGA8 send, e.g. k = 13 writes Z27 and k = 14 writes
                    // Z31.
                    for (int j = 1, i = 1, k = 0; k < CompZValues.Count; k++)
                    {
                        writeValue = new DoubleValue(CompZValues[k]);
                        writeParam.Add(new WriteSpecifier(("Z" + j.ToString() + i.ToString()), writeValue));
                        i++;
                        if (i == 8)
                        {
                            j++; i = 1;
                        }

                    }

                }

                Controller.WriteAsync(new uFdiUIP.Core.Common.OperationContext { OperationMode = OperationMode.ScanAllBlocks }, writeParam,
                  delegate (DpiList<WriteResult> writeResponse)
                  {
                      //Checks whether Controller/Device is Disposed
                      if ((Controller == null) || (Controller.Device == null)) return;

                      if (writeResponse == null)
                      {
                          UnLoadProgressbar();
                          _Log.Error("WriteGERGCalculationsToDevice :: WriteDevice : writeAsync or WriteAsync.ResultCollection is Null.");
                          return;
                      }

                      if (writeResponse.Count > 0)
                      {
                          bool IsError = false;
                          String MessageInfo = string.Empty;
                          String Message = Device.ResourceProvider.GetString("res_ErrorResponseMsg");

                          // Here a lost connection does not end the loop: later diagnostic
                          // failures are appended to its message before one notification is shown.
                          foreach (WriteResult reply in writeResponse)
                          {
                              if (reply.IsStatusBad() && reply.DiagnosticInfo == null)
                              {
                                  MessageInfo = Device.ResourceProvider.GetString("res_CloseReopenUIP");
                                  Message = Device.ResourceProvider.GetString("res_CommunicationLostMsg");
                                  _Log.Error("MV Calculations UIP - Communication Lost");
                                  UnLoadProgressbar();
                                  IsError = true;
                              }
                              else if (reply.IsStatusBad() && reply.DiagnosticInfo != null)
                              {
                                  _Log.Error("MV Calculations UIP - Write Failed for Param: " + reply.Name + ", Error: " + reply.DiagnosticInfo.ErrorText.Text);
                                  if (IsError)
                                      MessageInfo = MessageInfo + ";\n" + Device.ResourceProvider.GetString("res_param") + reply.Name + ", " + Device.ResourceProvider.GetString("res_Error") + reply.DiagnosticInfo.ErrorText.Text;
                                  else
                                      MessageInfo = Device.ResourceProvider.GetString("res_WriteFailedMsg") + reply.Name + " , " + Device.ResourceProvider.GetString("res_Error") + reply.DiagnosticInfo.ErrorText.Text;

                                  IsError = true;
                                  UnLoadProgressbar();
                              }
                          }

                          if (IsError)
                          {

                              DisplayNotificationMessage(MessageInfo, Message, "ErrorConfirmation");
                              UnLoadProgressbar();
                          }
                          else
                          {
                              // The device now holds the sent values, so the next send compares against them.
                              _flowMoleFraction.CarbonDioxide = string.IsNullOrEmpty(txtSGERG88Carbon.Text) ? 0 : Convert.ToDouble(txtSGERG88Carbon.Text);
                              _flowMoleFraction.Hydrogen = string.IsNullOrEmpty(txtSGERG88Hydrogen.Text) ? 0 : Convert.ToDouble(txtSGERG88Hydrogen.Text);
                              _flowMoleFraction.CaloricficVal = string.IsNullOrEmpty(txtCalorificVal.Text) ? 36.64 : Convert.ToDouble(txtCalorificVal.Text);
                              _flowMoleFraction.RefCondnVal = cmbRefCondn.SelectedIndex;
                              //Display notification for success
                              DisplayNotificationMessage("", "res_WritngGERGToDevCompletes", "Success");
                              UnLoadProgressbar();
                          }
                      }
                  }
                  );
            }
            catch (Exception ex)
            {
                UnLoadProgressbar();
                _Log.Error("MVCalculations :: WriteGERGCalculationsToDevice" + ex.StackTrace);
                DisplayErrorMessage("res_UnexpectedError");
            }
        }


        #endregion


    }
}
