/// <summary>
/// An empty class that holds no state and has only a parameterless constructor.
/// </summary>
public class UnionLayoutDataStateWindow
{
    public UnionLayoutDataStateWindow()
    {

    }
}
