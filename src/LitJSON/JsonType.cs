/*
 * Kinds of value a JSON node can hold; None is 0, so default(JsonType) is None.
 */
namespace Alsanor.LitJSON
{
    public enum JsonType
    {
        None = 0,
        Object = 1,
        Array = 2,
        String = 3,
        Int = 4,
        Long = 5,
        Double = 6,
        Boolean = 7,
    }
}
