namespace UIP.VT5.Common
{
    /// <summary>
    /// Signatures for widget loading, the send-to-device state and note updates.
    /// </summary>
    public delegate void LoadWidget(string widgetName);
    public delegate void SendToDeviceDelegate(bool value);
    public delegate void UpdateNoteInfo(string message, MessageType messageType);
}
