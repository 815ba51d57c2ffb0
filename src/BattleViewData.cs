/*
 * Builds the battle HUD from layout files and the battle texture pack, then animates its pop-ups
 * frame by frame. The constructor only allocates empty layout objects. Init loads them, attaches
 * the skill buttons and character panels to named anchors, and creates the number, image, text and
 * swf views. It also registers their SetDisp methods with the display manager, so that the manager
 * can show and hide whole groups. Callers then raise requests through the SetDisp_ methods, and
 * Update advances small step counters, mostly from static BattleDispState values, for the
 * cost-return effect, the achievement box, four skill banners, the total-damage mode and, in arena
 * fights, the two HP bars. Reset_Ui returns those counters to idle, and Destroy releases the
 * layouts.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// Holds every battle HUD view and drives the pop-up state machines each frame. Request fields use
/// -1 for idle and count upward through the steps.
/// </summary>
public class BattleViewData
{
	/// <summary>
	/// Set only by Init. Update checks it for null, so every per-frame state machine stays inert
	/// until Init has run. GetPlayerInfoFromPosition and the panel texture lookups dereference it
	/// without a check.
	/// </summary>
	private BattleMain						m_BattleMain					= null;
	/// <summary>
	/// Stored by the constructor and used by Reset_Ui, Update and the last step of Init. The
	/// callbacks in Init go to Init's own manager argument instead, so the two are kept apart in
	/// the code.
	/// </summary>
	private BattleDispManager 				m_BattleDispManager 			= null;
	
	/// <summary>
	/// Public path of the UV list for m_BattlePack. Init passes it to every layout built on that
	/// pack, to the shared TexUVList and to the state-icon, timer and skill-icon texture lists, so
	/// it must be set before Init to take effect.
	/// </summary>
	public string							m_BattlePackUvList				= "Layout/tex/battle_pack_uvlist";
	
	/// <summary>
	/// The main HUD texture pack. Every layout and digit list built in Init reads from it, except
	/// the weapon and character panels, which use their own textures.
	/// </summary>
	public TextureChain						m_BattlePack					= null;
	public TextureChain						m_BattlePack2					= null;
	
	/// <summary>
	/// The five single layouts below are allocated in the constructor and loaded in Init. Destroy
	/// calls Destroy on each of them and then clears the reference.
	/// </summary>
	public BattleLayout						m_BattleLayout_Main				= null;
	public BattleLayout						m_BattleLayout_TotalDamage		= null;
	public BattleLayout						m_BattleLayout_AchieveBox		= null;
	public BattleLayout						m_BattleLayout_SkillLogo		= null;
	public BattleLayout						m_BattleLayout_ControlPanel		= null;
	
	public BattleLayout						m_BattleLayout_Chara_Escape		= null;
	/// <summary>
	/// Three skill-button layouts, placed on control-panel anchors btn2, btn3 and btn4 in index
	/// order. m_Chara_Skill_Icon uses the same indices.
	/// </summary>
	public BattleLayout[]					m_BattleLayout_Chara_Skill		= null;
	
	/// <summary>
	/// One panel per position 0 to 4, placed on the main layout anchors panel1 to panel5. The
	/// per-panel view arrays built in Init all use this index.
	/// </summary>
	public BattleLayout[]					m_BattleLayout_CharaPanel		= null;
	/// <summary>
	/// The weapon and character panel layouts are indexed by unit position. Each is filled from the
	/// unit that GetPlayerInfoFromPosition finds at that index.
	/// </summary>
	public BattleLayout[]					m_BattleLayout_CharaPanel_Weapon= null;
	public BattleLayout[]					m_BattleLayout_CharaPanel_Chara	= null;
	
	/// <summary>
	/// Has nine digit slots. The UV lists it switches between hold ten glyphs each, indexed by
	/// digit value 0 to 9.
	/// </summary>
	public BattleNumberView 				m_TotalDamage_NumberView		= null;
	public BattleSwfView					m_TotalDamage_SwfView			= null;
	/// <summary>
	/// The four skill-banner requests share one scheme: -1 idle, 0 start requested, 1 clip playing,
	/// 2 clip done. While any of them is 0 or above, Update forces the total-damage display into
	/// effect mode.
	/// </summary>
	public int								m_TotalDamage_Skill_Nomal_Req		= -1;
	public int								m_TotalDamage_Skill_Nomal_Boss_Req	= -1;
	public int								m_TotalDamage_Skill_Sp_Req			= -1;
	public int								m_TotalDamage_Skill_Sp_Boss_Req 	= -1;
	public BattleSwfView					m_TotalDamage_Skill_Nomal_SwfView = null;
	public BattleSwfView					m_TotalDamage_Skill_Nomal_Boss_SwfView = null;
	public BattleSwfView					m_TotalDamage_Skill_Sp_SwfView   = null;
	public BattleSwfView					m_TotalDamage_Skill_Sp_Boss_SwfView   = null;
	/// <summary>
	/// Total-damage display mode: 0 normal, 1 roll, 2 effect. It is also the sub-layout index
	/// passed to Animation_List and picks which digit UV list the number view uses.
	/// </summary>
	public int								m_TotalDamage_Mode				= 0;
	/// <summary>
	/// Digit glyph sets for modes 0, 1 and 2. Only the normal set is applied in Init; Update and
	/// Reset_Ui swap the other sets in by reference.
	/// </summary>
	public UvData_And_Texture[]				m_TotalDamage_Nomal_UvList		= null;
	public UvData_And_Texture[]				m_TotalDamage_Roll_UvList		= null;
	public UvData_And_Texture[]				m_TotalDamage_Effect_UvList		= null;
	public BattleImageView					m_TotalDamage_Caption			= null;
	/// <summary>
	/// Holds two caption images, chosen in Init by raidFlag. Entry 0 is used in modes 0 and 1, and
	/// entry 1 in mode 2.
	/// </summary>
	public BattleTextureList				m_TotalDamage_Caption_BattleTextureList = null;
	
	public BattleSwfView					m_AchieveBox_SwfView			= null;
	/// <summary>
	/// Achievement box step: -1 idle, then 0 show, 1 hold and 2 fade, as advanced by Update.
	/// </summary>
	public int								m_AchieveBox_Req				= -1;
	public BattleTextView					m_AchieveBox_TextView			= null;
	/// <summary>
	/// Text queued by SetDisp_AchieveBox and written to the text view when Update handles step 0.
	/// </summary>
	public string							m_AchieveBox_String				= string.Empty;
	/// <summary>
	/// Seconds accumulated in the current achievement step. It resets to 0 when the box is shown
	/// and again when it starts to close.
	/// </summary>
	public float							m_AchieveBox_Time				= 0f;
	
	/// <summary>
	/// The HP-bar views exist only in arena battles and are null otherwise. Update touches them
	/// only inside its arena branch.
	/// </summary>
	public BattleSwfView					m_HpBar_Left_SwfView			= null;
	public BattleSwfView					m_HpBar_Right_SwfView			= null;
	public BattleSwfView					m_HpBar_Left_Effect_SwfView		= null;
	public BattleSwfView					m_HpBar_Right_Effect_SwfView	= null;
	/// <summary>
	/// Per side, 0 waits for an HP drop and 1 waits for the hit clip to finish.
	/// </summary>
	public int								m_HpBar_Left_Mode				= 0;
	public int								m_HpBar_Right_Mode				= 0;
	public BattleTextView					m_HpBar_Left_Name				= null;
	public BattleTextView					m_HpBar_Right_Name				= null;
	
	/// <summary>
	/// The root and number views for cost, maximum cost, level, next level and level-up cost are
	/// written by SetDisp_Torch.
	/// </summary>
	public BattleAbsoluteView				m_Cost_Root						= null;
	public BattleNumberView					m_Cost_NumberView				= null;
	public BattleAbsoluteView				m_MaxCost_Root					= null;
	public BattleNumberView					m_MaxCost_NumberView			= null;
	public BattleNumberView					m_Level_NumberView				= null;
	public BattleNumberView					m_NextLevel_NumberView			= null;
	public BattleNumberView					m_LevelUpNeedCost_NumberView	= null;
	public BattleAbsoluteView				m_LevelUpNeedCost_Root			= null;
	
	public BattleAbsoluteView				m_Timer_Root					= null;
	
	public BattleAbsoluteView				m_BombDora_Root					= null;
	public BattleImageView					m_BombDora_Icon_ImageView		= null;
	public BattleTextView					m_BombDora_TextView				= null;
	
	/// <summary>
	/// Five lists, one per character panel, each with the four state-icon views created in Init.
	/// </summary>
	public List<BattleImageView>[]			m_Chara_StateIcon_ImageView		= null;
	public BattleTextureList				m_Chara_StateIcon_BattleTextureList = null;
	
	/// <summary>
	/// One helper-slot mark per panel. Init shows only the one on panel index 4.
	/// </summary>
	public BattleImageView[]				m_Chara_FriendIcon_ImageView	= null;
	
	/// <summary>
	/// Per-panel swf that Init starts looping on frames 0 to 1 while it is still hidden.
	/// </summary>
	public BattleSwfView[]					m_Chara_GoOk_SwfView			= null;
	
	/// <summary>
	/// Per-panel state-timer root, created hidden, with a one-digit and a two-digit number view and
	/// an icon view on the same panel.
	/// </summary>
	public BattleAbsoluteView[]				m_Chara_StateTimer_Root			= null;
	public BattleNumberView[]				m_Chara_StateTimer_1_NumberView = null;
	public BattleNumberView[]				m_Chara_StateTimer_2_NumberView = null;
	public UvData_And_Texture[]				m_Chara_StateTimer_Blue_UvList	= null;
	public UvData_And_Texture[]				m_Chara_StateTimer_Red_UvList	= null;
	public BattleTextureList				m_Chara_StateTimer_BattleTextureList = null;
	/// <summary>
	/// One icon per panel. The views are created with no texture;
	/// m_Chara_StateTimer_BattleTextureList holds two icon names, at index 0 and index 1.
	/// </summary>
	public BattleImageView[]				m_Chara_StateTimer_Icon			= null;
	
	/// <summary>
	/// Three skill icons, one on each skill-button layout. Their index into
	/// m_Chara_Skill_Icon_BattleTextureList is the skill type number listed in Init.
	/// </summary>
	public BattleImageView[]				m_Chara_Skill_Icon				= null;
	public BattleTextureList				m_Chara_Skill_Icon_BattleTextureList = null;
	
	/// <summary>
	/// A single swf shared by all five panels. The index label picks which panel position the
	/// cost-return clip plays at.
	/// </summary>
	public BattleSwfView					m_CostReturn_SwfView			= null;
	/// <summary>
	/// -1 when idle, otherwise panel position + 1, giving 1 to 5. Update only acts on values in
	/// that range.
	/// </summary>
	public int								m_CostReturn_Req				= -1;
	/// <summary>
	/// Cost-return step: 0 waits for a request, 1 waits for the clip to end, and any higher value
	/// hides the view and goes back to 0.
	/// </summary>
	public int								m_CostReturn_Step				= 0;
	/// <summary>
	/// Five slots indexed by panel position and copied from the 2D display's spirit list in Init. A
	/// slot stays null when that list is shorter or missing.
	/// </summary>
	public TextureChain[]					m_SpiritSkillCut_Texture		= null;
	
	/// <summary>
	/// Only allocates the layout objects, so that Init can load them and Destroy can destroy them.
	/// Every view reference and state counter starts null or idle, and m_BattleMain stays null, so
	/// Update does nothing until Init.
	/// </summary>
	public BattleViewData(BattleDispManager a_battledispmanager)
	{
		// Left null on purpose: Init sets it, and Update is keyed on it being non-null.
		m_BattleMain			= null;
		m_BattleDispManager		= a_battledispmanager;
		m_BattlePack			= null;
		m_BattlePack2			= null;
		
		//----------------------------------------------------------------------------------
		
		m_BattleLayout_Main					= new BattleLayout();
		// The layouts are allocated here rather than in Init because Init calls Init_WithCache on
		// objects that must already exist.
		m_BattleLayout_TotalDamage			= new BattleLayout();
		m_BattleLayout_AchieveBox			= new BattleLayout();
		m_BattleLayout_SkillLogo			= new BattleLayout();
		m_BattleLayout_ControlPanel			= new BattleLayout();
		
		m_BattleLayout_Chara_Escape			= new BattleLayout();
		// The count of 3 must match the three control-panel anchors btn2 to btn4 and the three
		// skill-icon views made in Init.
		m_BattleLayout_Chara_Skill			= new BattleLayout[3];
		for(int ii=0; ii<m_BattleLayout_Chara_Skill.Length; ++ii)
		{
			m_BattleLayout_Chara_Skill[ii]	= new BattleLayout();
		}
		
		// The count of 5 must match anchors panel1 to panel5 and the five-element per-panel arrays
		// built in Init, which index these layouts with the same loop variable.
		m_BattleLayout_CharaPanel			= new BattleLayout[5];
		for(int ii=0; ii<m_BattleLayout_CharaPanel.Length; ++ii)
		{
			m_BattleLayout_CharaPanel[ii]	= new BattleLayout();
		}
		
		m_BattleLayout_CharaPanel_Weapon	= new BattleLayout[5];
		for(int ii=0; ii<m_BattleLayout_CharaPanel_Weapon.Length; ++ii)
		{
			m_BattleLayout_CharaPanel_Weapon[ii] = new BattleLayout();
		}
		
		m_BattleLayout_CharaPanel_Chara		= new BattleLayout[5];
		for(int ii=0; ii<m_BattleLayout_CharaPanel_Chara.Length; ++ii)
		{
			m_BattleLayout_CharaPanel_Chara[ii] = new BattleLayout();
		}
		
		//----------------------------------------------------------------------------------
		
		m_TotalDamage_NumberView			= null;
		m_TotalDamage_SwfView				= null;
		m_TotalDamage_Skill_Nomal_Req		= -1;
		m_TotalDamage_Skill_Nomal_Boss_Req	= -1;
		m_TotalDamage_Skill_Sp_Req			= -1;
		m_TotalDamage_Skill_Sp_Boss_Req		= -1;
		m_TotalDamage_Skill_Nomal_SwfView 		= null;
		m_TotalDamage_Skill_Nomal_Boss_SwfView 	= null;
		m_TotalDamage_Skill_Sp_SwfView   		= null;
		m_TotalDamage_Skill_Sp_Boss_SwfView   	= null;
		m_TotalDamage_Mode					= 0;
		m_TotalDamage_Nomal_UvList			= null;
		m_TotalDamage_Roll_UvList			= null;
		m_TotalDamage_Effect_UvList			= null;
		m_TotalDamage_Caption				= null;
		m_TotalDamage_Caption_BattleTextureList			= null;
		
		m_AchieveBox_SwfView				= null;
		m_AchieveBox_TextView				= null;
		m_AchieveBox_Req					= -1;
		m_AchieveBox_String					= string.Empty;
		m_AchieveBox_Time					= 0f;
		
		m_HpBar_Left_SwfView				= null;
		m_HpBar_Right_SwfView				= null;
		m_HpBar_Left_Effect_SwfView			= null;
		m_HpBar_Right_Effect_SwfView		= null;
		m_HpBar_Left_Mode					= 0;
		m_HpBar_Right_Mode					= 0;
		m_HpBar_Left_Name					= null;
		m_HpBar_Right_Name					= null;
		
		m_Cost_Root							= null;
		m_Cost_NumberView					= null;
		m_MaxCost_NumberView				= null;
		m_MaxCost_Root						= null;
		m_Level_NumberView					= null;
		m_NextLevel_NumberView				= null;
		m_LevelUpNeedCost_NumberView		= null;
		m_LevelUpNeedCost_Root				= null;
		
		m_Timer_Root						= null;
		
		m_BombDora_Root						= null;
		m_BombDora_Icon_ImageView			= null;
		m_BombDora_TextView					= null;
		
		m_Chara_StateIcon_ImageView			= null;
		m_Chara_StateIcon_BattleTextureList = null;
		
		m_Chara_FriendIcon_ImageView		= null;
		
		m_Chara_GoOk_SwfView				= null;
		
		m_Chara_StateTimer_Root				= null;
		m_Chara_StateTimer_1_NumberView		= null;
		m_Chara_StateTimer_2_NumberView		= null;
		m_Chara_StateTimer_Blue_UvList		= null;
		m_Chara_StateTimer_Red_UvList		= null;
		m_Chara_StateTimer_BattleTextureList = null;
		m_Chara_StateTimer_Icon				= null;
		
		m_Chara_Skill_Icon					= null;
		m_Chara_Skill_Icon_BattleTextureList = null;
		
		m_CostReturn_SwfView				= null;
		m_CostReturn_Req					= -1;
		m_CostReturn_Step					= 0;
		m_SpiritSkillCut_Texture			= null;
	}
	
	/// <summary>
	/// Destroys the owned layouts and then drops every reference. Init is required again before
	/// Update, and calling Destroy twice throws, because the layouts are null by then.
	/// </summary>
	public void Destroy()
	{
		// Each layout is destroyed before its reference is cleared. The order among layouts does
		// not matter here because each is handled independently.
		m_BattleLayout_Main.Destroy();
		m_BattleLayout_Main					= null;
		
		m_BattleLayout_TotalDamage.Destroy();
		m_BattleLayout_TotalDamage			= null;
		
		m_BattleLayout_AchieveBox.Destroy();
		m_BattleLayout_AchieveBox			= null;
		
		m_BattleLayout_SkillLogo.Destroy();
		m_BattleLayout_SkillLogo			= null;
		
		m_BattleLayout_ControlPanel.Destroy();
		m_BattleLayout_ControlPanel			= null;
		
		m_BattleLayout_Chara_Escape.Destroy();
		m_BattleLayout_Chara_Escape			= null;
		
		// The array layouts are destroyed element by element, and then the array reference itself
		// is dropped.
		for(int ii=0; ii<m_BattleLayout_Chara_Skill.Length; ++ii)
		{
			m_BattleLayout_Chara_Skill[ii].Destroy();
		}
		m_BattleLayout_Chara_Skill			= null;
		
		for(int ii=0; ii<m_BattleLayout_CharaPanel.Length; ++ii)
		{
			m_BattleLayout_CharaPanel[ii].Destroy();
		}
		m_BattleLayout_CharaPanel			= null;
		
		for(int ii=0; ii<m_BattleLayout_CharaPanel_Weapon.Length; ++ii)
		{
			m_BattleLayout_CharaPanel_Weapon[ii].Destroy();
		}
		m_BattleLayout_CharaPanel_Weapon	= null;
		
		for(int ii=0; ii<m_BattleLayout_CharaPanel_Chara.Length; ++ii)
		{
			m_BattleLayout_CharaPanel_Chara[ii].Destroy();
		}
		m_BattleLayout_CharaPanel_Chara		= null;
		
		//----------------------------------------------------------------------------------
		
		m_TotalDamage_NumberView			= null;
		// Views created inside layouts are only dereferenced here, not destroyed one by one. Their
		// owning layouts were destroyed above.
		m_TotalDamage_SwfView				= null;
		// Requests go back to -1 and steps or modes to 0, the same idle values the constructor
		// sets.
		m_TotalDamage_Skill_Nomal_Req		= -1;
		m_TotalDamage_Skill_Nomal_Boss_Req	= -1;
		m_TotalDamage_Skill_Sp_Req			= -1;
		m_TotalDamage_Skill_Sp_Boss_Req		= -1;
		m_TotalDamage_Skill_Nomal_SwfView 		= null;
		m_TotalDamage_Skill_Nomal_Boss_SwfView 	= null;
		m_TotalDamage_Skill_Sp_SwfView   		= null;
		m_TotalDamage_Skill_Sp_Boss_SwfView   	= null;
		m_TotalDamage_Mode					= 0;
		m_TotalDamage_Nomal_UvList			= null;
		m_TotalDamage_Roll_UvList			= null;
		m_TotalDamage_Effect_UvList			= null;
		m_TotalDamage_Caption				= null;
		m_TotalDamage_Caption_BattleTextureList			= null;
		
		m_AchieveBox_SwfView				= null;
		m_AchieveBox_TextView				= null;
		m_AchieveBox_Req					= -1;
		m_AchieveBox_String					= string.Empty;
		m_AchieveBox_Time					= 0f;
		
		m_HpBar_Left_SwfView				= null;
		m_HpBar_Right_SwfView				= null;
		m_HpBar_Left_Effect_SwfView			= null;
		m_HpBar_Right_Effect_SwfView		= null;
		m_HpBar_Left_Mode					= 0;
		m_HpBar_Right_Mode					= 0;
		m_HpBar_Left_Name					= null;
		m_HpBar_Right_Name					= null;
		
		m_Cost_Root							= null;
		m_Cost_NumberView					= null;
		m_MaxCost_NumberView				= null;
		m_MaxCost_Root						= null;
		m_Level_NumberView					= null;
		m_NextLevel_NumberView				= null;
		m_LevelUpNeedCost_Root				= null;
		m_LevelUpNeedCost_NumberView		= null;
		
		m_Timer_Root						= null;
		
		m_BombDora_Root						= null;
		m_BombDora_Icon_ImageView			= null;
		m_BombDora_TextView					= null;
		
		m_Chara_StateIcon_ImageView			= null;
		m_Chara_StateIcon_BattleTextureList = null;
		
		m_Chara_FriendIcon_ImageView		= null;
		
		m_Chara_GoOk_SwfView				= null;
		
		m_Chara_StateTimer_Root				= null;
		m_Chara_StateTimer_1_NumberView		= null;
		m_Chara_StateTimer_2_NumberView		= null;
		m_Chara_StateTimer_Blue_UvList		= null;
		m_Chara_StateTimer_Red_UvList		= null;
		m_Chara_StateTimer_BattleTextureList = null;
		m_Chara_StateTimer_Icon				= null;
		
		m_Chara_Skill_Icon					= null;
		m_Chara_Skill_Icon_BattleTextureList = null;
		
		m_CostReturn_SwfView				= null;
		m_CostReturn_Req					= -1;
		m_CostReturn_Step					= 0;
		m_SpiritSkillCut_Texture			= null;
	}
	
	/// <summary>
	/// Returns the first unit whose unitPos equals a_position, or null if no unit is at that
	/// position. This needs Init to have set m_BattleMain first, or it throws.
	/// </summary>
	public PlayerDataInfo GetPlayerInfoFromPosition(int a_position)
	{
		// Scans unit slots 0 to unitLength - 1. The slot index is not the position: if slot 2
		// holds the unit with unitPos 0, a call with 0 returns slot 2's data.
		for(int ii=0; ii<m_BattleMain.Calc.unitLength; ++ii)
		{
			// Empty slots come back as null and are skipped by the check below.
			PlayerDataInfo uu_playerdata = m_BattleMain.Calc.GetPlayerData(ii);
			
			// The first slot that matches wins, so a second unit with the same unitPos is never
			// returned.
			if(uu_playerdata != null && uu_playerdata.unitPos == a_position)
			{
				return uu_playerdata;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Init runs in a set order. It stores the battle and packs, copies the spirit textures, and
	/// loads the main, total-damage, achievement, skill-logo and control-panel layouts. It then
	/// attaches the sub-layouts and builds the per-position panels, creates each HUD section's
	/// views while registering their SetDisp delegates, and last calls Update on the manager stored
	/// by the constructor. a_dispmain, a_battlemain.Calc, a_battlemain.Load and at least one
	/// TexBomDra2D entry must be present, or Init throws partway through.
	/// </summary>
	public void Init(BattleMain a_battlemain, TextureChain a_battlepack, TextureChain a_battlepack2, BattleDispManager a_battledispmanager, BattleDisp2DMain a_dispmain)
	{
		// Must be set before the panel loops below, because GetPlayerInfoFromPosition and the
		// character texture lookup read m_BattleMain.
		m_BattleMain			= a_battlemain;
		
		// Packs that are already set are kept, so calling Init again does not replace them.
		if(m_BattlePack == null){m_BattlePack = a_battlepack;}
		if(m_BattlePack2 == null){m_BattlePack2 = a_battlepack2;}
		
		//----------------------------------------------------------------------------------
		
		m_SpiritSkillCut_Texture = new TextureChain[5];
		// All five slots are walked. Entries beyond the end of SpiritTextureList stay null, which
		// later leads the weapon panel to its fallback crop and a 1×1 UV list size.
		for(int ii=0; ii<m_SpiritSkillCut_Texture.Length; ++ii)
		{
			// A null SpiritTextureList leaves every slot null instead of throwing.
			if(a_dispmain.SpiritTextureList != null && ii < a_dispmain.SpiritTextureList.Length)
			{
				m_SpiritSkillCut_Texture[ii] = a_dispmain.SpiritTextureList[ii];
			}
		}
		
		//----------------------------------------------------------------------------------
		
		if(ComBattle.BattleType == ComBattle.eBattleType.ARENA)
		{
			// Arena battles use their own base layout. The HP-bar section below creates the arena_
			// views only in the arena case, so the two branches must stay in step.
			m_BattleLayout_Main.Init_WithCache(Render2DManager.eLayer.CENTER,
											   "Layout/layout/battle/battle_arena_layout",
											   m_BattlePack,
											   m_BattlePackUvList);
		}
		else
		{
			// Every non-arena battle type uses the base layout.
			m_BattleLayout_Main.Init_WithCache(Render2DManager.eLayer.CENTER,
											   "Layout/layout/battle/battle_base_layout",
											   m_BattlePack,
											   m_BattlePackUvList);
		}
		// Each animated layout gets its own SpriteAnimeManager instance, all built from the same
		// battle animation data.
		m_BattleLayout_Main.SetDisp(true);
		SpriteAnimeManager uu_SpriteAnimeManager_Layout_Main = new SpriteAnimeManager();
		// The same enum type, animation list and argument 2 are repeated for every layout that
		// gets an InitSwf call in this method.
		uu_SpriteAnimeManager_Layout_Main.InitSwf(typeof(nsBATTLE.battle_anm_data.eBATTLE_ANM_DATA), nsBATTLE.battle_anm_data.AnmList, 2);
		m_BattleLayout_Main.SettingSwf(uu_SpriteAnimeManager_Layout_Main);
		
		// The base file is total_dm_0, which is also entry 0 of the sub-layout list below.
		// Animation_List index 0, 1 and 2 therefore line up with total-damage modes 0, 1 and 2.
		m_BattleLayout_TotalDamage.Init_WithCache(Render2DManager.eLayer.CENTER_B,
												  "Layout/layout/battle/total_dm_0_layout",
												  m_BattlePack,
												  m_BattlePackUvList);
		// The layout is shown from the start. The display manager can still hide it through the
		// total-damage callback registered later.
		m_BattleLayout_TotalDamage.SetDisp(true);
		// The order of these three files is the index used by Animation_List in Update and
		// Reset_Ui.
		m_BattleLayout_TotalDamage.InitSubLayout_List_WithCache(new string[]{"Layout/layout/battle/total_dm_0_layout",
			                                                                 "Layout/layout/battle/total_dm_1_layout",
				                                                             "Layout/layout/battle/total_dm_2_layout"});
		
		// Loaded in its off state. Update's Animation_On and Animation_Off switch it between the
		// on and off sub-layouts given just below.
		m_BattleLayout_AchieveBox.Init_WithCache(Render2DManager.eLayer.CENTER_B,
												  "Layout/layout/battle/battle_box_achieve_off_layout",
												  m_BattlePack,
												  m_BattlePackUvList);
		m_BattleLayout_AchieveBox.SetDisp(true);
		// The on file comes first and the off file second in this call.
		m_BattleLayout_AchieveBox.InitSubLayout_OnOff_WithCache("Layout/layout/battle/battle_box_achieve_on_layout",
				                                       			"Layout/layout/battle/battle_box_achieve_off_layout");
		SpriteAnimeManager uu_SpriteAnimeManager_Layout_AchieveBox = new SpriteAnimeManager();
		uu_SpriteAnimeManager_Layout_AchieveBox.InitSwf(typeof(nsBATTLE.battle_anm_data.eBATTLE_ANM_DATA), nsBATTLE.battle_anm_data.AnmList, 2);
		m_BattleLayout_AchieveBox.SettingSwf(uu_SpriteAnimeManager_Layout_AchieveBox);
		
		// Loaded in the off state with on and off variants, on the CENTER layer like the main
		// layout.
		m_BattleLayout_SkillLogo.Init_WithCache(Render2DManager.eLayer.CENTER,
                                                                    	    "Layout/layout/battle/battle_skil_cut_off_layout",
                                                                            m_BattlePack,
                                                                            m_BattlePackUvList);
		m_BattleLayout_SkillLogo.SetDisp(true);
		m_BattleLayout_SkillLogo.InitSubLayout_OnOff_WithCache("Layout/layout/battle/battle_skil_cut_on_layout",
                                      														   "Layout/layout/battle/battle_skil_cut_off_layout");
		SpriteAnimeManager uu_SpriteAnimeManager_Layout_SkillLogo = new SpriteAnimeManager();
		uu_SpriteAnimeManager_Layout_SkillLogo.InitSwf(typeof(nsBATTLE.battle_anm_data.eBATTLE_ANM_DATA), nsBATTLE.battle_anm_data.AnmList, 2);
		m_BattleLayout_SkillLogo.SettingSwf(uu_SpriteAnimeManager_Layout_SkillLogo);
		
		// The control panel hosts the escape and skill buttons that are attached to its anchors
		// further down.
		m_BattleLayout_ControlPanel.Init_WithCache(Render2DManager.eLayer.CENTER,
                                                   "Layout/layout/battle/battle_skil_pnl_off_layout",
                                                   m_BattlePack,
                                                   m_BattlePackUvList);
		// Unlike the other layouts here, the sub-layouts are set before SetDisp.
		m_BattleLayout_ControlPanel.InitSubLayout_OnOff_WithCache("Layout/layout/battle/battle_skil_pnl_on_layout",
                                      								 "Layout/layout/battle/battle_skil_pnl_off_layout");
		m_BattleLayout_ControlPanel.SetDisp(true);
		SpriteAnimeManager uu_SpriteAnimeManager_Layout_ControlPanel = new SpriteAnimeManager();
		// This manager gets no InitSwf call before it is handed to the layout.
		m_BattleLayout_ControlPanel.SettingSwf(uu_SpriteAnimeManager_Layout_ControlPanel);
		// The display manager gets SetDisp delegates and turns these views on and off through
		// them. Several delegates registered under the same callback (as for TotalDamage and HpBar
		// below) are all driven together.
		a_battledispmanager.SetCallBack_ControlPanel(new BattleDispManager.RawDispCallBack(m_BattleLayout_ControlPanel.SetDisp));
		
		
		// The escape button layout is loaded before being attached to anchor battle_sub_skil_btn1.
		m_BattleLayout_Chara_Escape.Init_WithCache(Render2DManager.eLayer.CENTER,
                                                   "Layout/layout/battle/battle_sub_skil_btn_esc_layout",
                                                   m_BattlePack,
                                                   m_BattlePackUvList);
		m_BattleLayout_Chara_Escape.SetDisp(true);
		SpriteAnimeManager uu_SpriteAnimeManager_Chara_Escape = new SpriteAnimeManager();
		uu_SpriteAnimeManager_Chara_Escape.InitSwf(typeof(nsBATTLE.battle_anm_data.eBATTLE_ANM_DATA), nsBATTLE.battle_anm_data.AnmList, 2);
		m_BattleLayout_Chara_Escape.SettingSwf(uu_SpriteAnimeManager_Chara_Escape);
		
		// Sub-layouts are attached to named anchor views in the parent layout. Anchor btn1 holds
		// the escape button, and btn2 to btn4 hold the three skill buttons.
		m_BattleLayout_ControlPanel.CreateAbsoluteView(null, "battle_sub_skil_btn1").AddLayout(m_BattleLayout_Chara_Escape);

		// All three skill buttons load the same close layout and each gets a separate animation
		// manager.
		for(int ii=0; ii<m_BattleLayout_Chara_Skill.Length; ++ii)
		{
			// The cached layout file is shared by the three buttons, and each button is a separate
			// BattleLayout instance.
			m_BattleLayout_Chara_Skill[ii].Init_WithCache(Render2DManager.eLayer.CENTER,
				                                          "Layout/layout/battle/battle_sub_skil_btn_close_layout",
                                                          m_BattlePack,
                                                          m_BattlePackUvList);
			m_BattleLayout_Chara_Skill[ii].SetDisp(true);
			SpriteAnimeManager uu_SpriteAnimeManager_Chara_Skill = new SpriteAnimeManager();
			uu_SpriteAnimeManager_Chara_Skill.InitSwf(typeof(nsBATTLE.battle_anm_data.eBATTLE_ANM_DATA), nsBATTLE.battle_anm_data.AnmList, 2);
			m_BattleLayout_Chara_Skill[ii].SettingSwf(uu_SpriteAnimeManager_Chara_Skill);
		}

		m_BattleLayout_ControlPanel.CreateAbsoluteView(null, "battle_sub_skil_btn2").AddLayout(m_BattleLayout_Chara_Skill[0]);
		m_BattleLayout_ControlPanel.CreateAbsoluteView(null, "battle_sub_skil_btn3").AddLayout(m_BattleLayout_Chara_Skill[1]);
		m_BattleLayout_ControlPanel.CreateAbsoluteView(null, "battle_sub_skil_btn4").AddLayout(m_BattleLayout_Chara_Skill[2]);
		
		// Each of the five character panels loads four variants, so Animation_List on a panel can
		// pick index 0 to 3.
		for(int ii=0; ii<m_BattleLayout_CharaPanel.Length; ++ii)
		{
			m_BattleLayout_CharaPanel[ii].Init_WithCache(Render2DManager.eLayer.BOTTOM,
				                                         "Layout/layout/battle/battle_sub_panel1_layout",
                                                         m_BattlePack,
                                                         m_BattlePackUvList);
			m_BattleLayout_CharaPanel[ii].SetDisp(true);
			// The list order sets the variant index: panel1 is 0 and panel4 is 3.
			m_BattleLayout_CharaPanel[ii].InitSubLayout_List_WithCache(new string[]{
				"Layout/layout/battle/battle_sub_panel1_layout",
				"Layout/layout/battle/battle_sub_panel2_layout",
				"Layout/layout/battle/battle_sub_panel3_layout",
                "Layout/layout/battle/battle_sub_panel4_layout"});
			SpriteAnimeManager uu_SpriteAnimeManager_Charra_Panel = new SpriteAnimeManager();
			uu_SpriteAnimeManager_Charra_Panel.InitSwf(typeof(nsBATTLE.battle_anm_data.eBATTLE_ANM_DATA), nsBATTLE.battle_anm_data.AnmList, 2);
			m_BattleLayout_CharaPanel[ii].SettingSwf(uu_SpriteAnimeManager_Charra_Panel);
		}

		// Anchor panelN takes panel index N-1. This fixes which screen slot each position's panel,
		// state icons and timers appear in.
		m_BattleLayout_Main.CreateAbsoluteView(null, "panel1").AddLayout(m_BattleLayout_CharaPanel[0]);
		m_BattleLayout_Main.CreateAbsoluteView(null, "panel2").AddLayout(m_BattleLayout_CharaPanel[1]);
		m_BattleLayout_Main.CreateAbsoluteView(null, "panel3").AddLayout(m_BattleLayout_CharaPanel[2]);
		m_BattleLayout_Main.CreateAbsoluteView(null, "panel4").AddLayout(m_BattleLayout_CharaPanel[3]);
		m_BattleLayout_Main.CreateAbsoluteView(null, "panel5").AddLayout(m_BattleLayout_CharaPanel[4]);

		// Each delegate is registered with its index, so the manager can show or hide one panel
		// position without touching the others.
		for(int ii=0; ii<m_BattleLayout_CharaPanel.Length; ++ii)
		{
			a_battledispmanager.SetCallBack_CharaPanel(new BattleDispManager.RawDispCallBack(m_BattleLayout_CharaPanel[ii].SetDisp), ii);
		}


		// Position ii is used both to find the unit and to pick spirit texture slot ii, so the two
		// must refer to the same positions.
		for(int ii=0; ii<m_BattleLayout_CharaPanel_Weapon.Length; ++ii)
		{
			// May return null when no unit stands at this position. The crop then falls back to
			// the fixed values below.
			PlayerDataInfo uu_PlayerInfo = GetPlayerInfoFromPosition(ii);
			TextureChain uu_Spirit_Texture = m_SpiritSkillCut_Texture[ii];
			
			// Loaded with no pack and no UV list, because its icon texture is assigned by hand
			// further down from the spirit texture.
			m_BattleLayout_CharaPanel_Weapon[ii].Init_WithCache(Render2DManager.eLayer.BOTTOM,
					                                            "Layout/layout/battle/battle_sub_panel_aigis_layout",
		                                                        null,
		                                                        null);
			m_BattleLayout_CharaPanel_Weapon[ii].SetDisp(true);
			
			// The UV entry is built by hand rather than from a UV list, so that each panel can
			// crop its own spirit texture.
			UvData_And_Texture uu_Uv_Tex = new UvData_And_Texture();
			uu_Uv_Tex.uvdata = new TexUVData();

			float uu_UV_x = 0f;
			float uu_UV_y = 0f;
			float uu_UV_width = 0f;
			float uu_UV_height = 0f;
			
			// A negative weaponId skips the spirit lookup, and the crop falls back to the fixed
			// values below.
			if(uu_Spirit_Texture != null &&
			   uu_PlayerInfo != null &&
			   uu_PlayerInfo.weaponId >= 0)
			{
				// Weapon parameter 5 holds the spirit id; spirit parameters 5 to 8 are pixel x, y,
				// width and height, turned into 0 to 1 UVs by dividing by the texture size. For
				// example, x 450 on a 1000-wide texture gives u 0.45.
				int iSpiritId = ParamCommon.GetWeapon(uu_PlayerInfo.weaponId).GetParam(5);
				// A spirit id of 0 or less, or a texture with zero width or height, leaves every
				// value at 0. The size check also keeps the divisions below from dividing by zero.
				if( iSpiritId > 0 && uu_Spirit_Texture.width > 0 && uu_Spirit_Texture.height > 0)
				{
					uu_UV_x = ((float)ParamCommon.GetSpirit(iSpiritId).GetParam(5))/((float)uu_Spirit_Texture.width);
					uu_UV_y = ((float)ParamCommon.GetSpirit(iSpiritId).GetParam(6))/((float)uu_Spirit_Texture.height);
					uu_UV_width = ((float)ParamCommon.GetSpirit(iSpiritId).GetParam(7))/((float)uu_Spirit_Texture.width);
					uu_UV_height = ((float)ParamCommon.GetSpirit(iSpiritId).GetParam(8))/((float)uu_Spirit_Texture.height);
				}
			}
			
			// Zero values, from a missing spirit, a missing texture or a zero param, fall back to
			// a fixed crop: width 0.561 and height 0.561 × 0.626 ≈ 0.351, at u 0.45 and v 0.10.
			if(uu_UV_width == 0f && uu_UV_height == 0f)
			{
				// This runs only when both width and height are zero. A crop with width 0.2 and
				// height 0 keeps those two values unchanged.
				uu_UV_width = 0.561f;
				uu_UV_height= uu_UV_width*0.626f;
			}
			// The origin is tested separately from the size, so a spirit whose crop truly starts
			// at pixel 0,0 is also moved to 0.45, 0.10.
			if(uu_UV_x == 0f && uu_UV_y == 0f)
			{
				uu_UV_x = 0.450f;
				uu_UV_y = 0.100f;
			}
			
			// Only the origin is clamped, to the range 0 to 0.99; width and height are left as
			// computed.
			if(uu_UV_x >= 0.99f){uu_UV_x = 0.99f;}else if(uu_UV_x <= 0f){uu_UV_x = 0f;}
			if(uu_UV_y >= 0.99f){uu_UV_y = 0.99f;}else if(uu_UV_y <= 0f){uu_UV_y = 0f;}
			
			uu_Uv_Tex.uvdata.u = uu_UV_x;
			uu_Uv_Tex.uvdata.v = uu_UV_y;
			uu_Uv_Tex.uvdata.width = uu_UV_width;
			uu_Uv_Tex.uvdata.height = uu_UV_height;
			
			// The texture may be null here. The view still receives the hand-built UV data.
			uu_Uv_Tex.texture = uu_Spirit_Texture;
			// Every weapon panel uses this same UV entry name, whatever the spirit.
			uu_Uv_Tex.uvlist_name = "btl_ico_aigis001";
			if(uu_Spirit_Texture != null)
			{
				uu_Uv_Tex.uvlist_width = uu_Spirit_Texture.width;
				uu_Uv_Tex.uvlist_height = uu_Spirit_Texture.height;
			}
			else
			{
				// With no texture, a 1×1 size is used in place of a zero size.
				uu_Uv_Tex.uvlist_width = 1;
				uu_Uv_Tex.uvlist_height = 1;
			}
			
			// The panel's icon view is named panel_aigis_ico in the layout. The texture is set on
			// its viewbase with the hand-built UV entry.
			BattleImageView uu_ImageView_Base_Icon_Aigis	= m_BattleLayout_CharaPanel_Weapon[ii].CreateImageView(null, "panel_aigis_ico");
			uu_ImageView_Base_Icon_Aigis.viewbase.SetTexture(uu_Uv_Tex, true);
			
			SpriteAnimeManager uu_SpriteAnimeManager_Charra_Panel = new SpriteAnimeManager();
			uu_SpriteAnimeManager_Charra_Panel.InitSwf(typeof(nsBATTLE.battle_anm_data.eBATTLE_ANM_DATA), nsBATTLE.battle_anm_data.AnmList, 2);
			m_BattleLayout_CharaPanel_Weapon[ii].SettingSwf(uu_SpriteAnimeManager_Charra_Panel);
		}
		// The character panels use the same position indexing as the weapon panels above.
		for(int ii=0; ii<m_BattleLayout_CharaPanel_Chara.Length; ++ii)
		{
			PlayerDataInfo uu_PlayerInfo = GetPlayerInfoFromPosition(ii);
			TextureChain uu_Chara_Texture = null;
			
			// The character texture is looked up by charId in the loaded TexCharaList, and stays
			// null if no match is found. The weaponId >= 0 check also gates this character lookup.
			if(uu_PlayerInfo != null &&
			   uu_PlayerInfo.weaponId >= 0)
			{
				// A charId of 0 or less leaves the texture null, and the layout is then loaded
				// without a character texture.
				int iCharaId = uu_PlayerInfo.charId;
				if(iCharaId > 0)
				{
					// Linear scan of the loaded id list. TexChara2D is read at the same index, so
					// the two arrays must stay parallel.
					for(int jj=0; jj<m_BattleMain.Load.TexCharaList.Length; ++jj)
					{
						if(iCharaId == m_BattleMain.Load.TexCharaList[jj])
						{
							// Only the first match is used.
							uu_Chara_Texture = m_BattleMain.Load.TexChara2D[jj];
							break;
						}
					}
				}
			}
			
			// Loaded with the character texture found above, or with null, and a character icon UV
			// list separate from the main pack.
			m_BattleLayout_CharaPanel_Chara[ii].Init_WithCache(Render2DManager.eLayer.BOTTOM,
					                                           "Layout/layout/battle/battle_sub_panel_chr_layout",
		                                                       uu_Chara_Texture,
															   "Layout/tex/btl_ico_chr_pack_uvlist");
			
			m_BattleLayout_CharaPanel_Chara[ii].SetDisp(true);
			SpriteAnimeManager uu_SpriteAnimeManager_Charra_Panel = new SpriteAnimeManager();
			uu_SpriteAnimeManager_Charra_Panel.InitSwf(typeof(nsBATTLE.battle_anm_data.eBATTLE_ANM_DATA), nsBATTLE.battle_anm_data.AnmList, 2);
			m_BattleLayout_CharaPanel_Chara[ii].SettingSwf(uu_SpriteAnimeManager_Charra_Panel);
		}
		
		// One UV lookup built over the main pack, shared by the digit lists and caption textures
		// created below.
		TexUVList uu_TexUVList = new TexUVList();
		uu_TexUVList.InitTex(m_BattlePackUvList, m_BattlePack);
		
		//+------------+
        //|GEKIRIN     |
		//+------------+
		BattleAbsoluteView uu_AbsoluteView_Main_Gekirin	= m_BattleLayout_Main.CreateAbsoluteView(null, "gekirin");
		// The gekirin view is only shown and hidden by the display manager; nothing else here
		// changes it.
		a_battledispmanager.SetCallBack_Geki(new BattleDispManager.RawDispCallBack(uu_AbsoluteView_Main_Gekirin.SetDisp));
		
		//+-------------------+
        //|TOTAL_DAMAGE       |
		//+-------------------+
		m_TotalDamage_NumberView         = m_BattleLayout_TotalDamage.CreateNumberView(null, new string[]{"parts_btl_fig_dm_1", "parts_btl_fig_dm_2", "parts_btl_fig_dm_3", "parts_btl_fig_dm_4", "parts_btl_fig_dm_5", "parts_btl_fig_dm_6", "parts_btl_fig_dm_7", "parts_btl_fig_dm_8", "parts_btl_fig_dm_9"});
		// SetUvList applies the normal digit set and returns it, so it can be stored for Reset_Ui
		// and mode 0. The roll and effect sets below are only created, and Update swaps them in
		// later.
		m_TotalDamage_Nomal_UvList       = m_TotalDamage_NumberView.SetUvList(uu_TexUVList,
                                                                              new string[]{"parts_btl_fig_dm_0", "parts_btl_fig_dm_1", "parts_btl_fig_dm_2", "parts_btl_fig_dm_3", "parts_btl_fig_dm_4", "parts_btl_fig_dm_5", "parts_btl_fig_dm_6", "parts_btl_fig_dm_7", "parts_btl_fig_dm_8", "parts_btl_fig_dm_9"});
		// The _w glyphs serve mode 1, roll.
		m_TotalDamage_Roll_UvList        = BattleNumberView.CreateUvList(  uu_TexUVList,
		                                                                  new string[]{"parts_btl_fig_dm_w_0", "parts_btl_fig_dm_w_1", "parts_btl_fig_dm_w_2", "parts_btl_fig_dm_w_3", "parts_btl_fig_dm_w_4", "parts_btl_fig_dm_w_5", "parts_btl_fig_dm_w_6", "parts_btl_fig_dm_w_7", "parts_btl_fig_dm_w_8", "parts_btl_fig_dm_w_9"});
		m_TotalDamage_Effect_UvList      = BattleNumberView.CreateUvList(  uu_TexUVList,
		                                                                  new string[]{"parts_btl_fig_dm_y_0", "parts_btl_fig_dm_y_1", "parts_btl_fig_dm_y_2", "parts_btl_fig_dm_y_3", "parts_btl_fig_dm_y_4", "parts_btl_fig_dm_y_5", "parts_btl_fig_dm_y_6", "parts_btl_fig_dm_y_7", "parts_btl_fig_dm_y_8", "parts_btl_fig_dm_y_9"});
		// The number view starts visible, while the layout around it is under the total-damage
		// callback.
		m_TotalDamage_NumberView.SetDisp(true);
		
		// Raid fights use the boss total-damage effect and hide the normal one; other fights do
		// the reverse. Both views are created so that the unused one can be hidden.
		if(a_battlemain.Calc.raidFlag == false)
		{
			m_TotalDamage_SwfView        = m_BattleLayout_Main.CreateSwfView(null, "total_dm_eff");
			BattleSwfView uu_TotalDamage_SwfViewB        = m_BattleLayout_Main.CreateSwfView(null, "total_dm_bos");
			uu_TotalDamage_SwfViewB.SetDisp(false);
		}
		else
		{
			m_TotalDamage_SwfView        = m_BattleLayout_Main.CreateSwfView(null, "total_dm_bos");
			BattleSwfView uu_TotalDamage_SwfViewB        = m_BattleLayout_Main.CreateSwfView(null, "total_dm_eff");
			uu_TotalDamage_SwfViewB.SetDisp(false);
		}
		// The effect swf starts hidden on the top centre layer. Update shows it only when entering
		// mode 2 and hides it when its clip ends.
		m_TotalDamage_SwfView.SetDisp(false);
		// CEN_TOP keeps this effect drawn on the layer the code assigns above the centre layouts.
		m_TotalDamage_SwfView.SetLayer(Render2DManager.eLayer.CEN_TOP);
		
		// The display starts in normal mode, matching the total_dm_0 base layout loaded earlier.
		m_TotalDamage_Mode               = 0;
		if(a_battlemain.Calc.raidFlag == false)
		{
			short uu_index_0 = 0;
			short uu_index_1 = 1;
			// Index label 0 is the idle frame range (1 to 1) and index 1 is the clip (0 to 1);
			// Update plays 1 to show and 0 to settle.
			m_TotalDamage_SwfView.SetIndexLabel(0, uu_index_1, uu_index_1);
			m_TotalDamage_SwfView.SetIndexLabel(1, uu_index_0, uu_index_1);
		}
		else
		{
			short uu_index_0 = 0;
			short uu_index_1 = 1;
			m_TotalDamage_SwfView.SetIndexLabel(0, uu_index_1, uu_index_1);
			m_TotalDamage_SwfView.SetIndexLabel(1, uu_index_0, uu_index_1);
		}
		// Play_Index(0) puts the swf on its idle frame before it is ever shown.
		m_TotalDamage_SwfView.Play_Index(0);
		
		// All four banner requests start idle. The views below are created hidden on CEN_TOP with
		// the same 0 and 1 index labels as the effect swf.
		m_TotalDamage_Skill_Nomal_Req      = -1;
		m_TotalDamage_Skill_Nomal_Boss_Req = -1;
		m_TotalDamage_Skill_Sp_Req = -1;
		m_TotalDamage_Skill_Sp_Boss_Req = -1;
		// The four banners are normal, normal boss, special and special boss, driven by
		// SetDisp_Skill_Nomal, _Nomal_Boss, _Sp and _Sp_Boss.
		m_TotalDamage_Skill_Nomal_SwfView  = m_BattleLayout_Main.CreateSwfView(null, "total_dm_sk1");
		m_TotalDamage_Skill_Nomal_Boss_SwfView = m_BattleLayout_Main.CreateSwfView(null, "total_dm_sk1b");
		m_TotalDamage_Skill_Sp_SwfView     = m_BattleLayout_Main.CreateSwfView(null, "total_dm_sk2");
		m_TotalDamage_Skill_Sp_Boss_SwfView     = m_BattleLayout_Main.CreateSwfView(null, "total_dm_sk2b");
		m_TotalDamage_Skill_Nomal_SwfView.SetDisp(false);
		m_TotalDamage_Skill_Nomal_SwfView.SetLayer(Render2DManager.eLayer.CEN_TOP);
		m_TotalDamage_Skill_Nomal_Boss_SwfView.SetDisp(false);
		m_TotalDamage_Skill_Nomal_Boss_SwfView.SetLayer(Render2DManager.eLayer.CEN_TOP);
		m_TotalDamage_Skill_Sp_SwfView.SetDisp(false);
		m_TotalDamage_Skill_Sp_SwfView.SetLayer(Render2DManager.eLayer.CEN_TOP);
		m_TotalDamage_Skill_Sp_Boss_SwfView.SetDisp(false);
		m_TotalDamage_Skill_Sp_Boss_SwfView.SetLayer(Render2DManager.eLayer.CEN_TOP);
		{
			short uu_index_0 = 0;
			short uu_index_1 = 1;
			m_TotalDamage_Skill_Nomal_SwfView.SetIndexLabel(0, uu_index_1, uu_index_1);
			m_TotalDamage_Skill_Nomal_SwfView.SetIndexLabel(1, uu_index_0, uu_index_1);
		}
		// Each banner rests on index 0 until its request starts index 1 in Update.
		m_TotalDamage_Skill_Nomal_SwfView.Play_Index(0);
		{
			short uu_index_0 = 0;
			short uu_index_1 = 1;
			m_TotalDamage_Skill_Nomal_Boss_SwfView.SetIndexLabel(0, uu_index_1, uu_index_1);
			m_TotalDamage_Skill_Nomal_Boss_SwfView.SetIndexLabel(1, uu_index_0, uu_index_1);
		}
		m_TotalDamage_Skill_Nomal_Boss_SwfView.Play_Index(0);
		{
			short uu_index_0 = 0;
			short uu_index_1 = 1;
			m_TotalDamage_Skill_Sp_SwfView.SetIndexLabel(0, uu_index_1, uu_index_1);
			m_TotalDamage_Skill_Sp_SwfView.SetIndexLabel(1, uu_index_0, uu_index_1);
		}
		m_TotalDamage_Skill_Sp_SwfView.Play_Index(0);
		{
			short uu_index_0 = 0;
			short uu_index_1 = 1;
			m_TotalDamage_Skill_Sp_Boss_SwfView.SetIndexLabel(0, uu_index_1, uu_index_1);
			m_TotalDamage_Skill_Sp_Boss_SwfView.SetIndexLabel(1, uu_index_0, uu_index_1);
		}
		m_TotalDamage_Skill_Sp_Boss_SwfView.Play_Index(0);
		
		// Raid battles take the boss caption pair. Both pairs have two entries, so index 0 and 1
		// are valid either way.
		if(a_battlemain.Calc.raidFlag == false)
		{
			m_TotalDamage_Caption_BattleTextureList        = new BattleTextureList(uu_TexUVList, new string[]{"btl_total_dmg_cap", "btl_total_dmg_cap_y"});
		}
		else
		{
			m_TotalDamage_Caption_BattleTextureList        = new BattleTextureList(uu_TexUVList, new string[]{"btl_total_dmg_b_cap", "btl_total_dmg_b_cap_y"});
		}
		
		m_TotalDamage_Caption            = m_BattleLayout_TotalDamage.CreateImageView(null, "btl_total_dmg_cap");
		// The caption starts on entry 0, the image for modes 0 and 1.
		m_TotalDamage_Caption.SetTexture(m_TotalDamage_Caption_BattleTextureList, 0, false);
		
		// Six delegates share the total-damage callback: the layout, the effect swf and the four
		// banner swfs.
		a_battledispmanager.SetCallBack_TotalDamage(new BattleDispManager.RawDispCallBack(m_BattleLayout_TotalDamage.SetDisp));
		a_battledispmanager.SetCallBack_TotalDamage(new BattleDispManager.RawDispCallBack(m_TotalDamage_SwfView.SetDisp));
		a_battledispmanager.SetCallBack_TotalDamage(new BattleDispManager.RawDispCallBack(m_TotalDamage_Skill_Nomal_SwfView.SetDisp));
		a_battledispmanager.SetCallBack_TotalDamage(new BattleDispManager.RawDispCallBack(m_TotalDamage_Skill_Nomal_Boss_SwfView.SetDisp));
		a_battledispmanager.SetCallBack_TotalDamage(new BattleDispManager.RawDispCallBack(m_TotalDamage_Skill_Sp_SwfView.SetDisp));
		a_battledispmanager.SetCallBack_TotalDamage(new BattleDispManager.RawDispCallBack(m_TotalDamage_Skill_Sp_Boss_SwfView.SetDisp));
		
		//+-----------------+
        //|ACHIEVE_BOX      |
		//+-----------------+
		m_AchieveBox_SwfView             = m_BattleLayout_AchieveBox.CreateSwfView(null, "bonus_achieve");
		// The achievement views are created visible, while the layout holding them starts on its
		// off sub-layout.
		m_AchieveBox_SwfView.SetDisp(true);
		{
			short uu_index_0 = 0;
			short uu_index_1 = 1;
			// This box reverses the usual mapping: index 0 plays the clip (0 to 1) and index 1 is
			// the rest frame (1 to 1), as used by Reset_Ui.
			m_AchieveBox_SwfView.SetIndexLabel(0, uu_index_0, uu_index_1);
			m_AchieveBox_SwfView.SetIndexLabel(1, uu_index_1, uu_index_1);
		}
		m_AchieveBox_SwfView.SetDisp(true);
		// The detail text is empty until Update writes m_AchieveBox_String at step 0.
		m_AchieveBox_TextView            = m_BattleLayout_AchieveBox.CreateTextView(null, "tx_achieve_dtl");
		m_AchieveBox_TextView.SetDisp(true);
		m_AchieveBox_TextView.SetText(string.Empty);
		m_AchieveBox_Req                 = -1;
		m_AchieveBox_String              = string.Empty;
		m_AchieveBox_Time                = 0f;
		
		// Only the layout is registered here; Update toggles the swf and text itself.
		a_battledispmanager.SetCallBack_AchieveBox(new BattleDispManager.RawDispCallBack(m_BattleLayout_AchieveBox.SetDisp));
		
		//+-----------------+
        //|HP_BAR           |
		//+-----------------+
		if(ComBattle.BattleType == ComBattle.eBattleType.ARENA)
		{
			// Two HP bars (l and r) and two effect swfs (lf and rf) are taken from the arena
			// layout.
			m_HpBar_Left_SwfView         = m_BattleLayout_Main.CreateSwfView(null, "arena_hp_l");
			m_HpBar_Right_SwfView        = m_BattleLayout_Main.CreateSwfView(null, "arena_hp_r");
			m_HpBar_Left_Effect_SwfView  = m_BattleLayout_Main.CreateSwfView(null, "arena_hp_lf");
			m_HpBar_Right_Effect_SwfView = m_BattleLayout_Main.CreateSwfView(null, "arena_hp_rf");
			// Both bars start full (1) and hidden until the HP-bar callback shows them.
			m_HpBar_Left_SwfView.Play_Per(1f);
			// Update sets both bars' fill every frame from the BattleDispState HP values.
			m_HpBar_Left_SwfView.SetDisp(false);
			m_HpBar_Right_SwfView.Play_Per(1f);
			m_HpBar_Right_SwfView.SetDisp(false);
			m_HpBar_Left_Mode            = 0;
			m_HpBar_Right_Mode           = 0;
			{
				short uu_index_0 = 0;
				short uu_index_1 = 1;
				// Effect index 0 is the hit clip (0 to 1) and index 1 is idle (1 to 1), and the
				// swf starts idle.
				m_HpBar_Left_Effect_SwfView.SetIndexLabel(0, uu_index_0, uu_index_1);
				m_HpBar_Left_Effect_SwfView.SetIndexLabel(1, uu_index_1, uu_index_1);
				// Starting on index 1 leaves the effect idle until Update sees the first HP drop.
				m_HpBar_Left_Effect_SwfView.Play_Index(uu_index_1);
				// Loop labels 2 to 3 are the low-HP flashing range played by Play_Loop in Update.
				short uu_loop_0 = 2;
				short uu_loop_1 = 3;
				m_HpBar_Left_Effect_SwfView.SetLoopLabel(uu_loop_0, uu_loop_1);
			}
			{
				short uu_index_0 = 0;
				short uu_index_1 = 1;
				m_HpBar_Right_Effect_SwfView.SetIndexLabel(0, uu_index_0, uu_index_1);
				m_HpBar_Right_Effect_SwfView.SetIndexLabel(1, uu_index_1, uu_index_1);
				m_HpBar_Right_Effect_SwfView.Play_Index(uu_index_1);
				short uu_loop_0 = 2;
				short uu_loop_1 = 3;
				m_HpBar_Right_Effect_SwfView.SetLoopLabel(uu_loop_0, uu_loop_1);
			}
			
			// The ranking texts are created only so they can be hidden.
			m_BattleLayout_Main.CreateTextView(null, "tx_l_ranking").SetDisp(false);
			m_BattleLayout_Main.CreateTextView(null, "tx_r_ranking").SetDisp(false);
			
			// The name text starts empty. Update writes the user name on the left and the arena
			// enemy name on the right every frame.
			m_HpBar_Left_Name            = m_BattleLayout_Main.CreateTextView(null, "tx_l_leader_name");
			m_HpBar_Right_Name           = m_BattleLayout_Main.CreateTextView(null, "tx_r_leader_name");
			m_HpBar_Left_Name.SetText(string.Empty);
			m_HpBar_Right_Name.SetText(string.Empty);
			
			// Every delegate below is registered under the HP-bar callback, so the manager shows
			// or hides the whole arena bar group at once.
			a_battledispmanager.SetCallBack_HpBar(new BattleDispManager.RawDispCallBack(m_HpBar_Left_SwfView.SetDisp));
			a_battledispmanager.SetCallBack_HpBar(new BattleDispManager.RawDispCallBack(m_HpBar_Right_SwfView.SetDisp));
			a_battledispmanager.SetCallBack_HpBar(new BattleDispManager.RawDispCallBack(m_HpBar_Left_Effect_SwfView.SetDisp));
			a_battledispmanager.SetCallBack_HpBar(new BattleDispManager.RawDispCallBack(m_HpBar_Right_Effect_SwfView.SetDisp));
			a_battledispmanager.SetCallBack_HpBar(new BattleDispManager.RawDispCallBack(m_HpBar_Left_Name.SetDisp));
			a_battledispmanager.SetCallBack_HpBar(new BattleDispManager.RawDispCallBack(m_HpBar_Right_Name.SetDisp));
			
			// These frame images are created only to register their SetDisp; no reference to them
			// is kept.
			a_battledispmanager.SetCallBack_HpBar(new BattleDispManager.RawDispCallBack(m_BattleLayout_Main.CreateImageView(null, "arena_hp_base1").SetDisp));
			a_battledispmanager.SetCallBack_HpBar(new BattleDispManager.RawDispCallBack(m_BattleLayout_Main.CreateImageView(null, "arena_hp_cover1").SetDisp));
			a_battledispmanager.SetCallBack_HpBar(new BattleDispManager.RawDispCallBack(m_BattleLayout_Main.CreateImageView(null, "arena_geki_mark1").SetDisp));
			a_battledispmanager.SetCallBack_HpBar(new BattleDispManager.RawDispCallBack(m_BattleLayout_Main.CreateImageView(null, "arena_leader_tray1").SetDisp));
			
			a_battledispmanager.SetCallBack_HpBar(new BattleDispManager.RawDispCallBack(m_BattleLayout_Main.CreateImageView(null, "arena_hp_base2").SetDisp));
			a_battledispmanager.SetCallBack_HpBar(new BattleDispManager.RawDispCallBack(m_BattleLayout_Main.CreateImageView(null, "arena_hp_cover2").SetDisp));
			a_battledispmanager.SetCallBack_HpBar(new BattleDispManager.RawDispCallBack(m_BattleLayout_Main.CreateImageView(null, "arena_geki_mark2").SetDisp));
			a_battledispmanager.SetCallBack_HpBar(new BattleDispManager.RawDispCallBack(m_BattleLayout_Main.CreateImageView(null, "arena_leader_tray2").SetDisp));
			
			// The modes are reset again at the end of the arena setup, with the same value as
			// above.
			m_HpBar_Left_Mode            = 0;
			m_HpBar_Right_Mode           = 0;
		}
		else
		{
			// Outside arena the HP-bar fields stay null. Update's arena-only branch is the only
			// code here that dereferences them.
			m_HpBar_Left_SwfView         = null;
			m_HpBar_Right_SwfView        = null;
			m_HpBar_Left_Effect_SwfView  = null;
			m_HpBar_Right_Effect_SwfView = null;
			m_HpBar_Left_Mode            = 0;
			m_HpBar_Right_Mode           = 0;
			m_HpBar_Left_Name            = null;
			m_HpBar_Right_Name           = null;
		}
		
		
		
		// Four digit slots on the large glyph set, filled by SetDisp_Torch from
		// BattleDispState.s_Main_TorchCost_Now.
		m_Cost_NumberView = m_BattleLayout_Main.CreateNumberView(null, new string[]{"current_hp_num_1", "current_hp_num_2", "current_hp_num_3", "current_hp_num_4"});
		m_Cost_NumberView.SetUvList(uu_TexUVList, new string[]{"btl_hp_num0", "btl_hp_num1", "btl_hp_num2", "btl_hp_num3", "btl_hp_num4", "btl_hp_num5", "btl_hp_num6", "btl_hp_num7", "btl_hp_num8", "btl_hp_num9"});
		m_Cost_NumberView.SetDisp(true);
		// The root is only looked up and stored. Nothing in this class toggles it.
		m_Cost_Root = m_BattleLayout_Main.CreateAbsoluteView(null, "geki_cost_num_current");
		
		// Maximum cost uses four slots on the small glyph set.
		m_MaxCost_Root = m_BattleLayout_Main.CreateAbsoluteView(null, "geki_cost_num_full");
		m_MaxCost_NumberView = m_BattleLayout_Main.CreateNumberView(null, new string[]{"geki_num_1", "geki_num_2", "geki_num_3", "geki_num_4"});
		m_MaxCost_NumberView.SetUvList(uu_TexUVList, new string[]{"btl_hp_s_num0", "btl_hp_s_num1", "btl_hp_s_num2", "btl_hp_s_num3", "btl_hp_s_num4", "btl_hp_s_num5", "btl_hp_s_num6", "btl_hp_s_num7", "btl_hp_s_num8", "btl_hp_s_num9"});
		m_MaxCost_NumberView.SetDisp(true);
		
		// Level and next level each have two digit slots on the small glyph set.
		m_Level_NumberView = m_BattleLayout_Main.CreateNumberView(null, new string[]{"geki_num2_1", "geki_num2_2"});
		m_Level_NumberView.SetUvList(uu_TexUVList, new string[]{"btl_hp_s_num0", "btl_hp_s_num1", "btl_hp_s_num2", "btl_hp_s_num3", "btl_hp_s_num4", "btl_hp_s_num5", "btl_hp_s_num6", "btl_hp_s_num7", "btl_hp_s_num8", "btl_hp_s_num9"});
		m_Level_NumberView.SetDisp(true);
		m_NextLevel_NumberView = m_BattleLayout_Main.CreateNumberView(null, new string[]{"geki_num3_1", "geki_num3_2"});
		m_NextLevel_NumberView.SetUvList(uu_TexUVList, new string[]{"btl_hp_s_num0", "btl_hp_s_num1", "btl_hp_s_num2", "btl_hp_s_num3", "btl_hp_s_num4", "btl_hp_s_num5", "btl_hp_s_num6", "btl_hp_s_num7", "btl_hp_s_num8", "btl_hp_s_num9"});
		m_NextLevel_NumberView.SetDisp(true);
		
		// Level-up cost has three slots on the large glyph set.
		m_LevelUpNeedCost_Root = m_BattleLayout_Main.CreateAbsoluteView(null, "boost_num_cost");
		m_LevelUpNeedCost_NumberView = m_BattleLayout_Main.CreateNumberView(null, new string[]{"geki_num4_1", "geki_num4_2", "geki_num4_3"});
		m_LevelUpNeedCost_NumberView.SetUvList(uu_TexUVList, new string[]{"btl_hp_num0", "btl_hp_num1", "btl_hp_num2", "btl_hp_num3", "btl_hp_num4", "btl_hp_num5", "btl_hp_num6", "btl_hp_num7", "btl_hp_num8", "btl_hp_num9"});
		m_LevelUpNeedCost_NumberView.SetDisp(true);
		
		//+--------+
        //| TIMER  |
        //+--------+
		m_Timer_Root = m_BattleLayout_Main.CreateAbsoluteView(null, "battle_sub_corps_time");
		// The timer is only shown and hidden through the manager's timer callback.
		a_battledispmanager.SetCallBack_Timer(new BattleDispManager.RawDispCallBack(m_Timer_Root.SetDisp));
		
		//+----------+
		//|BOMB_DORAI|
		//+----------+
		m_BombDora_Root = m_BattleLayout_Main.CreateAbsoluteView(null, "leader_skil");
		// Uses only the first loaded bomb texture and a single icon name, so the icon is the same
		// whichever bomb skill is set.
		BattleTextureList uu_BombDora_BattleTextureList = new BattleTextureList(new string[]{"Layout/tex/btl_ico_bomdra_pack_uvlist"}, new TextureChain[]{m_BattleMain.Load.TexBomDra2D[0]}, new string[]{"bom_ico_100006"});
		// Set once from entry 0 of the one-entry bomb texture list built above, so the icon never
		// changes after Init.
		m_BombDora_Icon_ImageView        = m_BattleLayout_Main.CreateImageView(null, "bom_ico");
		m_BombDora_Icon_ImageView.SetTexture(uu_BombDora_BattleTextureList, 0, false);
		m_BombDora_TextView              = m_BattleLayout_Main.CreateTextView(null, "btl_btn_bom_name_");
		// The skill name is read from s_BombDora_SkillId once, during Init. A later change to that
		// id does not update this text.
		m_BombDora_TextView.SetText(ParamCommon.GetSkill(BattleDispState.s_BombDora_SkillId).GetName());
		
		// The root and the name text share the bomb callback, so they appear and disappear
		// together.
		a_battledispmanager.SetCallBack_BombDora(new BattleDispManager.RawDispCallBack(m_BombDora_Root.SetDisp));
		a_battledispmanager.SetCallBack_BombDora(new BattleDispManager.RawDispCallBack(m_BombDora_TextView.SetDisp));
		
		//+--------+
		//|ITEM_BTN|
		//+--------+
		a_battledispmanager.SetCallBack_Pause_On(new BattleDispManager.RawDispCallBack(m_BattleLayout_Main.CreateImageView(null, "exit_active").SetDisp));
		// Pause, auto and fast each register two separate callbacks, one per view, so the manager
		// can toggle each view without the other.
		a_battledispmanager.SetCallBack_Pause_Exist(new BattleDispManager.RawDispCallBack(m_BattleLayout_Main.CreateAbsoluteView(null, "exit").SetDisp));
		
		// The auto-battle views are kept only in locals, because after registration the manager
		// reaches them through the delegates.
		BattleImageView uu_ImageView_AutoBattle_On			= m_BattleLayout_Main.CreateImageView(null, "auto_button_active");
		BattleImageView uu_ImageView_AutoBattle_Exist		= m_BattleLayout_Main.CreateImageView(null, "btn_btl_autoplay");
		a_battledispmanager.SetCallBack_AutoBattle_On(new BattleDispManager.RawDispCallBack(uu_ImageView_AutoBattle_On.SetDisp));
		a_battledispmanager.SetCallBack_AutoBattle_Exist(new BattleDispManager.RawDispCallBack(uu_ImageView_AutoBattle_Exist.SetDisp));
		
		// The fast-battle pair follows the same two-callback pattern as auto-battle.
		BattleImageView uu_ImageView_FastBattle_On		= m_BattleLayout_Main.CreateImageView(null, "fast_button_active");
		BattleImageView uu_ImageView_FastBattle_Exist		= m_BattleLayout_Main.CreateImageView(null, "btn_btl_fast");
		a_battledispmanager.SetCallBack_FastBattle_On(new BattleDispManager.RawDispCallBack(uu_ImageView_FastBattle_On.SetDisp));
		a_battledispmanager.SetCallBack_FastBattle_Exist(new BattleDispManager.RawDispCallBack(uu_ImageView_FastBattle_Exist.SetDisp));
		
        //+-----------+
        //|CHARA_STATE|
        //+-----------+
		m_Chara_StateIcon_ImageView = new List<BattleImageView>[5];
		// One list per panel position, so list ii always sits on m_BattleLayout_CharaPanel[ii].
		for(int ii=0; ii<m_Chara_StateIcon_ImageView.Length; ++ii)
		{
			// Icons are appended in slot order ico_btl_st_1 to 4, so list index 0 to 3 matches
			// those view names.
			m_Chara_StateIcon_ImageView[ii]       = new List<BattleImageView>();
			// Each panel has exactly four status icon slots.
			m_Chara_StateIcon_ImageView[ii].Add(m_BattleLayout_CharaPanel[ii].CreateImageView(null, "ico_btl_st_1"));
			m_Chara_StateIcon_ImageView[ii].Add(m_BattleLayout_CharaPanel[ii].CreateImageView(null, "ico_btl_st_2"));
			m_Chara_StateIcon_ImageView[ii].Add(m_BattleLayout_CharaPanel[ii].CreateImageView(null, "ico_btl_st_3"));
			m_Chara_StateIcon_ImageView[ii].Add(m_BattleLayout_CharaPanel[ii].CreateImageView(null, "ico_btl_st_4"));
		}
		// The order of these names is the index that SetTexture uses; "ico_btl_st_death" appears
		// twice, so two indices show the same icon.
		m_Chara_StateIcon_BattleTextureList   = new BattleTextureList(new string[]{m_BattlePackUvList}, new TextureChain[]{m_BattlePack},
		new string[]{"ico_btl_st_atk_dw",
		             "ico_btl_st_atk_up",
		             "ico_btl_st_death",
		             "ico_btl_st_def_dw",
		             "ico_btl_st_def_up",
		             "ico_btl_st_fury",
		             "ico_btl_st_para",
		             "ico_btl_st_poi",
		             "ico_btl_st_shield",
		             "ico_btl_st_spd_dw",
		             "ico_btl_st_spd_up",
		             "ico_btl_st_zom",
		             "ico_btl_st_mighty",
		             "ico_btl_st_heal_dw",
		             "ico_btl_st_heal_up",
		             "ico_btl_st_death",
		             "ico_btl_st_minisize",
		             "ico_btl_st_cost_low",
					 "ico_btl_st_atk_spd_up",
					 "ico_btl_st_atk_spd_dw"});
		
		// Every panel gets a helper-slot view, and all are hidden here before one is shown below.
		m_Chara_FriendIcon_ImageView = new BattleImageView[5];
		for(int ii=0; ii<m_Chara_FriendIcon_ImageView.Length; ++ii)
		{
			m_Chara_FriendIcon_ImageView[ii] = m_BattleLayout_CharaPanel[ii].CreateImageView(null, "parts_btl_helper_slot");
			m_Chara_FriendIcon_ImageView[ii].SetDisp(false);
		}
		// Only the fifth panel (index 4) shows the helper slot mark.
		m_Chara_FriendIcon_ImageView[4].SetDisp(true);
		
		// One looping swf per panel, created hidden.
		m_Chara_GoOk_SwfView = new BattleSwfView[5];
		for(int ii=0; ii<m_Chara_GoOk_SwfView.Length; ++ii)
		{
			m_Chara_GoOk_SwfView[ii]     = m_BattleLayout_CharaPanel[ii].CreateSwfView(null, "battle_drop_ok");
			m_Chara_GoOk_SwfView[ii].SetDisp(false);
			
			short uu_Start = 0;
			short uu_End   = 1;
			m_Chara_GoOk_SwfView[ii].SetLoopLabel(uu_Start, uu_End);
			
			// The loop is started while the view is hidden.
			m_Chara_GoOk_SwfView[ii].Play_Loop();
		}
		
		// The per-panel timer roots start hidden.
		m_Chara_StateTimer_Root = new BattleAbsoluteView[5];
		for(int ii=0; ii<m_Chara_StateTimer_Root.Length; ++ii)
		{
			m_Chara_StateTimer_Root[ii]  = m_BattleLayout_CharaPanel[ii].CreateAbsoluteView(null, "set_re_time");
			m_Chara_StateTimer_Root[ii].SetDisp(false);
		}
		// Ten glyph names, one for each digit 0 to 9, read from the shared UV lookup below.
		string[] uu_str_Time_Red = new string[10]{"parts_btl_fig_time3_0",
                                               "parts_btl_fig_time3_1",
                                               "parts_btl_fig_time3_2",
                                               "parts_btl_fig_time3_3",
                                               "parts_btl_fig_time3_4",
                                               "parts_btl_fig_time3_5",
                                               "parts_btl_fig_time3_6",
                                               "parts_btl_fig_time3_7",
                                               "parts_btl_fig_time3_8",
                                               "parts_btl_fig_time3_9"};
		// The field named Blue is filled from the time3 (red-named) array, and the field named Red
		// from time2. The timer number views use m_Chara_StateTimer_Red_UvList, which holds the
		// time2 digits.
		m_Chara_StateTimer_Blue_UvList = new UvData_And_Texture[uu_str_Time_Red.Length];
		for(int ii=0; ii<uu_str_Time_Red.Length; ++ii)
		{
			// Each entry is fetched by name from the main pack's UV list, so the array index
			// equals the digit shown.
			m_Chara_StateTimer_Blue_UvList[ii] = uu_TexUVList.GetUVDataAndTexture(uu_str_Time_Red[ii]);
		}
		
		string[] uu_str_Time_Blue = new string[10]{"parts_btl_fig_time2_0",
                                               "parts_btl_fig_time2_1",
                                               "parts_btl_fig_time2_2",
                                               "parts_btl_fig_time2_3",
                                               "parts_btl_fig_time2_4",
                                               "parts_btl_fig_time2_5",
                                               "parts_btl_fig_time2_6",
                                               "parts_btl_fig_time2_7",
                                               "parts_btl_fig_time2_8",
                                               "parts_btl_fig_time2_9"};
		// This array is sized from the time2 names and filled in the same digit order.
		m_Chara_StateTimer_Red_UvList = new UvData_And_Texture[uu_str_Time_Blue.Length];
		for(int ii=0; ii<uu_str_Time_Blue.Length; ++ii)
		{
			m_Chara_StateTimer_Red_UvList[ii] = uu_TexUVList.GetUVDataAndTexture(uu_str_Time_Blue[ii]);
		}
		
		
		// One-digit timer view per panel, given the time2 digit list as its glyphs.
		m_Chara_StateTimer_1_NumberView = new BattleNumberView[5];
		for(int ii=0; ii<m_Chara_StateTimer_1_NumberView.Length; ++ii)
		{
			m_Chara_StateTimer_1_NumberView[ii] = m_BattleLayout_CharaPanel[ii].CreateNumberView(null, new string[]{"parts_btl_fig_time_1_1"});
			// Both timer number views on a panel share this same array reference.
			m_Chara_StateTimer_1_NumberView[ii].SetUvList(m_Chara_StateTimer_Red_UvList);
		}
		m_Chara_StateTimer_2_NumberView = new BattleNumberView[5];
		for(int ii=0; ii<m_Chara_StateTimer_2_NumberView.Length; ++ii)
		{
			// The two-digit timer view uses slots time_2_1 and time_2_2 with the same time2
			// glyphs.
			m_Chara_StateTimer_2_NumberView[ii] = m_BattleLayout_CharaPanel[ii].CreateNumberView(null, new string[]{"parts_btl_fig_time_2_1", "parts_btl_fig_time_2_2"});
			m_Chara_StateTimer_2_NumberView[ii].SetUvList(m_Chara_StateTimer_Red_UvList);
		}
		
		// Index 0 is the time3 icon and index 1 is the time2 icon, which is the order the icon
		// view's texture index follows.
		m_Chara_StateTimer_BattleTextureList = new BattleTextureList(new string[]{m_BattlePackUvList}, new TextureChain[]{m_BattlePack},
		                                       new string[]{"parts_btl_fig_time3_icon", "parts_btl_fig_time2_icon"});
		m_Chara_StateTimer_Icon = new BattleImageView[5];
		for(int ii=0; ii<m_Chara_StateTimer_Icon.Length; ++ii)
		{
			// Created without a texture, so the icon is blank until one is chosen from the list
			// above.
			m_Chara_StateTimer_Icon[ii] = m_BattleLayout_CharaPanel[ii].CreateImageView(null, "parts_btl_fig_time_icon");
		}
		
		// Icon index is the skill type, and indices 21 to 39 are the active variants of 1 to 19.
		// Empty names mark types that have no icon.
		m_Chara_Skill_Icon_BattleTextureList = new BattleTextureList(new string[]{m_BattlePackUvList}, new TextureChain[]{m_BattlePack},
		                                       new string[]{"",                                                          //0, NON
                                                            "icon_common_unit_skill_atk_p",                              //1, CHR_RUN
                                                            "icon_common_unit_skill_up_p",                               //2, CHR_WALK
                                                            "icon_common_unit_skill_rec_p",                              //3, CHR_JUMP
                                                            "icon_common_unit_skill_up_p",                               //4, WPN_NORMAL
                                                            "icon_common_unit_skill_up_p",                               //5, RESIST
                                                            "icon_common_unit_skill_up_p",                               //6, GUARD
                                                            "icon_common_unit_skill_up_p",                               //7, BORDER
                                                            "icon_common_unit_skill_up_p",                               //8, RING
													        "icon_common_unit_skill_up_p",                               //9, LEADER_SKILL
													        "icon_common_unit_skill_up_p",                               //10, FILTER_UP_D (210)
													        "icon_common_unit_skill_dw_p",                               //11, FILTER_DOWN_I (211)
													        "icon_common_unit_skill_st_p",                               //12, STATE (212)
													        "icon_common_unit_skill_tr",                                 //13, TRANCE (213)
													        "icon_common_unit_skill_tre_p",                              //14, TREASURE (214)
													        "",                                                          //15, LUST_SKILL
													        "",                                                          //16, RAGE_SKILL
													        "",                                                          //17, DEATH_SKILL
										 			        "icon_common_unit_skill_anti_p",                             //18, STATE_RESIST (218)
										 			        "icon_common_unit_skill_buff_p",                             //19, BUFF_SKILL (219)
													        "",                                                          //20, TRANS_SKILL
							                                "icon_common_unit_skill_atk",                                //21, CHR_RUN_ACTIVE
                                                            "icon_common_unit_skill_up",                                 //22, CHR_WALK_ACTIVE
                                                            "icon_common_unit_skill_rec",                                //23, CHR_JUMP_ACTIVE
                                                            "icon_common_unit_skill_up",                                 //24, WPN_NORMAL_ACTIVE
                                                            "icon_common_unit_skill_up",                                 //25, RESIST_ACTIVE
                                                            "icon_common_unit_skill_up",                                 //26, GUARD_ACTIVE
                                                            "icon_common_unit_skill_up",                                 //27, BORDER_ACTIVE
                                                            "icon_common_unit_skill_up",                                 //28, RING_ACTIVE
													        "icon_common_unit_skill_up",							     //29, LEADER_SKILL_ACTIVE
													        "icon_common_unit_skill_up",                                 //30, FILTER_UP_D_ACTIVE (310)
													        "icon_common_unit_skill_dw",                                 //31, FILTER_DOWN_I_ACTIVE (311)
													        "icon_common_unit_skill_st",                                 //32, STATE_ACTIVE (312)
													        "icon_common_unit_skill_tr",                                 //33, TRANCE_ACTIVE (313)
													        "icon_common_unit_skill_tre_p",                              //34, TREASURE_ACTIVE (314)
													        "",                                                          //35, LUST_SKILL_ACTIVE
						 							        "",                                                          //36, RAGE_SKILL_ACTIVE
													        "",                                                          //37, DEATH_SKILL_ACTIVE
										 			        "icon_common_unit_skill_anti",                               //38, STATE_RESIST_ACTIVE (318)
										 			        "icon_common_unit_skill_buff",                               //39, BUFF_SKILL_ACTIVE (319)
													        });
		
		m_Chara_Skill_Icon = new BattleImageView[3];
		for(int ii=0; ii<m_Chara_Skill_Icon.Length; ++ii)
		{
			// Each skill icon lives on the matching skill-button layout, so icon ii belongs to
			// anchor btn(ii+2).
			m_Chara_Skill_Icon[ii] = m_BattleLayout_Chara_Skill[ii].CreateImageView(null, "btl_skil_mark_ico");
			m_Chara_Skill_Icon[ii].SetDisp(true);
			// Every skill button starts on entry 0, the empty icon.
			m_Chara_Skill_Icon[ii].SetTexture(m_Chara_Skill_Icon_BattleTextureList, 0, false);
		}
		
		//+----------------+
        //|CharaCostReturn |
		//+----------------+
		m_CostReturn_SwfView             = m_BattleLayout_Main.CreateSwfView(null, "battle_cost_return");
		// Created hidden. Update shows it when a request starts and hides it after the closing
		// clip.
		m_CostReturn_SwfView.SetDisp(false);
		{
			// Index labels 1 to 5 are each panel position's return clip (frames 2k to 2k+1); index
			// 0 (frames 0 to 1) is the closing clip.
			short uu_index_0 = 2;
			short uu_index_1 = 3;
			// Index k from 1 to 5 plays frames 2k to 2k+1. For example, index 3 plays frames 6 to
			// 7.
			m_CostReturn_SwfView.SetIndexLabel(1, uu_index_0, uu_index_1);
		}
		{
			short uu_index_0 = 4;
			short uu_index_1 = 5;
			m_CostReturn_SwfView.SetIndexLabel(2, uu_index_0, uu_index_1);
		}
		{
			short uu_index_0 = 6;
			short uu_index_1 = 7;
			m_CostReturn_SwfView.SetIndexLabel(3, uu_index_0, uu_index_1);
		}
		{
			short uu_index_0 = 8;
			short uu_index_1 = 9;
			m_CostReturn_SwfView.SetIndexLabel(4, uu_index_0, uu_index_1);
		}
		{
			short uu_index_0 = 10;
			short uu_index_1 = 11;
			m_CostReturn_SwfView.SetIndexLabel(5, uu_index_0, uu_index_1);
		}
		{
			short uu_index_0 = 0;
			short uu_index_1 = 1;
			// Index 0 is registered last and plays frames 0 to 1.
			m_CostReturn_SwfView.SetIndexLabel(0, uu_index_0, uu_index_1);
		}
		// Starts idle with no queued request.
		m_CostReturn_Req                 = -1;
		m_CostReturn_Step                = 0;
		
		// The swf's SetDisp is also handed to the manager, alongside the direct SetDisp calls in
		// Update and Reset_Ui.
		a_battledispmanager.SetCallBack_CostReturn(new BattleDispManager.RawDispCallBack(m_CostReturn_SwfView.SetDisp));
		
		//----------------------------------------------------------------------------------
		
		m_BattleDispManager.Update(a_battlemain);
	}
	
	//============================================================
	
	public void SetDisp_Torch(int a_chara_torchlevel, int a_chara_torchlevelupcost)
	{
		// The current cost is shown without padding, and the maximum with its own formatting flag;
		// the next level is simply level + 1, with no cap.
		m_Cost_NumberView.SetNumber((int)BattleDispState.s_Main_TorchCost_Now, false, false);
		// The maximum cost is cast from the static value to int, like the current cost.
		m_MaxCost_NumberView.SetNumber((int)BattleDispState.s_Main_TorchCost_Max, false, true);
		// A level of 3 shows 3 here and 4 in the next-level view.
		m_Level_NumberView.SetNumber(a_chara_torchlevel, true, false);
		m_NextLevel_NumberView.SetNumber(a_chara_torchlevel+1, true, false);
		// The level-up cost comes from the caller, while both cost values come from static
		// BattleDispState fields.
		m_LevelUpNeedCost_NumberView.SetNumber(a_chara_torchlevelupcost, false, true);
	}
	
	//============================================================
	
	public void SetDisp_CostReturn(int a_position)
	{
		// Positions 0 to 4 map to swf indices 1 to 5, since index 0 is the closing clip.
		m_CostReturn_Req  = a_position+1;
		// Setting the step back to 0 also cuts short a clip that is in step 1 or 2. On the next
		// Update, step 0 plays the new index straight away. A position outside 0 to 4 gives a
		// request outside 1 to 5, and Update never acts on it.
		m_CostReturn_Step = 0;
	}
	
	//============================================================
	
	public void SetDisp_Skill_Nomal()
	{
		// Setting 0 starts the banner on the next Update. Calling again mid-sequence restarts it
		// from the show step, and total damage stays in effect mode while the request is 0 or
		// above.
		m_TotalDamage_Skill_Nomal_Req = 0;
	}
	
	//============================================================
	
	public void SetDisp_Skill_Sp()
	{
		// Same scheme as the normal banner, for the special-skill swf.
		m_TotalDamage_Skill_Sp_Req = 0;
	}
	
	//============================================================
	
	public void SetDisp_Skill_Nomal_Boss()
	{
		// Same scheme, for the normal boss banner.
		m_TotalDamage_Skill_Nomal_Boss_Req = 0;
	}
	
	//============================================================

	public void SetDisp_Skill_Sp_Boss()
	{
		// Same scheme, for the special boss banner.
		m_TotalDamage_Skill_Sp_Boss_Req = 0;
	}
	
	//============================================================
	
	public void SetDisp_AchieveBox(string a_string)
	{
		// Step 0 restarts the box even if it is already showing, and the new text is written on
		// the next Update.
		m_AchieveBox_Req = 0;
		// A null string is stored as given and passed to SetText on the next Update.
		m_AchieveBox_String = a_string;
		m_AchieveBox_Time = 0f;
	}
	
	//============================================================
	
	public void Reset_Ui()
	{
		//CostReturn---
		m_CostReturn_Req  = -1;
		// Reset_Ui dereferences views created in Init, so it cannot run before Init.
		m_CostReturn_Step = 0;
		// The manager is told about the hide as well as the view, matching the closing step in
		// Update.
		m_BattleDispManager.Set_CostReturn(false);
		m_CostReturn_SwfView.SetDisp(false);
		
		//Total_Damage---
		m_TotalDamage_Mode = 0;
		// Setting the banner requests to -1 lets Update's final else branch hide each banner swf
		// on its next pass.
		m_TotalDamage_Skill_Nomal_Req      = -1;
		m_TotalDamage_Skill_Nomal_Boss_Req = -1;
		m_TotalDamage_Skill_Sp_Req = -1;
		m_TotalDamage_Skill_Sp_Boss_Req = -1;
		// These three calls are the same ones Update makes when switching to mode 0.
		m_BattleLayout_TotalDamage.Animation_List(0.1f, 0);
		m_TotalDamage_NumberView.SetUvList(m_TotalDamage_Nomal_UvList);
		// Caption entry 0 belongs to modes 0 and 1.
		m_TotalDamage_Caption.SetTexture(m_TotalDamage_Caption_BattleTextureList, 0, false);
		
		//AchieveBox---
		m_AchieveBox_Req = -1;
		// The timer and text are cleared so that a later SetDisp_AchieveBox starts from zero.
		m_AchieveBox_String = string.Empty;
		m_AchieveBox_Time = 0f;
		// Only the text is cleared here; the text view's visibility is not changed.
		m_AchieveBox_TextView.SetText(string.Empty);
		// Index 1 of the achievement swf is its rest frame.
		m_AchieveBox_SwfView.Play_Index(1);
	}
	
	//============================================================
	//============================================================
	//============================================================
	
	public void Update()
	{
		// Until Init stores the battle, the whole update is skipped, which keeps the null views
		// created by the constructor from being touched.
		if(m_BattleMain != null)
		{
			// New cost returns are only detected during the main battle step, but requests already
			// queued keep animating in other steps.
			if(m_BattleMain.MainStep == BattleMain.eMainStep.CONT_BATTLE_MAIN)
			{
				// The state array index is passed on as the panel position, so it must follow the
				// same 0 to 4 order as the panels.
				for(int ii=0; ii<BattleDispState.s_Chara_State.Length; ++ii)
				{
					// Fires once, on the frame a character changes into IsReturn from any state
					// other than NON, so a character that starts out in IsReturn plays no effect.
					if(BattleDispState.s_Chara_State[ii].m_Chara_StateType == BattleDispState.CharaState.eStateType.IsReturn &&
					   BattleDispState.s_Chara_State[ii].m_Chara_StateType_Old != BattleDispState.CharaState.eStateType.IsReturn &&
					   BattleDispState.s_Chara_State[ii].m_Chara_StateType_Old != BattleDispState.CharaState.eStateType.None)
					{
						// SetDisp_CostReturn also resets the step, so several characters returning
						// on the same frame leave only the last one's request.
						SetDisp_CostReturn(ii);
					}
				}
			}
			
			// The cost-return effect runs in three steps. Step 0 waits for a request from 1 to 5
			// and plays that index. Step 1 waits for that clip to end, then plays index 0. Any
			// later step hides the view on the next frame and returns to 0. A new request that
			// arrives while steps 1 or 2 are running waits in m_CostReturn_Req until step 0 comes
			// round again.
			if(m_CostReturn_Step == 0)
			{
				// Only requests from 1 to 5 start the effect, matching the swf index labels 1 to 5
				// set in Init; -1 means idle.
				if(1 <= m_CostReturn_Req && m_CostReturn_Req <= 5)
				{
					// The manager is told that the effect is active, and the swf is shown before
					// its clip starts.
					m_BattleDispManager.Set_CostReturn(true);
					m_CostReturn_SwfView.SetDisp(true);
					// The request value is used directly as the index label. For example, position
					// 2 gives request 3, which plays frames 6 to 7.
					m_CostReturn_SwfView.Play_Index(m_CostReturn_Req);
					m_CostReturn_Step++;
					// The request is consumed at once, so the same request cannot start twice.
					m_CostReturn_Req = -1;
				}
			}
			else if(m_CostReturn_Step == 1)
			{
				// IsPlay returning false means the position clip has ended, and the closing clip
				// at index 0 follows.
				if(m_CostReturn_SwfView.IsPlay() == false)
				{
					m_CostReturn_SwfView.Play_Index(0);
					// Step 2 is handled on the next frame, where the view is hidden.
					++m_CostReturn_Step;
				}
			}
			else
			{
				m_BattleDispManager.Set_CostReturn(false);
				m_CostReturn_SwfView.SetDisp(false);
				// Back at step 0, a request that arrived meanwhile starts on the next frame.
				m_CostReturn_Step = 0;
			}
			
			// The achievement box is a timed sequence. Req 0 shows it with the text, req 1 holds
			// it for 1.4 s and then animates it off, and req 2 waits 0.2 s more before hiding it
			// and clearing the text. -1 means idle.
			if(m_AchieveBox_Req == 0)
			{
				// The manager is told first, and then the layout animates to its on sub-layout
				// over 0.1.
				m_BattleDispManager.Set_AchieveBox(true);
				m_BattleLayout_AchieveBox.Animation_On(0.1f);
				m_AchieveBox_SwfView.SetDisp(true);
				// Index 0 on this swf is the clip (frames 0 to 1).
				m_AchieveBox_SwfView.Play_Index(0);
				m_AchieveBox_TextView.SetDisp(true);
				// The queued text is written here, on the show step, not in SetDisp_AchieveBox.
				m_AchieveBox_TextView.SetText(m_AchieveBox_String);
				m_AchieveBox_Time = 0f;
				// Showing takes exactly one frame. The hold timing starts on the next frame.
				m_AchieveBox_Req++;
			}
			else if(m_AchieveBox_Req == 1)
			{
				// Frame time is accumulated, so the 1.4 s hold runs in real time whatever the
				// frame rate.
				m_AchieveBox_Time += Time.deltaTime;
				// At 60 frames a second, with steps of 1/60 s, the 1.4 s hold takes about 84
				// frames.
				if(m_AchieveBox_Time >= 1.4f)
				{
					// The off animation starts here, and the 0.2 s wait that follows lets it run
					// before everything is hidden.
					m_BattleLayout_AchieveBox.Animation_Off(0.1f);
					// The timer is reset so that the next step measures its 0.2 s from zero.
					m_AchieveBox_Time = 0f;
					m_AchieveBox_Req++;
				}
			}
			else if(m_AchieveBox_Req == 2)
			{
				m_AchieveBox_Time += Time.deltaTime;
				// Once 0.2 s has passed, the box, its swf and its text are all hidden.
				if(m_AchieveBox_Time >= 0.2f)
				{
					// The manager hears about the hide in the same frame the views are hidden.
					m_BattleDispManager.Set_AchieveBox(false);
					m_AchieveBox_SwfView.SetDisp(false);
					m_AchieveBox_TextView.SetDisp(false);
					m_AchieveBox_TextView.SetText(string.Empty);
					// Back to idle. A new SetDisp_AchieveBox call can start again from step 0.
					m_AchieveBox_Req = -1;
				}
			}
			
			// Each skill banner goes through req 0 (show and play index 1), then req 1 (wait for
			// the end, then play index 0), then any other value, which hides it and sets it to -1.
			// The final else runs every idle frame as well, so the banner stays hidden.
			if(m_TotalDamage_Skill_Nomal_Req == 0)
			{
				// The banner is shown and index 1, the 0 to 1 clip, starts in the same frame.
				m_TotalDamage_Skill_Nomal_SwfView.SetDisp(true);
				m_TotalDamage_Skill_Nomal_SwfView.Play_Index(1);
				// Request 1 is handled from the next frame on.
				m_TotalDamage_Skill_Nomal_Req++;
			}
			else if(m_TotalDamage_Skill_Nomal_Req == 1)
			{
				// Polled every frame until the clip ends.
				if(m_TotalDamage_Skill_Nomal_SwfView.IsPlay() == false)
				{
					// Index 0 is the idle frame. The banner is hidden on the very next frame when
					// the request reaches 2.
					m_TotalDamage_Skill_Nomal_SwfView.Play_Index(0);
					m_TotalDamage_Skill_Nomal_Req++;
				}
			}
			else
			{
				// Reached both at request 2 and while idle at -1, so an idle banner is hidden
				// again on every frame.
				m_TotalDamage_Skill_Nomal_SwfView.SetDisp(false);
				// Request 2 and -1 both end here as -1.
				m_TotalDamage_Skill_Nomal_Req = -1;
			}
			
			// The normal boss banner repeats the same three-step sequence on its own request and
			// view.
			if(m_TotalDamage_Skill_Nomal_Boss_Req == 0)
			{
				m_TotalDamage_Skill_Nomal_Boss_SwfView.SetDisp(true);
				m_TotalDamage_Skill_Nomal_Boss_SwfView.Play_Index(1);
				m_TotalDamage_Skill_Nomal_Boss_Req++;
			}
			else if(m_TotalDamage_Skill_Nomal_Boss_Req == 1)
			{
				if(m_TotalDamage_Skill_Nomal_Boss_SwfView.IsPlay() == false)
				{
					m_TotalDamage_Skill_Nomal_Boss_SwfView.Play_Index(0);
					m_TotalDamage_Skill_Nomal_Boss_Req++;
				}
			}
			else
			{
				m_TotalDamage_Skill_Nomal_Boss_SwfView.SetDisp(false);
				m_TotalDamage_Skill_Nomal_Boss_Req = -1;
			}
			
			// The special banner repeats the same three-step sequence.
			if(m_TotalDamage_Skill_Sp_Req == 0)
			{
				m_TotalDamage_Skill_Sp_SwfView.SetDisp(true);
				m_TotalDamage_Skill_Sp_SwfView.Play_Index(1);
				m_TotalDamage_Skill_Sp_Req++;
			}
			else if(m_TotalDamage_Skill_Sp_Req == 1)
			{
				if(m_TotalDamage_Skill_Sp_SwfView.IsPlay() == false)
				{
					m_TotalDamage_Skill_Sp_SwfView.Play_Index(0);
					m_TotalDamage_Skill_Sp_Req++;
				}
			}
			else
			{
				m_TotalDamage_Skill_Sp_SwfView.SetDisp(false);
				m_TotalDamage_Skill_Sp_Req = -1;
			}
			
			// The special boss banner repeats the same three-step sequence.
			if(m_TotalDamage_Skill_Sp_Boss_Req == 0)
			{
				m_TotalDamage_Skill_Sp_Boss_SwfView.SetDisp(true);
				m_TotalDamage_Skill_Sp_Boss_SwfView.Play_Index(1);
				m_TotalDamage_Skill_Sp_Boss_Req++;
			}
			else if(m_TotalDamage_Skill_Sp_Boss_Req == 1)
			{
				if(m_TotalDamage_Skill_Sp_Boss_SwfView.IsPlay() == false)
				{
					m_TotalDamage_Skill_Sp_Boss_SwfView.Play_Index(0);
					m_TotalDamage_Skill_Sp_Boss_Req++;
				}
			}
			else
			{
				m_TotalDamage_Skill_Sp_Boss_SwfView.SetDisp(false);
				m_TotalDamage_Skill_Sp_Boss_Req = -1;
			}
			
			// The total-damage mode is only re-evaluated during the main battle step.
			if(m_BattleMain.MainStep == BattleMain.eMainStep.CONT_BATTLE_MAIN)
			{
				// 0 is the default, so a frame with no damage change and no banner playing lets
				// modes 1 and 2 settle back to 0.
				int uu_A = 0;
				// uu_A grades this frame's change in total damage: 0 means unchanged, 1 means it
				// rose within the same thousand, and 2 means it crossed a thousand boundary or a
				// skill banner is playing.
				if(BattleDispState.s_Main_TotalDamage != BattleDispState.s_Main_TotalDamage_Old)
				{
					// Any change counts, including a drop in total damage.
					uu_A = 1;
					
					// Uses long, so totals beyond the int range do not overflow in the rounding
					// below.
					long uu_Unit = 1000;
					// Rounds the old total up to the next multiple of 1000 strictly above it: with
					// Old = 2345, (1000 + 2345) / 1000 = 3 in integer division, so uu_C = 3000. If
					// the new total reaches 3000 or more, the change counts as crossing a thousand
					// boundary and uu_A becomes 2 (effect) instead of 1 (roll).
					long uu_C = uu_Unit * ((uu_Unit+BattleDispState.s_Main_TotalDamage_Old)/uu_Unit);
					
					// If Old is exactly 3000, uu_C becomes 4000, so a rise from 3000 to 3999 is
					// only a roll. A drop is always below uu_C and stays at 1.
					if(BattleDispState.s_Main_TotalDamage >= uu_C)
					{
						uu_A = 2;
					}
				}
				
			    // While any of the four skill banners is mid-sequence (request 0 or above), the
			    // total-damage display is forced into effect mode, so it flashes together with the
			    // banner.
			    if(m_TotalDamage_Skill_Nomal_Req >= 0 || m_TotalDamage_Skill_Sp_Req >= 0 || m_TotalDamage_Skill_Nomal_Boss_Req >= 0|| m_TotalDamage_Skill_Sp_Boss_Req >= 0)
				{
					uu_A = 2;
				}
				
				// uu_B is the mode to switch to this frame; -1 leaves the current mode and
				// animation alone. Mode 2 holds until its swf finishes, then drops to 0 or to 1
				// depending on whether damage is still changing.
				int uu_B = -1;
				// Mode 2 ignores uu_A until its effect clip ends, so a second large hit during the
				// clip does not restart it.
				if(m_TotalDamage_Mode == 2)
				{
					// After the clip ends, a frame with a change goes to roll and a quiet frame
					// goes to normal.
					if(m_TotalDamage_SwfView.IsPlay() == false)
					{
						// The effect swf is hidden as soon as its clip ends, before the mode
						// switch below.
						m_TotalDamage_SwfView.SetDisp(false);
						
						if(uu_A == 0)
						{
							uu_B = 0;
						}
						else
						{
							uu_B = 1;
						}
					}
				}
				else if(m_TotalDamage_Mode == 1)
				{
					// In roll, a quiet frame drops to normal, a boundary crossing goes to effect,
					// and a plain change (uu_A 1) keeps the roll.
					if(uu_A == 0)
					{
						uu_B = 0;
					}
					else if(uu_A == 2)
					{
						// Roll can step straight up to effect when a thousand boundary is crossed
						// or a banner is running.
						uu_B = 2;
					}
				}
				else if(m_TotalDamage_Mode == 0)
				{
					// From normal, a plain change starts a roll and a boundary crossing or banner
					// goes straight to effect.
					if(uu_A == 1)
					{
						uu_B = 1;
					}
					else if(uu_A == 2)
					{
						uu_B = 2;
					}
				}
				
				// Each switch sets the sub-layout, the digit glyphs and the caption together, so
				// all three always match the mode.
				if(uu_B == 0)
				{
					// Sub-layout index 0 is total_dm_0, animated over 0.1.
					m_BattleLayout_TotalDamage.Animation_List(0.1f, 0);
					// The normal digits are applied by reference from the list saved in Init.
					m_TotalDamage_NumberView.SetUvList(m_TotalDamage_Nomal_UvList);
					m_TotalDamage_Caption.SetTexture(m_TotalDamage_Caption_BattleTextureList, 0, false);
					m_TotalDamage_Mode = 0;
				}
				else if(uu_B == 1)
				{
					// Entering roll from normal uses a shorter 0.05 transition; rolling again
					// after the effect uses 0.1.
					if(m_TotalDamage_Mode == 0)
					{
						// Sub-layout index 1 is total_dm_1.
						m_BattleLayout_TotalDamage.Animation_List(0.05f, 1);
					}
					else
					{
						m_BattleLayout_TotalDamage.Animation_List(0.1f, 1);
					}
					// Roll uses the _w digit glyphs.
					m_TotalDamage_NumberView.SetUvList(m_TotalDamage_Roll_UvList);
					m_TotalDamage_Caption.SetTexture(m_TotalDamage_Caption_BattleTextureList, 0, false);
					m_TotalDamage_Mode = 1;
				}
				else if(uu_B == 2)
				{
					// Entering the effect always uses a 0.05 transition to sub-layout index 2,
					// from either mode 0 or mode 1.
					m_BattleLayout_TotalDamage.Animation_List(0.05f, 2);
					// Restarts the effect swf at index 1 on every switch into mode 2; mode 2 only
					// ends once IsPlay reports the effect has finished.
					m_TotalDamage_SwfView.SetDisp(true);
					m_TotalDamage_SwfView.Play_Index(1);
					// Effect mode uses the _y digit glyphs.
					m_TotalDamage_NumberView.SetUvList(m_TotalDamage_Effect_UvList);
					// Caption texture 1 is the second name in
					// m_TotalDamage_Caption_BattleTextureList (the "_y" variant); modes 0 and 1
					// use entry 0.
					m_TotalDamage_Caption.SetTexture(m_TotalDamage_Caption_BattleTextureList, 1, false);
					m_TotalDamage_Mode = 2;
				}
			}
			
			// Arena HP bars are refreshed only in arena battles, where Init created their views.
			if(ComBattle.BattleType == ComBattle.eBattleType.ARENA)
			{
				if(BattleDispState.s_Main_HpBar_MyMaxHp > 0)
				{
					// When the max HP is zero, the bar is set to empty (0) instead of dividing by
					// zero.
					float uu_Per = (float)BattleDispState.s_Main_HpBar_MyHp/(float)BattleDispState.s_Main_HpBar_MyMaxHp;
					// For example, 750 of 1000 HP gives 0.75.
					m_HpBar_Left_SwfView.Play_Per(uu_Per);
				}
				else
				{
					// A maximum of 0 or less shows the bar empty.
					m_HpBar_Left_SwfView.Play_Per(0f);
				}
				
				if(BattleDispState.s_Main_HpBar_EnemyMaxHp > 0)
				{
					// The enemy bar uses the same ratio, from the enemy HP fields.
					float uu_Per = (float)BattleDispState.s_Main_HpBar_EnemyHp/(float)BattleDispState.s_Main_HpBar_EnemyMaxHp;
					m_HpBar_Right_SwfView.Play_Per(uu_Per);
				}
				else
				{
					m_HpBar_Right_SwfView.Play_Per(0f);
				}
				
				// Mode 0 waits for an HP drop and plays the hit clip (index 0). Mode 1 waits for
				// that clip to end, then loops the low-HP clip when HP is under 30%, or plays the
				// idle clip (index 1).
				if(m_HpBar_Left_Mode == 0)
				{
					// Only a drop from the previous value starts the hit clip; an HP rise leaves
					// the effect idle.
					if(BattleDispState.s_Main_HpBar_MyHp_Old > BattleDispState.s_Main_HpBar_MyHp)
					{
						// A further drop while mode 1 is running is not seen until the clip ends
						// and mode 0 checks again.
						m_HpBar_Left_Effect_SwfView.Play_Index(0);
						m_HpBar_Left_Mode = 1;
					}
				}
				else if(m_HpBar_Left_Mode == 1)
				{
					// Once the hit clip ends, the mode returns to 0 and the effect picks its
					// follow-up from the current HP ratio.
					if(m_HpBar_Left_Effect_SwfView.IsPlay() == false)
					{
						m_HpBar_Left_Mode = 0;
						// This division is not guarded against zero: with a max HP of 0 the float
						// result is NaN or infinity, so the < 0.3 test is false and the idle clip
						// plays.
						float uu_Per = (float)BattleDispState.s_Main_HpBar_MyHp/(float)BattleDispState.s_Main_HpBar_MyMaxHp;
						// For example, 250 of 1000 HP gives 0.25 and starts the loop, while 300 of
						// 1000 gives exactly 0.3 and plays the idle clip.
						if(uu_Per < 0.3f)
						{
							// The loop uses frames 2 to 3 and keeps running until the next hit
							// clip replaces it.
							m_HpBar_Left_Effect_SwfView.Play_Loop();
						}
						else
						{
							// Index 1 is the idle frame set in Init.
							m_HpBar_Left_Effect_SwfView.Play_Index(1);
						}
					}
				}
				
				if(m_HpBar_Right_Mode == 0)
				{
					// The enemy side follows the same two-mode sequence, using the enemy HP and
					// its previous value.
					if(BattleDispState.s_Main_HpBar_EnemyHp_Old > BattleDispState.s_Main_HpBar_EnemyHp)
					{
						m_HpBar_Right_Effect_SwfView.Play_Index(0);
						m_HpBar_Right_Mode = 1;
					}
				}
				else if(m_HpBar_Right_Mode == 1)
				{
					if(m_HpBar_Right_Effect_SwfView.IsPlay() == false)
					{
						// The mode is cleared first, so the next frame can react to a new drop
						// straight away.
						m_HpBar_Right_Mode = 0;
						// The enemy ratio below 0.3 starts the low-HP loop in the same way.
						float uu_Per = (float)BattleDispState.s_Main_HpBar_EnemyHp/(float)BattleDispState.s_Main_HpBar_EnemyMaxHp;
						if(uu_Per < 0.3f)
						{
							m_HpBar_Right_Effect_SwfView.Play_Loop();
						}
						else
						{
							m_HpBar_Right_Effect_SwfView.Play_Index(1);
						}
					}
				}
				
				// The names are written again every frame, so changes in either source appear
				// without any extra call.
				m_HpBar_Right_Name.SetText(m_BattleMain.Calc.btlDataInfo.arenaEnemyName);
				// The left name comes from the user profile rather than from battle data.
				m_HpBar_Left_Name.SetText(ComUser.UserName);
			}
		}
	}
}
