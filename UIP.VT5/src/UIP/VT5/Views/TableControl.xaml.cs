/*
 * Builds a read-only WPF data grid from a table layout definition. Initialize applies size, margin
 * and alignment, then BuildLayout turns each header column into a template column and each body
 * row into a collection of controls made by Device.ControlFactory. Column n's cell template binds
 * to index n of every row collection, so cells show each row's controls by position, and the
 * collected rows become the grid's ItemsSource. Definition, Device and Controller must be set
 * before Initialize is called. Enabled and Visible marshal their changes onto the UI thread, and
 * Dispose releases the control list and detaches the grid from its device.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using UIP.Common;
using UIP.Configuration;
using UIP.Controls;
using UIP.FDI;
using UIP.Localization;
using UIP.Network;
using UIP.UI;

namespace UIP.VT5.Views
{
    /// <summary>
    /// Interaction logic for TableControl.xaml
    /// </summary>
    public partial class TableControl : System.Windows.Controls.DataGrid, IControl, IDisposable, IContainerControl, IControlEx, ILocalizable
    {
        /// <summary>
        /// Backing fields for Enabled and Visible. Initialize sets IsEnabled directly without
        /// updating _Enabled, so Enabled can report a different value until it is next set.
        /// </summary>
        public bool _Enabled;
        public bool _Visible;
        
        /// <summary>
        /// Holds one inner collection per body row, with that row's created controls in order. It
        /// becomes ItemsSource only when non-empty, and Dispose sets it to null.
        /// </summary>
        private ObservableCollection<ObservableCollection<UIElement>> _CustomRows;

        public UI.ControlCollection ControlList { get; set; }

        public IUIPContainer Container { get; set; }

        public ControlDefinition Definition { get; set; }

        public IWidgetController Controller { get; set; }

        public IDevice Device { get; set; }

        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                // Dispatcher.Invoke is synchronous, so a caller off the UI thread waits until the
                // value is stored. The field and IsEnabled are both updated here.
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        _Enabled = value;
                        IsEnabled = value;
                    }));
                }
                else
                {
                    _Enabled = value;
                    this.IsEnabled = value;
                }
            }
        }

        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                // _Visible is stored on the calling thread before the dispatch, while the
                // Visibility change runs on the UI thread. False collapses the grid, so it takes
                // no layout space.
                _Visible = value;
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    }));
                }
                else
                {
                    this.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        public TableControl()
        {
            InitializeComponent();
            ControlList = new UI.ControlCollection();
            _CustomRows = new ObservableCollection<ObservableCollection<UIElement>>();
        }        

        public void Initialize()
        {
            // Any other definition type makes Initialize return before anything is applied, which
            // leaves the grid empty.
            var tblDefinition = Definition as TableLayoutDefinition;

            if (tblDefinition == null)
            {
                return;
            }

            // A zero or negative size leaves WPF's automatic sizing in place.
            if (tblDefinition.Width > 0)
            {
                this.Width = tblDefinition.Width;
            }
            if (tblDefinition.Height > 0)
            {
                this.Height = tblDefinition.Height;
            }

            if (!string.IsNullOrEmpty(tblDefinition.Margin))
            {
                var strMargin = tblDefinition.Margin.Split(',');
                this.Margin = new Thickness(Convert.ToDouble(strMargin[0]), Convert.ToDouble(strMargin[1]), Convert.ToDouble(strMargin[2]), Convert.ToDouble(strMargin[3]));
            }

            if (!string.IsNullOrEmpty(tblDefinition.VerticalAlignment))
            {
                // The value is lowercased here, so matching is case-insensitive: "Top" and "TOP"
                // both select Top.
                SetVerticalAlignment(tblDefinition.VerticalAlignment.ToLower());
            }
            if (!string.IsNullOrEmpty(tblDefinition.HorizontalAlignment))
            {
                SetHorizontalAlignment(tblDefinition.HorizontalAlignment.ToLower());
            }

            // Columns and rows are built through the device's control factory, so Device and
            // Controller must already be set.
            BuildLayout(tblDefinition);

            // Column resizing and column reordering both take the definition's
            // CanUserReorderColumns value.
            CanUserResizeColumns = this.CanUserReorderColumns = tblDefinition.CanUserReorderColumns;

            //Add custom row definitions 
            if ((_CustomRows != null) && (_CustomRows.Count > 0))
            {
                // An empty body leaves ItemsSource untouched, so the grid shows only its headers.
                this.ItemsSource = _CustomRows;
            }

            this.IsEnabled = tblDefinition.Enabled;
        }

        /// <summary>
        /// The "Header" child's columns become the grid columns, in order (column n shows the nth
        /// control of each row); each "Body" row becomes a grid row. A missing part adds nothing.
        /// </summary>
        void BuildLayout(TableLayoutDefinition tableLayoutDefinition)
        {
            if (tableLayoutDefinition.ContainsElement("Header"))
            {
                TableHeaderDefinition header = tableLayoutDefinition.GetElement("Header") as TableHeaderDefinition;
                if (header != null)
                {
                    int columnIndex = 0;
                    foreach (ConfigurationElement column in header.Children)
                    {
                        AddColumn((TableColumnDefinition)column, columnIndex++);
                    }
                }
            }

            if (tableLayoutDefinition.ContainsElement("Body"))
            {
                TableBodyDefinition body = tableLayoutDefinition.GetElement("Body") as TableBodyDefinition;
                if (body != null)
                {
                    foreach (ConfigurationElement row in body.Children)
                    {
                        AddRow((TableRowDefinition)row);
                    }
                }
            }
        }

        /// <summary>
        /// Any value other than the four listed leaves the current alignment unchanged.
        /// </summary>
        void SetHorizontalAlignment(string hAlignment)
        {
            switch (hAlignment)
            {
                case "left":
                    this.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    break;
                case "right":
                    this.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    break;
                case "center":
                    this.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    break;
                case "stretch":
                    this.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    break;
            }
        }

        void SetVerticalAlignment(string vAlignment)
        {
            switch (vAlignment)
            {
                case "top":
                    this.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    break;
                case "bottom":
                    this.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    break;
                case "center":
                    this.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    break;
                case "stretch":
                    this.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    break;
            }
        }

        /// <summary>
        /// Adding a column to the table
        /// </summary>
        /// <param name="tableColumnDefinition">ConfigurationElement that contains the column definition</param>
        /// <param name="columnIndex">Column index for table creation</param>
        void AddColumn(TableColumnDefinition tableColumnDefinition, int columnIndex)
        {
            // Every control child adds its own grid column, and all of them bind to the same row
            // index. A header column with two controls therefore gives two grid columns showing
            // the same cell.
            foreach (ConfigurationElement controlColumn in tableColumnDefinition.Children)
            {
                var controlDefinition = (ControlDefinition)controlColumn;
                DataGridTemplateColumn templateCol = GetDataGridTemplateColumn(columnIndex);

                if (templateCol != null)
                {
                    // When the factory returns null, no grid column is added. The caller has
                    // already used up that index, so later header columns keep their given
                    // indexes.
                    IControl control = Device.ControlFactory.CreateControl(Controller, this, controlDefinition);
                    if (control != null)
                    {
                        // The header is the created control itself. NoTitle leaves the header
                        // empty.
                        if (!tableColumnDefinition.NoTitle)
                        {
                            templateCol.Header = control;
                        }

                        // A star width shares the leftover space by weight, so Width 2 beside
                        // Width 1 gets two thirds. Any other type, or a star with Width -1, gives
                        // fixed pixels, and -1 falls back to 150.
                        if ((tableColumnDefinition.WidthType == "star") && (tableColumnDefinition.Width != -1))
                        {
                            templateCol.Width = new DataGridLength(tableColumnDefinition.Width, DataGridLengthUnitType.Star);
                        }
                        else
                        {
                            templateCol.Width = tableColumnDefinition.Width != -1 ? (double)tableColumnDefinition.Width : 150d;
                        }

                        // The column is also set read-only in GetDataGridTemplateColumn. A style
                        // that FindStyle cannot locate comes back null and leaves the WPF default.
                        templateCol.IsReadOnly = true;
                        templateCol.HeaderStyle = FindStyle("DataGridHeaderStyle");
                        templateCol.CellStyle = FindStyle("DataGridCellStyle");

                        Columns.Add(templateCol);
                    }
                }
            }
        }

        /// <summary>
        /// Adding a row to the table
        /// </summary>
        void AddRow(TableRowDefinition dataGridRowDefinition)
        {
            ObservableCollection<UIElement> row = new ObservableCollection<UIElement>();

            // Controls from all of the row's columns are flattened into one list in order, so a
            // control's index is its position among the created controls, not its column number.
            // If the second of three is not created (null or not a UIElement), the third lands at
            // index 1, under column 1.
            foreach (ConfigurationElement rowColumns in dataGridRowDefinition.Children)
            {
                foreach (ConfigurationElement controlColumn in ((TableColumnDefinition)rowColumns).Children)
                {
                    var controlDefinition = (ControlDefinition)controlColumn;
                    UIElement control = this.Device.ControlFactory.CreateControl(this.Controller, this, controlDefinition) as UIElement;

                    if (control != null)
                    {
                        row.Add(control);
                    }
                }
            }

            // A row that produced no controls is dropped rather than shown as a blank row.
            if ((row != null) && (row.Count > 0))
            {
                this._CustomRows.Add(row);
            }
        }

        public void AddControl(ControlDefinition controlDefinition)
        {
        }

        public void RemoveControl(string name)
        {
        }

        public void Close()
        {
            // Detaches the table from its device without disposing it.
            Device.RemoveControl(this);
        }

        /// <summary>
        /// The table is built before it is placed in a window, when only the application's
        /// resources can be searched from it, so a style is also looked up in the launcher's
        /// resources (FDIControlFactory.ResourceElement, which holds ControlDictionary.xaml). A
        /// style found nowhere gives null: the grid's default.
        /// </summary>
        private Style FindStyle(string key)
        {
            object style = TryFindResource(key);
            if (style == null && FDIControlFactory.ResourceElement != null)
            {
                style = FDIControlFactory.ResourceElement.TryFindResource(key);
            }
            return style as Style;
        }

        private DataGridTemplateColumn GetDataGridTemplateColumn(int columnIndex)
        {
            //Creating the actual dataGrid column
            var dataGridTemplateColumn = new DataGridTemplateColumn();

            // The path "[n]" binds to the row collection's indexer, so "[2]" shows row[2]. A row
            // with fewer controls leaves that cell empty instead of throwing. OneWay is used
            // because the cells only display the controls.
            Binding binding = new System.Windows.Data.Binding("[" + columnIndex + "]");
            binding.Mode = System.Windows.Data.BindingMode.OneWay;

            // Each cell is a ContentControl whose content is the bound UIElement, centred
            // vertically in the row.
            FrameworkElementFactory factory = new FrameworkElementFactory(typeof(System.Windows.Controls.ContentControl));
            factory.SetBinding(System.Windows.Controls.ContentControl.ContentProperty, binding);
            factory.SetValue(FrameworkElement.VerticalAlignmentProperty, System.Windows.VerticalAlignment.Center);
            factory.SetValue(System.Windows.Controls.Control.VerticalContentAlignmentProperty, System.Windows.VerticalAlignment.Center);

            DataTemplate template = new DataTemplate();
            template.VisualTree = factory;

            dataGridTemplateColumn.SetValue(DataGridColumn.IsReadOnlyProperty, true);
            dataGridTemplateColumn.CellTemplate = template;

            return dataGridTemplateColumn;
        }

        private void SetFontFamily()
        {
            // Set default font familly
            this.FontFamily = new System.Windows.Media.FontFamily("Times New Roman");

            // Managing row and column movement
            this.CanUserAddRows = false;
            this.CanUserDeleteRows = false;
            this.AutoGenerateColumns = false;
            this.IsReadOnly = true;
            this.CanUserReorderColumns = false;
            this.CanUserResizeColumns = false;
            this.CanUserResizeRows = false;
        }

        public void OnCultureChanged(string culture)
        {
        }

        private void OnScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e)
        {
            // Every scroll change reapplies the font and locks adding, deleting, reordering and
            // resizing. This overrides the column settings Initialize took from the definition.
            SetFontFamily();
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Passing false releases nothing. True disposes the control list, detaches from the device
        /// and drops references, so a later call finds null and skips each step.
        /// </summary>
        public virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (ControlList != null)
                {
                    ControlList.Dispose();
                    ControlList = null;
                }

                if(Device != null)
                {
                    // Device is cleared after removal, so a second Dispose does not remove the
                    // control again.
                    Device.RemoveControl(this);
                    Device = null;
                }

                if (_CustomRows != null)
                {
                    _CustomRows = null;
                }

                this.Container = null;
                this.Definition = null;
                this.Controller = null;
            }
        }
    }
}
