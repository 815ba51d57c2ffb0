/*
 * Carries the result of an operation back to its caller: whether it succeeded, which scene to move
 * to, which message kind to show, and optional result values such as an emblem, an id, a
 * string-to-int index map and a network result code and message.
 */
using System.Collections.Generic;

using UnityEngine;
 

public class CallBackResultData
{
	public enum eMessage
	{
		None,
		
        Message_Data,
        
        Message_Explusion,
	
		Message_UnionMemberNotFound,
	
		Message_ChangeUserPostId,

		Message_BreakUnion,
	
		Message_MakeUnion,
	
		Message_JoinUnion,
	
	}

	
	public enum eSceneChange
	{
		None,	
		
		Union_ViewMyUnion,
		
		Union_View,	
		
		Union_ApplyWaitList,
		
		Union_SearchUnion,
		
		MakeUnion_SearchUnion,
		
		MakeUnion_JoinRequestUnion,		

		SelList_SelectWeapon,

		SelList_SelectGachaStampReward,

        SelList_SelectExpeditionChara,

        SelList_SelectExpeditionWeapon,

        SelList_SelectTradeWeapon,

        Mail_UserSelect,

		Home,
        Develop,
        Equip,
		Enhance,
		
		Organize_View,
		Organize_Support,
		
		ArenaMain,
		ArenaRank,
		
		Bbs_ThreadList,		
		Bbs_CommentList,
        
        Gacha_View,
        Gacha_Anime,
        Gacha_Result,
	}
	
	public bool issuccess;
	
	public eSceneChange scenechange;

	public eMessage message;
	
	public UnionEmblemParam result_unionemblemparam;

	public long result_id;
	
	public Dictionary<string, int> result_indexlist;
	
	public int result_netresultcode;
	
	public string result_netresultmessage;
		
	public CallBackResultData()
	{
		this.Reset();
	}
	
	 /// <summary>
	 /// Returns every field to its empty state: false, None for both enums, null references, -1 for
	 /// result_id and 0 for the network code. The constructor calls it, so a new instance starts in
	 /// the same state.
	 /// </summary>
	 public void Reset()
	{
		this.issuccess = false;

		this.scenechange = eSceneChange.None;

		this.message = eMessage.None;
	
		this.result_unionemblemparam = null;
	
		this.result_id = -1;
	
		this.result_indexlist = null;
	 
		this.result_netresultcode = 0;
	
		this.result_netresultmessage = null;
	}
}
