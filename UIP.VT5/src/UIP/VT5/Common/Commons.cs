namespace UIP.VT5.Common
{
    /// <summary>
    /// Signatures for widget loading, the send-to-device state and note updates.
    /// </summary>
    public delegate void LoadWidget(string widgetName);
    public delegate void SendToDeviceDelegate(bool value);
    public delegate void UpdateNoteInfo(string message, MessageType messageType);

    /// <summary>
    /// What the operations tell the widget they run in (Views.UIPWidget). Helper reaches the
    /// widget only through this, so the operations name no WPF type and run without a window.
    /// </summary>
    public interface IOperationWidget
    {
        /// <summary>
        /// False while the operation works with the device or the table, true when it is done.
        /// </summary>
        void OnSendToDevice(bool value);

        void OnReRead(bool value);

        void OnSuccessfulCalculation(bool value);

        void UpdateNoteInfo(string message, MessageType messageType);
    }
}
