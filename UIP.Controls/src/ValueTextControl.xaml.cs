using System;
using System.Windows;
using System.Windows.Controls;
using UIP.Common;
using UIP.Core;
using UIP.UI;

namespace UIP.Controls
{
    /// <summary>
    /// Interaction logic for ValueTextControl.xaml
    /// </summary>
    public partial class ValueTextControl : DataControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ValueTextControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// This creates the control definition and sets off all paramenters needed to work inside of the settings dialog.
        /// </summary>
        /// <returns>This is the reference to the control definition that now holds all of the information required to display this control and its paramenters. </returns>
        public override ControlDefinition CreateControlDefinition()
        {
            // Only name, label, enabled state, visibility and IncludeIf are copied into the new
            // definition.
            ValueTextDefinition definition = new ValueTextDefinition();
            definition.Name = this.ControlName;
            definition.Label = this.ControlLabel;
            definition.Enabled = this.Enabled;
            definition.Visible = this.Visible;
            definition.IncludeIf = this.IncludeIf;

            return definition;
        }

        /// <summary>
        /// Gets called after the control is fully initialized and it applies the settings that are bound to the control.
        /// </summary>
        protected override void ApplyControlState()
        {

        }

        /// <summary>
        /// Initializes the control.
        /// </summary>
        public override void Initialize()
        {
            // Any other definition type returns before base.Initialize, so none of the setup below
            // runs.
            ValueTextDefinition definition = (this.Definition as ValueTextDefinition);
            if (definition == null)
            {
                return;
            }

            base.Initialize();

            this.InitializeConverter();
            if (!String.IsNullOrEmpty(definition.TextAlignment))
            {
                // Alignment applies only to the value text, not the unit. Unrecognised values keep
                // the default.
                switch (definition.TextAlignment.ToLower())
                {
                    case "center":
                        this.txtValue.TextAlignment = TextAlignment.Center;
                        break;
                    case "left":
                        this.txtValue.TextAlignment = TextAlignment.Left;
                        break;
                    case "right":
                        this.txtValue.TextAlignment = TextAlignment.Right;
                        break;
                    default:
                        break;
                }
            }

            if (!String.IsNullOrWhiteSpace(definition.Margin))
            {
                // Four comma-separated numbers in left, top, right, bottom order. For example,
                // "2,4,2,4" gives left 2, top 4, right 2, bottom 4.
                String[] margins = definition.Margin.Split(',');
                this.Margin = new Thickness(Convert.ToDouble(margins[0]), Convert.ToDouble(margins[1]), Convert.ToDouble(margins[2]), Convert.ToDouble(margins[3]));
            }

            // A collapsed unit takes no space. When the unit is shown, its column is sized to the
            // unit text.
            if (!definition.ShowUnit)
            {
                this.txtUnit.Visibility = System.Windows.Visibility.Collapsed;
                this.HorizontalAlignment = HorizontalAlignment.Center;
            }
            else
            {
                this.HorizontalAlignment = HorizontalAlignment.Center;
                this.col.Width = new GridLength(1.0, GridUnitType.Auto);
                this.txtUnit.Visibility = System.Windows.Visibility.Visible;

            }

            // Called after layout settings, so overrides see the finished layout.
            this.ApplyControlState();
            this.DataContext = this;
        }

        private void OnDataChanged()
        {
            // Marks the bound item as changed. Nothing happens when there is no DataItem.
            if (this.DataItem != null)
            {
                this.DataItem.IsHot = true;
            }
        }

        /// <summary>
        /// This method was created and includes and includes and parameters that need to happen while closing the Value Text Control.
        /// </summary>
        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Sets the status of the control.
        /// </summary>
        /// <param name="status">IOStatus holds the status information about the device</param>
        public override void SetStatus(IOStatus status)
        {
            base.SetStatus(status);
        }


        /// <summary>
        /// OnCultureChanged gets called when ever the language changes within the device context.
        /// </summary>
        /// <param name="culture">a strng value for the culture</param>
        public override void OnCultureChanged(string culture)
        {
            base.OnCultureChanged(culture);
            this.ApplyLabels();
        }

        /// <summary>
        /// Releases the resources used by this control.
        /// </summary>
        /// <param name="isDisposable">Indictates whether disposing is supported</param>
        protected override void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                // Resources are cleared before base disposal runs.
                this.Resources.Clear();
            }
            base.Dispose(isDisposable);
        }
    }
}
