/// <summary>
/// Groups the dialog-type enum and the work data that WeaponMaxDispView reads in VIEW_ACTION to
/// choose between the enhance-or-raise flow and the raise-only flow.
/// </summary>
public class WeaponMaxTool
{
	//================================================================
	//================================================================
	public enum DialogType
	{
		MoveSceneOrMaxup = 0,
		Maxup,
	}

	//================================================================
	//================================================================
	public class WeaponMaxWorkData : ILayoutDataWorkData
	{
		/// <summary>
		/// Defaults to MoveSceneOrMaxup, which starts the Auto1 flow.
		/// </summary>
		public WeaponMaxTool.DialogType m_DialogType = WeaponMaxTool.DialogType.MoveSceneOrMaxup;

		public WeaponMaxWorkData()
		{
			m_DialogType = WeaponMaxTool.DialogType.MoveSceneOrMaxup;
		}
	}

}
