namespace UIP.Controls
{
    /// <summary>
    /// Raised by MethodWidget.UpdateMethodEvent with the page's enable state and subtitle.
    /// </summary>
    public delegate void UpdateMethodEventHandler(bool isEnable, string subTitle);

    /// <summary>
    /// Raised by SelectControl after a selection has been handled.
    /// </summary>
    public delegate void SelectionChangedDelegate(object sender, System.Windows.Controls.SelectionChangedEventArgs e);
}
