namespace UIP.UI
{
    /// <summary>
    /// Button states a wizard page can request through IWizard.SetButtonState. Each value's summary
    /// lists which of AutoNext, Previous, Next, Cancel and Finish it enables or disables.
    /// </summary>
    public enum MethodPageButtonState
    {
        /// <summary>
        /// Enabled AutoNext | Disabled Previous,Cancel | Disable Nexexcept next
        /// </summary>
        None,
        /// <summary>
        /// Enabled AutoNext | Disabled Previous,Cancel | Disable Nexexcept next
        /// </summary>
        Initial,
        /// <summary>
        /// Enable Cancel | Disable AutoNext,Previous,Next
        /// </summary>
        InProgress,
        /// <summary>
        /// Enable Previous,Cancel | Disable AutoNext,Next
        /// </summary>
        Intermediate,
        /// <summary>
        /// Enable Next,Previous,Cancel | Disable AutoNext
        /// </summary>
        ForwardIntermediate,
        /// <summary>
        /// Enable Finish | Disable Cancel,AutoNext,Previous,Next
        /// </summary>
        MethodComplete,
        /// <summary>
        /// Disable AutoNext,Cancel
        /// </summary>
        CancelDisable,
        /// <summary>
        /// Disable all buttons
        /// </summary>
        DisableAll,
        /// <summary>
        /// Enable Next | Disable Previous,Home | Hide Finish,Cancel
        /// </summary>
        Enable,
        /// <summary>
        /// Enable Previous,Next,Home | Hide Finish
        /// </summary>
        EnableNextHome,
        /// <summary>
        /// Enable Next,Cancel | Hide Previous,Finish
        /// </summary>
        EnableNextCancel,
        /// <summary>
        /// Enable Finish | Disable Previous,Next | Hide Home
        /// </summary>
        EnableNextFinish,
        /// <summary>
        /// Disable Cancel, leaving the other buttons as they are
        /// </summary>
        CancelButtonState,
        /// <summary>
        /// Disable Previous,Next,Home, leaving the other buttons as they are
        /// </summary>
        DisableButtonState
    }

    /// <summary>
    /// Wizard host contract. Pages and method paths are addressed by name strings, so every caller
    /// must use the same names the wizard was built with.
    /// </summary>
    public interface IWizard
    {
        bool IsMethodAborted { get; set; }

        bool IsCustomMethodAbort { get; set; }

        void AddMethodPath(string name);

        void RemoveCurrentMethodPath();

        void RemoveMethodPath(string name);

        void AddLast(string name);

        /// <summary>
        /// Inserts the page named name directly after the page named after, so the page named after
        /// must already be present.
        /// </summary>
        void AddPageAfter(string after, string name);

        void RemovePage(string name);

        void RemoveAllPages();

        void SetButtonState(MethodPageButtonState state);

        void AddDynamicPath(string methodPath);

        void RemoveDynamicPath();

        /// <summary>
        /// The title defaults to an empty string when omitted.
        /// </summary>
        void UpdateMethodEvent(bool isEnable, string title = "");
    }
}
