/*
 * Declares a callback type that takes one untyped data argument and returns nothing.
 */
namespace UIP.UI
{
    public delegate void GenericCallback(object data);
}
