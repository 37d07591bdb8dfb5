/*
 * Declares a generic converter delegate that turns one TJson input into a TValue.
 */
namespace Alsanor.LitJSON
{
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
}
