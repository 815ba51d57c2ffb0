/// <summary>
/// Bundles battle motion numbers with a frame and a brend value.
/// </summary>
public class ActionTiming
{
	public EBattleMotionNo[] no;
	public int frame;
	public float brend;

	public ActionTiming(EBattleMotionNo[] _no, int _frame, float _brend)
	{
		// Stores the caller's array itself, so later changes to it show here.
		this.no = _no;
		this.frame = _frame;
		this.brend = _brend;
	}
}
