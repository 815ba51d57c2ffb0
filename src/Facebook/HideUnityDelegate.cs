/*
 * Declares a callback type handed a single bool, isUnityShown, returning nothing.
 */
namespace Facebook
{
    public delegate void HideUnityDelegate(bool isUnityShown);
}
