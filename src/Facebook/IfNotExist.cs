/*
 * Defines two options, AddNew and ReturnNull, valued zero and one.
 */
namespace Facebook
{
    public enum IfNotExist
    {
        AddNew,
        ReturnNull,
    }
}
