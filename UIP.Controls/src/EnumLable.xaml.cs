/*
 * Shows a data value in a captioned text element styled from a LabelDefinition. Initialize runs
 * the base and converter setup, then applies margin, background, text alignment and width from the
 * definition. It calls ApplyControlState last, and that method's Type switch can override the
 * alignment and width just set. A culture change re-runs ApplyLabels so the caption follows the
 * new language.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Resources;
using UIP.Common;
using System;
using UIP.Configuration;
using UIP.Core;

namespace UIP.Controls
{
    /// <summary>
    /// Interaction logic for EnumLable.xaml
    /// </summary>
    public partial class EnumLable : DataControl
    {
        public EnumLable()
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
            // If Definition is not a LabelDefinition, the method returns after the converter setup
            // and none of the styling below is applied.
            var labelDefinition = Definition as LabelDefinition;

            if (labelDefinition == null) return;

            // Margin takes four comma-separated numbers in left, top, right, bottom order, so
            // "4,2,4,2" gives Thickness(4, 2, 4, 2). Empty entries are dropped, so "4,,2,4,2"
            // gives the same result, while fewer than four entries throw IndexOutOfRangeException.
            if (!string.IsNullOrWhiteSpace(labelDefinition.Margin))
            {
                var margin = labelDefinition.Margin.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                Margin = new Thickness(Convert.ToDouble(margin[0]), Convert.ToDouble(margin[1]), Convert.ToDouble(margin[2]),
                    Convert.ToDouble(margin[3]));
            }
            if (!string.IsNullOrEmpty(Definition.Background))
            {
                BrushConverter converter = new BrushConverter();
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

            // A Width of -1 means none was given and leaves the XAML width in place.
            if (Definition.Width != -1)
            {
                EnumLabel.Width = Definition.Width;
            }

            // Runs after the alignment and width steps so a "linelabel" type takes precedence over
            // them.
            ApplyControlState();

            // Set last so bindings in the XAML resolve against this control's own properties.
            this.DataContext = this;
        }

        /// <summary>
        /// Type is matched case-insensitively. "enumlabel" hides the caption and shrinks its column
        /// to zero. "linelabel" shows the caption in a 200-unit column with a 200-unit,
        /// left-aligned value. Any other type changes nothing.
        /// </summary>
        protected override void ApplyControlState()
        {
            var labelDefinition = Definition as LabelDefinition;
            if (labelDefinition == null) return;
            if (!string.IsNullOrEmpty(Definition.Type))
            {
                switch (Definition.Type.ToLower())
                {
                    case "enumlabel":
                        Label.Visibility = Visibility.Collapsed;
                        col1.Width = new GridLength(0);
                        break;
                    case "linelabel":
                        Label.Visibility = Visibility.Visible;
                        EnumLabel.TextAlignment = TextAlignment.Left;
                        col1.Width = new GridLength(200);
                        EnumLabel.Width = 200;
                        EnumLabel.HorizontalAlignment = HorizontalAlignment.Left;
                        break;
                }
            }
        }
    }
}
