/*
 * Lists four share dialog modes, AUTOMATIC through FEED, valued zero to three.
 */
namespace NativeDialogModes
{
public enum ShareDialogMode
{
    AUTOMATIC,
    NATIVE,
    WEB,
    FEED
}
}
