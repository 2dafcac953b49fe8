/*
 * Shows a configured check box bound to a data item and keeps the two in step. Initialize needs
 * Definition, Device and Controller set first. It fetches the data item from the controller,
 * applies the definition's label, state, size, margin and visibility, subscribes to data item and
 * language changes, and then makes the data item the DataContext. User clicks flow through
 * OnChecked or OnUnChecked into the data item and on to the configured action. Data item changes
 * are queued onto the UI thread and pushed back into the check box, and Dispose removes the four
 * subscriptions made here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using UIP;
using UIP.Data;
using UIP.Common;
using UIP.Core;
using UIP.Configuration;
using UIP.Localization;


namespace UIP.Controls
{
    public partial class CheckBoxControl : DataControl
    {
        public CheckBoxControl()
        {
            InitializeComponent();
            chkControl.Checked += OnChecked;
            chkControl.Unchecked += OnUnChecked;

        }

        public override void Initialize()
        {
            // A definition of another type leaves the control unconfigured, with no subscriptions
            // and no DataContext.
            CheckBoxDefinition definition = Definition as CheckBoxDefinition;
            if (definition == null)
            {
                return;
            }

            this.DataItem = this.Controller.GetOrCreateBindableDataItem(definition.DataItem);

            chkControl.Content = Device.ResourceProvider.GetString(definition.Label);
            chkControl.IsChecked = definition.IsDefault;

            chkControl.IsEnabled = definition.Enabled;

            // A width of -1 keeps the layout's own width.
            if (definition.Width != -1)
            {
                this.Width = definition.Width;
            }
   
             if (!string.IsNullOrWhiteSpace(definition.Margin))
             {
                 string[] margin = definition.Margin.Split(new string[] {","},StringSplitOptions.RemoveEmptyEntries); 
                 this.Margin = new Thickness(Convert.ToDouble(margin[0]),Convert.ToDouble(margin[1]),Convert.ToDouble(margin[2]),Convert.ToDouble(margin[3]));
             }
             // This runs after the Enabled setting, so an IncludeIf that does not match the
             // device's feature set disables the control even when the definition enables it.
             if (!string.IsNullOrWhiteSpace(definition.IncludeIf) && !Device.IsFeatureSetMatch(definition.IncludeIf))
             {
                 this.IsEnabled = false;
                 chkControl.IsEnabled=false;
             }
             // Only the inner check box collapses; the control keeps its own Width and Margin.
             chkControl.Visibility = definition.Visible? Visibility.Visible:Visibility.Collapsed;
           

            if (this.DataItem != null)
            {
                this.DataItem.PropertyChanged += OnDataItemPropertyChanged;
            }
            Device.ResourceProvider.LanguageChanged += OnLanguageChanged;

            // Runs before DataContext is assigned, so a null user value is set to true before the
            // binding can pick it up.
            SetDefultValue();
            //set the data context to use dataitem updates
            this.DataContext = DataItem;
        }
        
        private void SetDefultValue()
        {
            // Only a null user value is set to true, so a stored false survives Initialize.
            if (DataItem!= null &&  DataItem.UserValue == null)
            {
                DataItem.SetValue(true);
            }
        }

        /// <summary>
        /// As in SetDefultValue, only a null user value is replaced, so an explicit false chosen
        /// by the user is kept on focus loss.
        /// </summary>
        private void SetDefultUserValue()
        {
            if (DataItem != null && DataItem.UserValue == null)
            {
                DataItem.SetValue(true);
            }
        }
        /// <summary>
        /// It reads DataContext rather than DataItem, so it does nothing until Initialize has
        /// assigned the context. It stores the click as the user value and mirrors it in Checked.
        /// </summary>
        private void OnDataChanged()
        {
            DataItem dataItem = this.DataContext as DataItem;
            if (dataItem == null || Definition == null)
            {
                return;
            }
            dataItem.SetUserValue(chkControl.IsChecked.Value);
            dataItem.Checked = chkControl.IsChecked.Value;
       }

        /// <summary>
        /// It acts only on the dispatcher's thread, and calls from other threads change nothing.
        /// Changing IsChecked raises Checked or Unchecked, whose handlers also update the data item
        /// and run the configured action.
        /// </summary>
        public void SetDataItemChecked(bool value)
        {
            if (this.Dispatcher.CheckAccess())
            {
                chkControl.IsChecked = value;
                DataItem.Checked=value;
                DataItem.Value=value;
            }
        }

        /// <summary>
        /// Same thread rule as SetDataItemChecked.
        /// </summary>
        public void SetDataItemEnabled(bool value)
        {
            if (this.Dispatcher.CheckAccess())
            {
                chkControl.IsEnabled = value;
                DataItem.Enabled=value;
            }
        }
   
        /// <summary>
        /// ActionType is compared case-sensitively with UseCase, Event and Operation, and any other
        /// value does nothing. The isChecked argument does not change which branch runs, so
        /// checking and unchecking start the same action.
        /// </summary>
        private void OnCheckboxChecked(bool isChecked)
        {
            CheckBoxDefinition definition = Definition as CheckBoxDefinition;

            if (Device != null && Controller != null && definition != null && !string.IsNullOrEmpty(definition.ActionType))
            {
                if (definition.ActionType.Equals("UseCase"))
                {
                    Device.LaunchUseCase(definition.Action);
                }
                else if (definition.ActionType.Equals("Event"))
                {
                    this.Controller.ExecuteEvent(definition.Action);
                }
                else if (definition.ActionType.Equals("Operation"))
                {
                    this.Controller.ExecuteOperation(definition.Action);
                }
            }
        }

        public override void OnCultureChanged(string culture)
        {
            base.OnCultureChanged(culture);
        }

        /// <summary>
        /// Looks up the label key again so the text follows the new language.
        /// </summary>
        private void OnLanguageChanged(string culture)
        {
            chkControl.Content = this.Device.ResourceProvider.GetString(this.Definition.Label);
        }

        /// <summary>
        /// Data item changes may arrive off the UI thread, so handling is queued with BeginInvoke.
        /// The catch covers only the queuing, not exceptions raised later in
        /// OnProcessPropertyChanged.
        /// </summary>
        private void OnDataItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                this.Dispatcher.BeginInvoke(new PropertyChangedEventHandler(OnProcessPropertyChanged), sender, e);
            }
            catch (Exception ex)
            {
                Log.Fatal("Exception captured in dataItem property changed event", ex);
            }
        }


        private void OnProcessPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DataItem dataItem = sender as DataItem;
            // A null Value ends processing here, so an IsHot change is skipped too while Value is
            // null.
            if (dataItem == null || dataItem.Value == null)
            {
                return;
            }

            // Value changes that arrive before the check box is loaded are not applied.
            // Convert.ToBoolean accepts values such as true, "True" or 1. Setting IsChecked raises
            // Checked or Unchecked only when the state actually changes.
            if (e.PropertyName== "Value" && dataItem.Value!=null && chkControl!=null && chkControl.IsLoaded)
            {
                dataItem.Checked = Convert.ToBoolean(dataItem.Value);
                chkControl.IsChecked = dataItem.Checked;
            }

            if (e.PropertyName == "IsHot")
            {
                this.Visible = dataItem.Visible;
            }
        }
        private void OnUnChecked(object sender, RoutedEventArgs e)
        {
            DataItem dataItem = this.DataContext as DataItem;
            if (dataItem == null || Definition == null)
            {
                Log.Error("CheckBox:: OnUnChecked : Failed to typecast DataContext as DataItem.DataItem Or Definition is Null.");
                return;
            }
            dataItem.SetUserValue(chkControl.IsChecked.Value);
            dataItem.Checked = chkControl.IsChecked.Value;

            OnCheckboxChecked(false);
            // For sources other than Screen the box is set to unchecked again after the action
            // runs; setting the same value raises no new event.
            if (dataItem.Definition.Source != "Screen")
            {
                chkControl.IsChecked = false;
            }
       }
        private void OnChecked(object sender, RoutedEventArgs e)
        {
            // The data item is updated before the action runs, so the action sees the new checked
            // value.
            OnDataChanged();
            OnCheckboxChecked(true);
            DataItem dataItem = this.DataContext as DataItem;
            if (dataItem == null || Definition == null)
            {
                return;
            }
            if (dataItem.Definition.Source != "Screen")
            {
                chkControl.IsChecked = true;
            }
          
       }
        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            SetDefultUserValue();
        }
        protected override void Dispose(bool isDisposable)
        {
            // Removes the handlers added in the constructor and Initialize, so the data item, the
            // resource provider and the inner check box no longer call into this control.
            if (isDisposable)
            {
                if (this.DataItem != null)
                {
                    this.DataItem.PropertyChanged -= new PropertyChangedEventHandler(OnDataItemPropertyChanged);
                    this.DataItem.Dispose();
            }

                if (Device != null && Device.ResourceProvider != null)
                {
                    Device.ResourceProvider.LanguageChanged -= OnLanguageChanged;
                }

                #region ExternalizedCode

                chkControl.Checked -= OnChecked;
                chkControl.Unchecked -= OnUnChecked;

                #endregion


                    //Clear the content control's resources
                    this.Resources.Clear();
            }
            base.Dispose(isDisposable);
        }
    }
}
