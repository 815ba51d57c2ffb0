/// <summary>
/// メッセージのラベルIDとその引数
/// </summary>
public class Label_Id_And_Args
{
	public int		labelid;
	public object[]	args;

	public Label_Id_And_Args( int a_labelid, params object[] a_args )
	{
		labelid	= a_labelid;
		// With no extra arguments, params gives an empty array rather than null.
		args	= a_args;
	}
}
