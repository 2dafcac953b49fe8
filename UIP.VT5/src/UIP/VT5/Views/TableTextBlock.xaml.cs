/*
 * Shows one data item's formatted value as a table cell. Initialize sets up the base data control,
 * aligns the cell from its definition (centred by default) and subscribes to the item's property
 * changes. A Value change rewrites the text, and an IsHot change switches the background between a
 * highlight brush and transparent, both on the UI thread. Dispose unsubscribes and then disposes
 * the item.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using UIP.Controls;
using UIP.Data;

namespace UIP.VT5.Views
{
    /// <summary>
    /// Interaction logic for TableTextBlock.xaml
    /// </summary>
    public partial class TableTextBlock : DataControl
    {
        public TableTextBlock()
        {
            InitializeComponent();
        }

        public override void Initialize()
        {
            base.Initialize();
            base.InitializeConverter();
            Enabled = this.Definition.Enabled;
            // Definition must be a TableTextBlockDefinition. Any other type makes this as-cast
            // null, and the following TextAlignment access throws.
            var tblDefinition = this.Definition as UIP.Common.TableTextBlockDefinition;

            // Centre is the default, and an empty or unrecognised TextAlignment keeps it. Matching
            // is case-insensitive.
            this.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            if (!string.IsNullOrEmpty(tblDefinition.TextAlignment))
            {
                switch (tblDefinition.TextAlignment.ToLower())
                {
                    case "center":
                        this.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        break;
                    case "left":
                        this.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        break;
                    case "right":
                        this.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        break;
                    case "stretch":
                        this.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        break;
                }
            }

            // Vertical alignment follows the same rule: centred by default, with unrecognised
            // values ignored.
            this.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            if (!string.IsNullOrEmpty(tblDefinition.VerticalAlignment))
            {
                switch (tblDefinition.VerticalAlignment.ToLower())
                {
                    case "center":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        break;
                    case "bottom":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        break;
                    case "top":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        break;
                    case "stretch":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        break;
                }
            }

            // The subscription is made only here, so changes before Initialize are not shown.
            // DataItem must be non-null at this point.
            this.DataItem.PropertyChanged += new PropertyChangedEventHandler(OnDataItemPropertyChanged);
        }

        private void OnDataItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events from senders that are not a DataItem are ignored.
            DataItem dataItem = sender as DataItem;

            if (dataItem == null)
            {
                return;
            }

            if (e.PropertyName == "Value")
            {
                // Dispatcher.Invoke blocks the raising thread until the text is updated, which
                // lets the events arrive from any thread.
                this.Dispatcher.Invoke(new System.Action(() =>
                {
                    this.tableTextBlock.Text = dataItem.GetFormatedText();
                }));
            }
            if (e.PropertyName == "IsHot")
            {
                this.Dispatcher.Invoke(new System.Action(() =>
                {
                    var converter = new System.Windows.Media.BrushConverter();
                    // IsHot true paints the #FFFF80 brush and false clears it to transparent. The
                    // flag is read from this.DataItem, not from the event's sender.
                    var brush = this.DataItem.IsHot ? (Brush)converter.ConvertFrom("#FFFF80") : Brushes.Transparent;
                    this.tableTextBlock.Background = brush;
                }));
            }
        }

        protected override void Dispose(bool isDisposable)
        {
            if(isDisposable)
            {
                if (this.DataItem != null)
                {
                    // Unsubscribing before Dispose keeps the disposed item from calling back into
                    // this control. base.Dispose runs afterwards whether or not the item existed.
                    this.DataItem.PropertyChanged -= OnDataItemPropertyChanged;
                    this.DataItem.Dispose();
                }
                this.Resources.Clear();
            }
            base.Dispose(isDisposable);
        }
    }
}
