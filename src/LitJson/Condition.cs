/*
 * Enumerates five states, InArray through Value, numbered zero to four, visible only inside this
 * assembly.
 */
namespace LitJson
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
