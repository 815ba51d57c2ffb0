/*
 * Two billboard behaviours driven by a mesh: smoke puffs that drift and fade, and twinkles that
 * blink in place. Both advance by a fixed 1/30 per Update call. Each billboard is reused by hiding
 * it and later showing it again with new random values instead of being replaced.
 */
using UnityEngine;
	
// 煙エフェクト
public class FieldEffectSmoke : BillboardModel
{
	private float		m_time;
	private	float		m_fiTime;
	private float		m_foStartTime;
	private float		m_foTime;
	private	float		m_alpha;
	private	Vector3		m_speed;
	
	public FieldEffectSmoke()
	{
	}
	
	public override void Initialize()
	{
		base.Initialize();
		
		m_time			= 0;
		// Smoke alpha curve: fade in over 2 s, hold for 1 s, fade out over 2 s. Example: m_time 1
		// gives 0.5; m_time 4 gives 1 - (4 - 3) / 2 = 0.5; at 5 it reaches 0.
		m_fiTime		= 2.0f;
		m_foStartTime	= 1.00f;
		m_foTime		= 2.00f;
		
		m_uv0.x		= 0;
		m_uv0.y		= 0;
		m_uv1.x		= 1;
		m_uv1.y		= 1;
		
		m_visible	= false;
		
		m_speed.x				= -0.5f;
		m_speed.y				= 0;
		m_speed.z				= 0;
		
		// m_alpha	の最大値を設定
		m_alpha	= 0.50f;
		
		ModurationColor		= new Color( 1, 0.7f, 0.7f, 0 );
	}
	
	public override void Update()
	{
		base.Update();
		
		if( Visible == false ) {
			// A hidden puff respawns with a 5% chance per Update, which spreads respawns out over
			// time.
			if( Random.Range( 0, 100 ) < 95 )
				return;
				
			m_position.x	= Random.Range( 0.0f, 20.0f );
			m_position.y	= Random.Range( -0.5f, 1.0f );
			m_position.z	= Random.Range( 50.0f, 120.0f );

			m_scale.x		= Random.Range( 0.5f, 3.0f );
			m_scale.y		= m_scale.x;
	
			// Replaces the 0.5 set in Initialize; this per-puff maximum scales the curve below.
			m_alpha	= Random.Range( 0.05f, 0.25f );
			
			// Always negative z, between -1 and -10, combined with the fixed -0.5 x drift from
			// Initialize.
			m_speed.z		= Random.Range( 0.1f, 1.0f ) * -10.0f;
			
			Visible			= true;
			
			return;
		}
		
		const float	dt	= (1.0f / 30.0f);
		
		m_time	+= dt;
		
		m_position	+= m_speed * dt;
		
		Color	newColor	= ModurationColor;
		if( m_time >= ( m_fiTime + m_foStartTime ) ) {
			newColor.a	= 1.0f - ( m_time - ( m_fiTime + m_foStartTime ) ) / m_foTime;
			
			if( newColor.a < 0 )
				newColor.a	= 0;
		} else if( m_time < m_fiTime ) {
			newColor.a	= m_time / m_fiTime;
		} else {
			newColor.a	= 1;
		}
		
		// Example: a curve value of 0.5 with m_alpha 0.2 gives a final alpha of 0.1.
		newColor.a	*= m_alpha;
		
		ModurationColor		= newColor;
		
		// A fully faded puff hides and resets its clock, then waits for another respawn.
		if( newColor.a <= 0 ) {
			Visible	= false;
			m_time	= 0;
		}
	}
}

// 瞬きエフェクト
public class FieldEffectTwinkle : BillboardModel
{
	private float		m_time;
	private	float		m_fiTime;
	private float		m_foStartTime;
	private float		m_foTime;
	private	float		m_alpha;
	private	Vector3		m_speed;
	
	public FieldEffectTwinkle()
	{
	}
	
	public override void Initialize()
	{
		base.Initialize();
		
		// A random start delay staggers the first blinks of the twinkles.
		m_time	= Random.Range( 0.1f, 2.000f );

		m_uv0.x		= 0;
		m_uv0.y		= 0;
		m_uv1.x		= 1;
		m_uv1.y		= 1;
		
		m_visible	= false;
		
		m_position.x	= Random.Range( -100.0f, 100.0f );
		m_position.y	= Random.Range( -1.0f, 5.0f );
		m_position.z	= Random.Range( -50.0f, 50.0f );

		m_scale.x		= Random.Range( 0.2f, 0.3f );
		m_scale.y		= m_scale.x;

		m_alpha			= Random.Range( 0.1f, 0.5f );
		
		m_speed			= Vector3.zero;
		
		// This later assignment decides the starting alpha; Update picks a new one before each
		// blink.
		m_alpha	= 0.50f;
		
		ModurationColor		= new Color( 1, 1, 1, 0 );
	}
	
	public override void Update()
	{
		base.Update();
		
		const float	dt	= (1.0f / 30.0f);
		
		if( Visible == true ) {
			m_time	-= dt;

			m_position	+= m_speed * dt;
			
			Color	newColor	= ModurationColor;
			// While shown, m_time is the remaining visible time; at zero the twinkle hides and
			// m_time becomes the wait before the next blink.
			if( m_time <= 0 ) {
				m_time			= Random.Range( 0.1f, 2.000f );
				
				newColor.a	= 0;
				Visible			= false;
			} else {
				newColor.a	= m_alpha;
			}
			ModurationColor	= newColor;
		} else {
			m_time	-= dt;
			
			if( m_time <= 0 ) {
				m_alpha	= Random.Range( 0.5f, 1.0f );
				// The roll is 0.5 to 1. At 0.95 or more it is a bright flash lasting 0.05 to 0.075
				// s; otherwise alpha is halved to 0.25 to 0.475 and shown for 0.1 to 2 s.
				if( m_alpha >= 0.95f ) {
					m_time	= Random.Range( 0.05f, 0.075f );
				} else {
					m_alpha	*= 0.5f;
					
					m_time	= Random.Range( 0.1f, 2.00f );
				}
				Visible	= true;
			}
		}
	}
}
