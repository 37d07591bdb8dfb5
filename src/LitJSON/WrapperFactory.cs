/*
 * Declares a parameterless factory that returns an IJsonWrapper.
 */
namespace Alsanor.LitJSON
{
    public delegate IJsonWrapper WrapperFactory ();
}
