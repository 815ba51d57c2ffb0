/*
 * Declares a callback type that takes no arguments and returns nothing.
 */
namespace Facebook
{
    public delegate void InitDelegate();
}
