/*
 * Declares a string-keyed value store whose reads return object.
 */
namespace UIP.UI
{
    public interface IWizardContainer
    {
        void SetValue(string key, object value);
        object GetValue(string key);
    }
}
