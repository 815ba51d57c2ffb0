/*
 * Holds an emblem as a mark icon and a base icon, and converts them to and from one emblem id:
 * base in bits 16 to 31, mark in bits 0 to 15, plus one.
 */
using UnityEngine;

public class UnionEmblemParam{
	private		long		iconid_mark;
	private		long		iconid_base;

	// コンストラクタ
	public UnionEmblemParam(){
	}
	
	// 指定値をセット
	public void SetIconID(  long a_iconid_mark, long a_iconid_base ){
		iconid_mark	   = a_iconid_mark;
		iconid_base	   = a_iconid_base;
	}
	public long GetIconID_Base(){
		return iconid_base;
	}
	public long GetIconID_Mark(){
		return iconid_mark;
	}
	public bool IsCompare( UnionEmblemParam a_unionemblemparam ){
		if( a_unionemblemparam != null ){
			long l_emblem_id = a_unionemblemparam.GetEmblemID();
			if( l_emblem_id == GetEmblemID() ){
				return true;
			}
		}
		return false;
	}
    public long GetEmblemID()
    {
    	// For base 2 and mark 3: (2 << 16) + 3 = 131075, plus 1 gives 131076. Only the low 16 bits
    	// of each icon count.
    	long l_emblem_id = ((iconid_base & 0xffff) << 16) + (iconid_mark & 0xffff);
    	l_emblem_id = l_emblem_id + 1;
        return l_emblem_id;
    }
    public void SetEmblemID(long a_emblem_id)
    {
    	long l_value = a_emblem_id - 1;
    	// An id of 0 or less clears both icons, which GetEmblemID then reports as 1.
    	if( l_value >= 0 ){
    		iconid_base = (l_value & 0xFFFF0000) >> 16;
    		iconid_mark = (l_value & 0x0000FFFF);
    	}else{
    		iconid_base = 0;
    		iconid_mark = 0;
    	}
    }
}
