namespace UIP.UI
{
    public interface IWizardWidget
    {
        /// <summary>
        /// Container through which pages of the same wizard share values.
        /// </summary>
        IWizardContainer WizardContainer { get; set; }

        /// <summary>
        /// Called when [next].
        /// </summary>
        void OnNext();

        /// <summary>
        /// Called when [next operation].
        /// </summary>
        bool OnNextOperation();

        /// <summary>
        /// Called when [back].
        /// </summary>
        void OnBack();

        /// <summary>
        /// Called when [finish].
        /// </summary>
        bool OnFinish();

        /// <summary>
        /// Called when [cancel].
        /// </summary>
        void OnCancel();
    }
}
