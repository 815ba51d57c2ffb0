/*
 * Watches an effect's hierarchy and asks EffectManager to delete the effect once no Animation in
 * it is playing and no ParticleSystem in it is alive. The check runs every frame in LateUpdate.
 * Deletion happens only after the EffectObject property has been set; until then the object stays
 * and the check keeps repeating.
 */
using UnityEngine;

public class EffectAutoDestructor : MonoBehaviour {
	EffectObject	m_effectObject;
	Animation		m_animation;
    ParticleSystem  m_particle;
	
	//--------------------------------------------------------------------------------------------
    //
	//--------------------------------------------------------------------------------------------
	public EffectObject EffectObject
	{
		set{ m_effectObject = value; }
	}

    // ---------------------------------------------------
    //
    // ---------------------------------------------------
    bool Check(GameObject obj)
    {
		// The Animation and ParticleSystem of each object are checked, at every level of
		// the recursion.
		Animation animation = obj.GetComponent<Animation>();
		if(animation != null){
			if(animation.isPlaying){
				return true;
			}
        }
        ParticleSystem particle = obj.GetComponent<ParticleSystem>();
        if(particle != null){
            if(particle.IsAlive()){
                return true;
            }
        }

        // Children are searched depth-first, and the search returns as soon as any active
        // descendant is found.
        for(int i=0; i<obj.transform.childCount; ++i){
			if(Check(obj.transform.GetChild(i).gameObject)){
				return true;
			}
        }
        return false;
    }
	
	//--------------------------------------------------------------------------------------------
    //
	//--------------------------------------------------------------------------------------------
	bool Search(GameObject obj)
	{
		// The object's own components are checked before its children. Returning false once an
		// Animation or ParticleSystem is found unwinds the whole recursion, leaving the fields as
		// set at that object.
		m_animation = obj.GetComponent<Animation>();
		if(m_animation){
            return false;
        }
        m_particle = obj.GetComponent<ParticleSystem>();
        if(m_particle){
			return false;
		}
		
		for(int i=0; i<obj.transform.childCount; ++i){
			if(Search(obj.transform.GetChild(i).gameObject) == false){
				return false;
			}
		}
        return true;
	}

	//--------------------------------------------------------------------------------------------
    //
	//--------------------------------------------------------------------------------------------
    void Start(){
        Search(gameObject);
    }
	//--------------------------------------------------------------------------------------------
    //
	//--------------------------------------------------------------------------------------------
    void LateUpdate(){
        // While any part of the hierarchy is still playing, deletion waits for a later frame.
        if(Check(gameObject)) {
            return;
        }
		
		if(m_effectObject != null){
			EffectManager.DeleteEffect(m_effectObject, gameObject);
		}
    }
}
