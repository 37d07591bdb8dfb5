/*
 * Numbers each token kind a JSON reader can report: structural markers, property names and scalar
 * kinds, with None as 0.
 */
namespace Alsanor.LitJSON
{
    public enum JsonToken
    {
        None = 0,
        ObjectStart = 1,
        PropertyName = 2,
        ObjectEnd = 3,
        ArrayStart = 4,
        ArrayEnd = 5,
        Int = 6,
        Long = 7,
        Double = 8,
        String = 9,
        Boolean = 10,
        Null = 11,
    }
}
