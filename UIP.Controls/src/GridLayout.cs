/*
 * Lays out child controls on a WPF grid whose columns and rows come from a grid definition.
 * Initialize applies the margin, then BuildLayout registers the grid with the device's rules and
 * creates the columns. It then walks the child definitions in order, asks the device's control
 * factory for each control, and places it at a running row and column cursor. A child flagged
 * IsLast closes the current row: a new auto-height row is added and the cursor returns to column
 * zero. Definition, Device and Controller must be assigned before Initialize, and Dispose clears
 * them again.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using UIP.UI;
using UIP.Configuration;
using UIP.Localization;
using UIP.Common;
using UIP.Network;
using System.Windows.Input;
using System.Windows.Automation;
using ColumnDefinition = System.Windows.Controls.ColumnDefinition;
using RowDefinition = System.Windows.Controls.RowDefinition;

namespace UIP.Controls
{
    public class GridLayout : Grid, IControl, IDisposable, IContainerControl, IControlEx, ILocalizable
    {
        #region Public Properties
        public IUIPContainer Container { get; set; }
        public ControlDefinition Definition { get; set; }
        public IWidgetController Controller { get; set; }
        public IDevice Device { get; set; }
        /// <summary>
        /// Backing fields for Enabled and Visible. Both start true here, so Visible reads true
        /// before it is ever set.
        /// </summary>
        public bool _Enabled = true;
        public bool _Visible = true;
        /// <summary>
        /// The setter stores the flag, then applies IsEnabled. WPF properties may only be set on
        /// the dispatcher's thread, so a call from another thread is marshalled through
        /// Dispatcher.Invoke, which blocks until the update has run.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(
                        new Action(() => { this.IsEnabled = value; }));
                }
                else
                    this.IsEnabled = value;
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
                _Visible = value;
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(
                        new Action(() => { this.Visibility = _Visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }));
                }
                else
                    this.Visibility = _Visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }
        public ControlCollection ControlList { get; set; }
        #endregion

        #region Constructor
        public GridLayout()
        {
            ControlList = new ControlCollection();
        }
        #endregion

        #region Public Methods
        public void Initialize()
        {
            // Margin is a comma-separated list read as left, top, right, bottom; for example
            // "4,2,4,0" gives Thickness(4,2,4,0). Fewer than four entries makes the indexing
            // throw, and entries past the fourth are ignored.
            if (!string.IsNullOrWhiteSpace(Definition.Margin))
            {
                var vals = Definition.Margin.Split(new char[] { ',' });
                Margin = new Thickness(Convert.ToDouble(vals[0]), Convert.ToDouble(vals[1]), Convert.ToDouble(vals[2]), Convert.ToDouble(vals[3]));
            }
            // Definition has to be a GridDefinition; for any other type the cast yields null and
            // BuildLayout throws when it reads ColumnCount.
            BuildLayout(Definition as GridDefinition);

            // Local tab navigation orders the Tab stops of this grid's children by TabIndex as one
            // group.
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Local);
            IsEnabled = Definition.Enabled;
        }

        private void BuildLayout(GridDefinition gridDefinition)
        {
            // subscribe to rule set events
            Device.RegisterControlWithRule(this);

            // create grid rows and columns
            for (int i = 0; i < gridDefinition.ColumnCount; i++)
            {
                var column = new ColumnDefinition();

                // A Width of -1 gives star columns that share the available width equally; for
                // example, with 4 columns each gets a quarter.
                if (Definition.Width == -1)
                    column.Width = new GridLength(1, GridUnitType.Star);
                else
                    column.Width = new GridLength(Convert.ToDouble(20), GridUnitType.Pixel);

                this.ColumnDefinitions.Add(column);
            }

            // add initial row
            var initialRow = new RowDefinition();
            // Auto height sizes each row to its tallest control.
            initialRow.Height = new GridLength(1, GridUnitType.Auto);
            this.RowDefinitions.Add(initialRow);

            // Cursor for the next free cell. It only moves right until an IsLast child resets it
            // to the start of the next row.
            int rowIndex = 0;
            int columnIndex = 0;

            foreach (var child in gridDefinition.Children)
            {
                ControlDefinition controlDefinition = child as ControlDefinition;

                // The factory receives this grid as parent and the shared controller. The result
                // is cast to UIElement so it can be positioned with the Grid attached properties.
                var control = Device.ControlFactory.CreateControl(Controller, this, controlDefinition) as UIElement;

                // add prepend control
                if (controlDefinition.Prepend > 0)
                {
                    TextBlock tb = new TextBlock();
                    Grid.SetColumn(tb, columnIndex);
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumnSpan(tb, controlDefinition.Prepend);
                    // Prepend reserves leading empty columns. With columnIndex 0, Prepend 1 and
                    // Span 2, the control sits in columns 1 and 2, and the cursor ends at 3.
                    columnIndex += controlDefinition.Prepend;
                }

                // add control
                Grid.SetColumn(control, columnIndex);
                Grid.SetRow(control, rowIndex);
                // Span is both the number of columns the control covers and how far the cursor
                // advances.
                Grid.SetColumnSpan(control, controlDefinition.Span);
                Children.Add(control);
                columnIndex += controlDefinition.Span;

                // add append control
                if (controlDefinition.Append > 0)
                {
                    TextBlock tb = new TextBlock();
                    Grid.SetColumn(tb, columnIndex);
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumnSpan(tb, controlDefinition.Append);
                    columnIndex += controlDefinition.Append;
                }

                // IsLast ends the row. The next row is created at once, so after the final child
                // one more auto row exists; with no content it has zero height.
                if (controlDefinition.IsLast)
                {
                    var row = new RowDefinition();
                    row.Height = new GridLength(1, GridUnitType.Auto);
                    this.RowDefinitions.Add(row);
                    rowIndex++;
                    columnIndex = 0;
                }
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
            // Close only unregisters the grid from the device; the children and references stay in
            // place until Dispose.
            Device.RemoveControl(this);
        }
        #endregion

        #region Events
        public void OnCultureChanged(string culture)
        {
        }
        #endregion

        #region IDisposable members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Each resource is set to null after release, so a second call skips the control list and
        /// device steps.
        /// </summary>
        public virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (ControlList != null)
                {
                    this.ControlList.Dispose();
                    ControlList = null;
                }

                this.Children.Clear();

                if (this.Device != null)
                {
                    this.Device.RemoveControl(this);
                    this.Device = null;
                }
                this.Controller = null;
                this.Container = null;
                this.Definition = null;
            }
        }
        #endregion
    }
}
