/*
 * Declares two delegates that each receive one string and return nothing.
 */
namespace UIP.UI
{
    public delegate void HelpTextChangedDelegate(string text);

    public delegate void HelpLabelChangedDelegate(string text);
}
