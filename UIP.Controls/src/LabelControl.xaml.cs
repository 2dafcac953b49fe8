/*
 * Shows a captioned value with an optional unit and arranges the caption, value and unit in one of
 * several grid layouts. Initialize chooses ControlType from the runtime type of Definition and
 * applies the margin. It then calls ApplyControlState, which moves the Label, Text and Unit
 * elements within the grid to suit that type. CreateControlDefinition works the other way,
 * building a new definition for the current ControlType and copying the control's name and caption
 * into it.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using UIP.Common;
using UIP.Configuration;
using System;

namespace UIP.Controls
{
    /// <summary>
    /// Interaction logic for LabelControl.xaml
    /// </summary>
    public partial class LabelControl : DataControl
    {
        public LabelControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Line, Wave and Plain create a label definition; TextUnit creates a text-with-unit
        /// definition.
        /// </summary>
        public override ControlDefinition CreateControlDefinition()
        {
            ControlDefinition controlDefinition = null;
            switch (ControlType)
            {
                case ControlStyle.Line:
                    controlDefinition = new LineLabelDefinition();
                    break;
                case ControlStyle.Wave:
                    controlDefinition = new WaveLabelDefinition();
                    break;
                case ControlStyle.Plain:
                    controlDefinition = new LabelDefinition();
                    break;
                case ControlStyle.TextUnit:
                    controlDefinition = new TextUnitDefinition();
                    break;
            }

            // Name and caption come from the control's own ControlName and ControlLabel.
            controlDefinition.Name = ControlName;
            controlDefinition.Label = ControlLabel;
            return controlDefinition;
        }

        protected override void ApplyControlState()
        {
            // TextUnit keeps whatever layout the XAML defines.
            switch (ControlType)
            {
                case ControlStyle.Line:
                    SetLineStyle();
                    break;
                case ControlStyle.Wave:
                    SetWaveStyle();
                    break;
                case ControlStyle.Plain:
                    SetPlainStyle();
                    break;
                case ControlStyle.TextUnit:
                    break;
            }
        }

        /// <summary>
        /// The caption takes row 0 across three columns; value and unit sit side by side on row 1
        /// in columns 0 and 1.
        /// </summary>
        private void SetWaveStyle()
        {
            Grid.SetRow(Label, 0);
            Grid.SetColumn(Label, 0);
            Grid.SetColumnSpan(Label, 3);
            Grid.SetColumn(Text, 0);
            Grid.SetRow(Text, 1);
            Grid.SetColumn(Unit, 1);
            Grid.SetRow(Unit, 1);
        }

        /// <summary>
        /// Value and unit go on row 0, in columns 1 and 2.
        /// </summary>
        private void SetLineStyle()
        {
            Grid.SetColumn(Text, 1);
            Grid.SetRow(Text, 0);
            Grid.SetColumn(Unit, 2);
            Grid.SetRow(Unit, 0);
        }

        /// <summary>
        /// Unit visibility follows ShowUnit here too, so switching to Plain shows the unit again
        /// whenever ShowUnit allows it.
        /// </summary>
        private void SetPlainStyle()
        {
            Label.Visibility = Visibility.Visible;
            Text.Visibility = Visibility.Visible;
            Unit.Visibility = Definition.ShowUnit ? Visibility.Visible : Visibility.Collapsed;
        }

        public override void OnCultureChanged(string culture)
        {
            ApplyLabels();
        }

        /// <summary>
        /// ApplyLabels runs before layout so the caption text is set whatever the style.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            InitializeConverter();
            ApplyLabels();

            if (DataItem != null)
            {
                DataItem.PropertyChanged += DataItem_PropertyChanged;
            }

            if (!Definition.ShowUnit)
            {
                Unit.Visibility = Visibility.Collapsed;
            }

            // The first matching check sets the style: LabelDefinition gives Plain,
            // LineLabelDefinition gives Line and WaveLabelDefinition gives Wave. Any other
            // definition keeps the current ControlType.
            if (Definition is LabelDefinition)
            {
                ControlType = ControlStyle.Plain;
                var labelDefinition = Definition as LabelDefinition;
                if (!string.IsNullOrWhiteSpace(labelDefinition.Margin))
                {
                    var margin = labelDefinition.Margin.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    Margin = new Thickness(Convert.ToDouble(margin[0]), Convert.ToDouble(margin[1]), Convert.ToDouble(margin[2]),
                        Convert.ToDouble(margin[3]));
                }
            }
            else if (Definition is LineLabelDefinition)
            {
                ControlType = ControlStyle.Line;
            }
            else if (Definition is WaveLabelDefinition)
            {
                ControlType = ControlStyle.Wave;
            }
            // Parsed the same way as above: four comma-separated numbers, left, top, right,
            // bottom, with empty entries dropped.
            if (!string.IsNullOrWhiteSpace(Definition.Margin))
            {
                var margin = Definition.Margin.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                Margin = new Thickness(Convert.ToDouble(margin[0]), Convert.ToDouble(margin[1]), Convert.ToDouble(margin[2]),
                    Convert.ToDouble(margin[3]));
            }
            // Runs after ControlType is set so the grid layout matches the definition's style.
            ApplyControlState();
            // Width applies only to the caption element; -1 leaves it unchanged.
            if (Definition.Width != -1)
            {
                Label.Width = Definition.Width;
            }
            this.DataContext = this;
        }

        private void DataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
