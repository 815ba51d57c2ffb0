
/// <summary>
/// Defines FriendSearchWorkData, the per-user record that the friend search network calls read the
/// user id from, which also carries view, relation and display values and a weapon-and-character
/// layout parameter. The constructor and Reset apply the same defaults: -1 for the numeric values,
/// null for strings, false for flags, and a new layout parameter. The outer class holds nothing but
/// an empty constructor.
/// </summary>
public class FriendSearchTool
{
    public FriendSearchTool()
    {
        //なし
    }

    public class FriendSearchWorkData : ILayoutDataWorkData
    {
        public bool m_ViewFlag = false;

        /// <summary>
        /// -1 marks no user; the accept and request calls send this value as is, without checking
        /// it.
        /// </summary>
        public long m_UserId = -1;
        public string m_OpenUserId = null;
        public bool m_IsUnion = false;
        public bool m_IsMyUnionMember = false;
        public bool m_IsFriend = false;
        public bool m_IsFriendRequest = false;
        public string m_UserName = null;
        public long m_UserLevel = -1;
        public long m_LastUpdateTime = -1;

        public string m_ResultTextFormat = null;

        public LayoutParam_WeaponAndChara m_Param_WAC = null;

        public FriendSearchWorkData()
        {
            m_ViewFlag = false;

            m_UserId = -1;
            m_OpenUserId = null;
            m_IsUnion = false;
            m_IsMyUnionMember = false;
            m_IsFriend = false;
            m_IsFriendRequest = false;
            m_UserName = null;
            m_UserLevel = -1;
            m_LastUpdateTime = -1;

            m_ResultTextFormat = null;

            m_Param_WAC = new LayoutParam_WeaponAndChara();
        }

        /// <summary>
        /// Forwards to the current layout parameter, so a later Reset discards whatever is set
        /// here.
        /// </summary>
        public void SetParam(OwnerChara a_chara_owner, ParamChara a_chara_master, OwnerWeapon a_weapon_owner, ParamWeapon a_weapon_master)
        {
            m_Param_WAC.SetParam(a_chara_owner, a_chara_master, a_weapon_owner, a_weapon_master);
        }

        public void Reset()
        {
            m_ViewFlag = false;

            m_UserId = -1;
            m_OpenUserId = null;
            m_IsUnion = false;
            m_IsMyUnionMember = false;
            m_IsFriend = false;
            m_IsFriendRequest = false;
            m_UserName = null;
            m_UserLevel = -1;
            m_LastUpdateTime = -1;

            m_ResultTextFormat = null;

            // Reset replaces the layout parameter rather than clearing it, so code that still
            // holds the old instance keeps its old values.
            m_Param_WAC = new LayoutParam_WeaponAndChara();
        }
    };
};
