/// <summary>
/// Holds two static flags shared across the app, initially false and true.
/// </summary>
public static class PopNews
{
    public static bool m_InitFg = false;
    public static bool m_Pop = true;
}
