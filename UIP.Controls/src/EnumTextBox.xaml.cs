/*
 * Shows a data value in a text element styled from the control's definition, without checking the
 * definition's concrete type. Initialize runs the base and converter setup, then copies
 * enablement, background, alignment, width and margin onto the value element. It then calls the
 * inherited ApplyControlState and finally binds the control to itself. A culture change re-runs
 * ApplyLabels.
 */
using System;
using System.Windows;
using UIP.Common;
using UIP.Configuration;
using System.Windows.Media;
using System.Windows.Controls;
using UIP.UI;

namespace UIP.Controls
{
    /// <summary>
    /// Interaction logic for EnumTextBox.xaml
    /// </summary>
    public partial class EnumTextBox : DataControl
    {
        public EnumTextBox()
        {
            InitializeComponent();

        }

        public override void OnCultureChanged(string culture)
        {
            ApplyLabels();
        }

        public override void Initialize()
        {
            base.Initialize();
            InitializeConverter();

            EnumLabel.IsEnabled = Definition.Enabled;
            if (!string.IsNullOrEmpty(Definition.Background))
            {
                BrushConverter converter = new BrushConverter();
                // BrushConverter accepts color names or hex strings such as "#FF0000"; a string it
                // cannot read throws.
                Brush brush = (Brush)converter.ConvertFrom(Definition.Background);
                EnumLabel.Background = brush;
            }

            if (!string.IsNullOrEmpty(Definition.TextAlignment))
            {
                switch (Definition.TextAlignment.ToLower())
                {
                    case "center":
                        EnumLabel.TextAlignment = TextAlignment.Center;
                        break;
                    case "left":
                        EnumLabel.TextAlignment = TextAlignment.Left;
                        break;
                    case "right":
                        EnumLabel.TextAlignment = TextAlignment.Right;
                        break;
                }
            }

            // A Width of -1 means none was given and keeps the XAML width.
            if (Definition.Width != -1)
            {
                EnumLabel.Width = Definition.Width;
            }
            if (!string.IsNullOrWhiteSpace(Definition.Margin))
            {
                var margin = Definition.Margin.Split(',');
                Margin = new Thickness(Convert.ToDouble(margin[0]), Convert.ToDouble(margin[1]), Convert.ToDouble(margin[2]),
                    Convert.ToDouble(margin[3]));
            }

            ApplyControlState();

            this.DataContext = this;
        }


    }
}
