public static class ComAlartWindow
{
}
