namespace UIP.DeviceUI
{
    #region Using Directives
    using System;
    using System.Linq;
    using System.Text;
    using UIP.UI;
    using UIP.Data;
    using UIP.Common;
    using UIP.Network;
    using UIP.Client;
    using UIP.Localization;
    using System.Windows;
    #endregion

    ///<summary>
    ///This class implements the basic functionality for 
    ///Operation class. It provides a generic operations
    ///handling mechanism and defines all the 
    ///necessary methods as virtual which can
    ///be overridden at DeviceUI level.
    ///</summary>
    public class OperationBase
    {
        #region Properties
        /// <summary>
        /// Operation Widget Controller
        /// </summary>
        protected IWidgetController Controller { get; set; }

        /// <summary>
        /// Associated Device to operation
        /// </summary>
        public IDevice Device { get; set; }

        /// <summary>
        /// Operation Resource Provider
        /// </summary>
        public IResourceProvider ResourceProvider
        {
            get
            {
                // The provider is resolved through Device on every read. With Device null, this
                // property and GetString throw a NullReferenceException rather than returning
                // null.
                return Device.ResourceProvider;
            }
        }

        /// <summary>
        /// Operation Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Operation Definition
        /// </summary>
        public OperationDefinition OperationDefinition { get; set; }

        /// <summary>
        /// Operation's Control Definition
        /// </summary>
        public ControlDefinition ControlDefinition { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// OperationBase Constructor
        /// </summary>
        /// <param name="deviceDataConfiguration">Device Controller</param>
        public OperationBase(IWidgetController deviceDataConfiguration)
        {
            // The controller is stored without a null check. UnLock and both WriteDeviceItems
            // overloads use Controller without testing it, while SetTextControlDefaultValue and
            // HandleWriteStatusCode test it first.
            Controller = deviceDataConfiguration;
        }
        #endregion Constructor

        #region PublicMethods

        /// <summary>
        /// Gets the localized string.
        /// </summary>
        /// <param name="ID">The ID.</param>
        /// <returns> Returns the localized string relative to the specified ID.</returns>
        public string GetString(string ID)
        {
            return ResourceProvider.GetString(ID);
        }

        /// <summary>
        /// Deaths the by stupidity.
        /// </summary>
        /// <returns>Always <c>false</c>. Returned operation is not considered as dead</returns>
        public virtual bool DeathByStupidity()
        {
            // The base version always returns false; subclasses can override it.
            return false;
        }
        /// <summary>
        /// Sets value from ItemDefinition metadata to UserValue property,
        /// if UserValue = null.
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public bool SetTextControlDefaultValue(string itemName)
        {
            // This returns false only when there is no controller. A missing control, definition
            // or item still gives true, and nothing is changed.
            if (Controller == null) return false;
            IControl control = Controller.GetControl(itemName);
            if (control != null && control.Definition != null)
            {
                // The item is looked up by the control definition's name, which need not match
                // itemName. item.Text is dereferenced below, so an item whose Text is null throws.
                DataItem item = Controller.GetItem(control.Definition.Name);
                if (item != null && !item.Text.Equals(control.Definition.DefaultValue))
                {
                    item.UserValue = control.Definition.DefaultValue;
                    //The below state was added to signify item hasn't been updated in DataItem\ControlManager
                    item.IsHot = false;
                }
                else if (item != null)
                {
                    // IsHot is cleared in both branches, so after this call the item is never hot,
                    // whether or not its value was reset to the default.
                    item.IsHot = false;
                }
            }
            return true;
        }

       

        /// <summary>
        /// Unlocks this instance.
        /// </summary>
        /// <returns>FDAStatusCode</returns>
        public FDAStatusCode UnLock()
        {
            FDAStatusCode rc = FDAStatusCode.Bad;
            // With no device, Bad is returned without showing a message or calling Lock.
            if (this.Device == null)
                return rc;

            // Writing 1 unlocks, and Lock writes 0 to the same item. Every successful UnLock has
            // to be paired with a Lock.
            rc = this.Device.Write("CoordinatorHartRequest", 1);
            if (FDAStatusCode.IsError(rc))
            {
                // The code is shown as an unsigned number. For example, a code of 0x80000000
                // appears as 2147483648.
                string message = string.Format("Failed to unlock device. \nError message = {0}. \nError code = {1}.", rc.Message, (uint)rc.Code);
                Controller.ShowErrorMessage(message);
                // The device is relocked on failure, so callers need not call Lock again. The
                // result of Lock is discarded, and the unlock status is returned.
                Lock();
            }

            return rc;
        }

        /// <summary>
        /// Locks this instance.
        /// </summary>
        /// <returns>FDAStatusCode</returns>
        public FDAStatusCode Lock()
        {
            FDAStatusCode rc = FDAStatusCode.Bad;
            if (this.Device == null)
                return rc;

            rc = this.Device.Write("CoordinatorHartRequest", 0);

            return rc;
        }

        /// <summary>
        /// Writes the device items. It wraps a device unlock and lock operation, if write succeeds, locks the device.
        /// </summary>
        /// <param name="itemValueCollection">The item value collection.Contains item values to be written.</param>
        /// <returns> FDAStatusCode</returns>
        public FDAStatusCode WriteDeviceItems(ItemValueCollection itemValueCollection)
        {
            FDAStatusCode result = FDAStatusCode.Bad;

            result = UnLock();
            // UnLock has already shown the error and relocked, so returning is enough.
            if (FDAStatusCode.IsError(result))
            {
                return result;
            }

            ItemResultCollection itemResult = null;
            DiagnosticInfoCollection diagnosticInfo = null;

            result = this.Device.Write(new OperationContext(), itemValueCollection, out itemResult, out diagnosticInfo);

            if (FDAStatusCode.IsError(result))
            {
                // Passing isUnlocked as true makes HandleWriteStatusCode relock. The write status,
                // not the lock status, is returned.
                HandleWriteStatusCode(result.Message, itemResult, true);
                return result;
            }

            // Hot flags are cleared only after a successful write, before relocking.
            Controller.ClearHotItems(itemResult);
            // The caller gets the lock result. A write that succeeded but could not be relocked
            // returns the failing lock status, and no message is shown.
            result = Lock();
            return result;
        }

        /// <summary>
        /// Handles the write status code.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="itemResultCollection">The item result collection.</param>
        /// <param name="isUnlocked">if set to <c>true</c> is unlocked.</param>
        public void HandleWriteStatusCode(string message, ItemResultCollection itemResultCollection, bool isUnlocked = false)
        {
            if (Controller == null || itemResultCollection == null)
            {
                // This path calls Lock even when isUnlocked is false.
                Lock();
                return;
            }

            // Only the first failing item is reported, and the overall message is embedded in its
            // text.
            ItemResult result = itemResultCollection.Where(I => FDAStatusCode.IsError(I.StatusCode)).FirstOrDefault();
            if (result != null)
            {
                message = string.Format("Failed to write {0} parameter. \nError message = {1}. \nError code = {2}.", result.Name, message, (uint)result.StatusCode.Code);
                Controller.ShowErrorMessage(message);
            }
            else if (!string.IsNullOrEmpty(message))
            {
                Controller.ShowErrorMessage(message);
            }

            // Callers that did not unlock leave isUnlocked at its default of false, so the device
            // is not relocked.
            if (isUnlocked)
            {
                Lock();
            }
        }

        /// <summary>
        /// Writes the device items.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <returns> FDAStatusCode</returns>
        public FDAStatusCode WriteDeviceItems(string[] items)
        {
            //Initally get the itemvaluecollection
            ItemValueCollection itemValueCollection = new ItemValueCollection();
            // A null array throws here. A name listed twice is added twice, and a name with no
            // item is skipped.
            foreach (string itemName in items)
            {
                DataItem dataItem = Controller.GetItem(itemName);
                // Only changed values are written. A null UserValue, or one equal to DeviceValue,
                // is left out.
                if (dataItem != null && dataItem.UserValue != null && !dataItem.UserValue.Equals(dataItem.DeviceValue))
                {
                    itemValueCollection.Add(new ItemValue(dataItem.Name, dataItem.UserValue));
                }
            }

            // When nothing changed, Bad is returned without unlocking or showing a message. UnLock
            // also returns Bad when there is no device.
            if (itemValueCollection == null || itemValueCollection.Count <= 0)
            {
                //No items to write.Return the status.
                return FDAStatusCode.Bad;
            }

            //Wrap the unlock, write and lock device.
            return WriteDeviceItems(itemValueCollection);
        }
        #endregion PublicMethods

        #region DisposableMethods

        /// <summary>
        /// Called when this widget being disposed of.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When ever a widget called closed, then this method is invoked. 
        /// All the resources used by a widget should be disposed 
        /// when this method is invoked.
        /// </summary>
        /// <param name="disposable">if set to <c>true</c> dispose operation need to be done.</param>
        protected virtual void Dispose(bool disposable)
        {
            // After disposal Device is null, so UnLock and Lock return Bad and ResourceProvider
            // throws. Controller is null too, so WriteDeviceItems with any names throws.
            if (disposable)
            {
                if (Device != null)
                {
                    Device = null;
                }

                if (OperationDefinition != null)
                {
                    OperationDefinition = null;
                }

                if (Controller != null)
                {
                    Controller = null;
                }

                if (ControlDefinition != null)
                {
                    ControlDefinition = null;
                }
            }
        }
        #endregion DisposableMethods
    }
}
