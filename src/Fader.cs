/*
 * Draws a full-screen colored overlay whose alpha moves toward 0 (fade in) or 1 (fade out) over a
 * given number of seconds. All fade state is static, so the static Start, Chk and FadeNow methods
 * work from anywhere, while one component instance, kept across scene loads, advances the state in
 * Update and draws it in OnGUI. Update adds a fixed step per frame derived from
 * AppEnv.GetFrameRate rather than the measured frame time. FadeInNow and FadeOutNow are meant to
 * be polled each frame: they start the opposite fade when the overlay is fully opaque or clear,
 * and return true once the target is reached and no fade is running.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// フェード.
/// </summary>
public class Fader : MonoBehaviour
{
    public void Awake()
    {
        // Keeps this object alive across scene loads so the overlay and its static state survive
        // scene changes.
        DontDestroyOnLoad(this);

        // The instance that awakened last is the one Instance returns.
        m_Instance = this;

        // The per-frame alpha step is built from this value: if GetFrameRate returned 60 and the
        // fade lasts DEF_FADE_SEC (0.1), each Update moves alpha by (1/60)/0.1 ≈ 0.167, so a full
        // fade takes 6 frames.
        m_DeltaTime = 1.0f / AppEnv.GetFrameRate();

        m_CurrentAlpha = 0.0f;

        m_Mode = eMode.NONE;

        m_DelayFadeSec = 0.0f;

        // A 1x1 white texture is tinted by GUI.color in OnGUI, so one texture serves every fade
        // color.
        m_TexWhite = TextureChain.CreateTextureChain(1,1);
        m_TexWhite.SetPixel(0, 0, Color.white);
        m_TexWhite.anisoLevel = 0;
        m_TexWhite.filterMode = FilterMode.Point;
        m_TexWhite.Apply();

        // Starts out white; after each completed fade in, Update switches the color to black.
        SetColor(eColor.WHITE);
    }
    
    public void Start()
    {
        
    }

    public void Update()
    {
        // The mode is the only thing Update advances; with NONE the alpha stays wherever it was
        // left, including a value set through SetAlpha.
        if (m_Mode == eMode.NONE)
        {
            return;
        }

        if (m_Mode == eMode.FADE_IN)
        {
            // A zero or negative duration skips the animation and clears the overlay on the next
            // frame, which also avoids dividing by zero.
            if (m_FadeSec <= 0.0f)
            {
                m_CurrentAlpha = 0.0f;
            }
            else
            {
                m_CurrentAlpha -= (m_DeltaTime / m_FadeSec);
            }

            if (m_CurrentAlpha <= 0.0f)
            {
                m_CurrentAlpha = 0.0f;
                m_Mode = eMode.NONE;
                // Resets the tint so the next fade out that does not pass a color is black.
                SetColor(eColor.BLACK);
            }
        }
        else if (m_Mode == eMode.FADE_OUT)
        {
            if (m_FadeSec <= 0.0f)
            {
                // A zero or negative duration makes the overlay fully opaque on the next frame.
                m_CurrentAlpha = 1.0f;
            }
            else
            {
                m_CurrentAlpha += (m_DeltaTime / m_FadeSec);
            }
            
            if (m_CurrentAlpha >= 1.0f)
            {
                m_CurrentAlpha = 1.0f;
                m_Mode = eMode.NONE;
            }
        }
        else if (m_Mode == eMode.DELAY_WAIT_IN)
        {
            // The mode is cleared right away so that only one delay coroutine is started; the fade
            // in then begins after m_DelayFadeSec seconds.
            StartCoroutine(SetStartFadeInDelayWait());
            m_Mode = eMode.NONE;
        }
    }

    private IEnumerator SetStartFadeInDelayWait()
    {
        yield return new WaitForSeconds(m_DelayFadeSec);
        // Calls the parameterless overload, so the fade in lasts DEF_FADE_SEC.
        StartFadeIn();
    }

    public void OnGUI()
    {
        // Nothing is drawn once the overlay is fully transparent.
        if (m_CurrentAlpha <= 0.0f)
        {
            return;
        }

        // Alpha is reapplied every frame because SetColor only stores the alpha that was current
        // when it was called.
        m_ColAlpha.a = m_CurrentAlpha;

        // With MustDisable set the overlay is drawn with Color.clear, so it is invisible while the
        // fade state keeps advancing.
        if (!m_MustDisable)
        {
            GUI.color = m_ColAlpha;
            GUI.depth = 1;
        }
        else
        {
            GUI.color = Color.clear;
            GUI.depth = 1;
        }
        // The rectangle extends one pixel beyond the game area on each side (x - 1, width + 2) so
        // the edges of the adjusted game area are covered as well.
        GUI.DrawTexture(
                        new Rect( SystemManager.AdjustPosition.x - 1
                                 , SystemManager.AdjustPosition.y - 1
                                 , SystemManager.ScreenGameSize.x + 2
                                 , SystemManager.ScreenGameSize.y + 2)
                                 , m_TexWhite.GetTexture_2D() );
    }

    /// <summary>
    /// フェードが実行中かチェック.
    /// </summary>
    public static bool ChkFade() 
    {
        // Also true when idle but not fully clear, for example after a completed fade out with
        // alpha left at 1.
        if (m_Mode != eMode.NONE || m_CurrentAlpha != 0.0f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// フェードインを開始する。
    /// </summary>
    /// <Param name="sec">かかる時間</Param>
    public static void StartFadeIn(float sec, bool fromerrorpage = false) 
    {
        // While an error-page jump request is pending, fade-in requests are ignored unless they
        // come from the error page itself; the fade continues from the current alpha rather than
        // from 1.
        if (!ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() || fromerrorpage)
        {
            m_Mode = eMode.FADE_IN;
            m_FadeSec = sec;
        }
    }

    /// <summary>
    /// フェードアウトを開始する.
    /// </summary>
    /// <param name="sec">かかる時間</param>
    public static void StartFadeOut(float sec) 
    {
        // Starts from the current alpha, so a fade out begun at 0.4 reaches 1 in 60% of the given
        // time.
        m_Mode = eMode.FADE_OUT;
        m_FadeSec = sec;
    }

    /// <summary>
    /// フェードアウトを開始する.
    /// </summary>
    /// <param name="sec">かかる時間</param>
    /// <param name="col">フェードアウト時の背景色</param>
    public static void StartFadeOut(float sec, eColor color) 
    {
        m_Mode = eMode.FADE_OUT;
        m_FadeSec = sec;
        // The color is applied at once, so it also tints an overlay that is already partly
        // visible.
        SetColor(color);
    }

    /// <summary>
    /// フェードアウトを開始する.
    /// </summary>
    /// <param name="sec">かかる時間</param>
    /// <param name="col">フェードアウト時の背景色</param>
    public static void StartFadeOut(float sec, Color color) 
    {
        m_Mode = eMode.FADE_OUT;
        m_FadeSec = sec;
        SetColor(color);
    }

    /// <summary>
    /// フェードインを開始する.（外部から指定した秒間で実行）
    /// </summary>
    public static void StartFadeIn()
    {
        StartFadeIn(DEF_FADE_SEC);
    }

    /// <summary>
    /// Bypasses the pending-error-page check in StartFadeIn.
    /// </summary>
    public static void StartFadeInFromErrorPage()
    {
        StartFadeIn(DEF_FADE_SEC,true);
    }

    /// <summary>
    /// フェードアウトを開始する.
    /// </summary>
    public static void StartFadeOut()
    {
        StartFadeOut(DEF_FADE_SEC);
    }

    /// <summary>
    /// フェードインを開始する.（外部から指定した秒間で実行）
    /// </summary>
    public static void StartFadeInFast()
    {
        StartFadeIn(DEF_FADE_SEC_FAST);
    }

    /// <summary>
    /// フェードアウトを開始する.
    /// </summary>
    public static void StartFadeOutFast()
    {
        StartFadeOut(DEF_FADE_SEC_FAST);
    }

    /// <summary>
    /// フェードのアルファ値を指定する.
    /// </summary>
    public static void SetAlpha(float alpha)
    {
        // Values outside 0..1 are clamped, e.g. 1.5 becomes 1.
        m_CurrentAlpha = Mathf.Clamp01(alpha);
    }

    /// <summary>
    /// SetColor.
    /// </summary>
    public static void SetColor(eColor color) 
    {
        // Only BLACK and WHITE are mapped; any other value leaves the color unchanged.
        if (color == eColor.BLACK)
        {
            SetColor(Color.black);
        }
        if (color == eColor.WHITE)
        {
            SetColor(Color.white);
        }
    }

    /// <summary>
    /// SetColor.
    /// </summary>
    public static void SetColor(Color color) 
    {
        // The alpha given with the color is discarded and replaced by the current alpha.
        m_ColAlpha = color;
        m_ColAlpha.a = m_CurrentAlpha;
    }
    
    /// <summary>
    /// フェードインの最中か.
    /// </summary>
    public static bool ChkFadeIn() 
    {
        // True whenever the overlay is fully transparent, whether or not a fade is running.
        if (m_CurrentAlpha <= 0.0f)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// フェードアウトの最中か.
    /// </summary>
    public static bool ChkFadeOut() 
    {
        // True whenever the overlay is fully opaque.
        if (m_CurrentAlpha >= 1.0f)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// フェード中かチェックする。
    /// </summary>
    public static bool ChkFadeNow() 
    {
        // Also true while a delayed fade in is waiting in DELAY_WAIT_IN mode.
        if (m_Mode == eMode.NONE)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// フェードインの実行中かチェックする。
    /// </summary>
    public static bool ChkFadeInNow()
    {
        if (m_Mode == eMode.FADE_IN)
        {
            return true;
        }
        
        return false;
    }

    public static float GetFadeAlpha()
    {
        return m_CurrentAlpha;
    }


    public static Fader Instance
    {
        get
        {
            return m_Instance;
        }
    }

    private static Fader m_Instance = null;

    public static bool MustDisable{
        get
        {
            return m_MustDisable;
        }
        set{
            m_MustDisable = value;
        }
    }

    public static void Create(GameObject prefab)
    {
        // Relies on the scene object being named exactly "Fader"; the prefab is instantiated only
        // when no such object is found.
        GameObject fader = GameObject.Find("Fader");
        if( !fader )
        {
            Object.Instantiate(prefab);
        }
    }

    /// <summary>
    /// フェードインに移行し、マネージャーから実行を開始する。
    /// </summary>
    public static bool FadeInNow(bool fastFg = true) 
    {
        // A fade in is started only from a fully opaque overlay; halfway through a fade out this
        // call does nothing and returns false until the fade out has finished.
        if(ChkFadeOut())
        {
            if(fastFg)
            {
                StartFadeInFast();
            }
            else
            {
                StartFadeIn();
            }
        }
        
        // Trace after a finished fade out: the first call starts the fade in and returns false,
        // later calls return false while alpha falls, and once alpha is 0 and the mode is NONE it
        // returns true; when already clear and idle it returns true at once.
        if (ChkFadeIn() && ChkFadeNow() == false)
        {
            return true; //とりあえずfadeなくても、実行フラグは上げる
        }
        return false;
    }


    /// <summary>
    /// フェードアウトに移行し、マネージャーから実行を開始する。
    /// </summary>
    public static bool FadeOutNow(bool fastFg = true) 
    {
        // Mirrors FadeInNow: a fade out is started only from a fully transparent overlay.
        if (ChkFadeIn())
        {
            if(fastFg)
            {
                StartFadeOutFast();
            }
            else
            {
                StartFadeOut();
            }
        }

        if (ChkFadeOut() && ChkFadeNow() == false)
        {
            return true; //とりあえずfadeなくても、実行フラグは上げる
        }
        return false;
    }
    
    /// <summary>
    /// フェード変数群.
    /// </summary>
    private static Color m_ColAlpha = new Color();

    /// <summary>
    /// NONE means idle, even if alpha sits at 1 after a fade out.
    /// </summary>
    private static eMode m_Mode = eMode.NONE;

    /// <summary>
    /// Stays 1.0 until Awake sets it from the frame rate.
    /// </summary>
    private static float m_DeltaTime = 1.0f;
    private static float m_CurrentAlpha = 0.0f;
    /// <summary>
    /// Duration of the current fade in seconds; a value of zero or less makes the fade finish on
    /// the next frame.
    /// </summary>
    private static float m_FadeSec = 0.0f;
    private static float m_DelayFadeSec = 0.0f;

    static bool m_MustDisable = false;
	//フェードアウト色選択用フラグ定義
	public enum eColor
	{
		BLACK = 0,
		WHITE,
	}
    private static TextureChain m_TexBlack = null;
    private static TextureChain m_TexWhite = null;
    
    /// <summary>
    /// Default fade lengths in seconds.
    /// </summary>
    public const float DEF_FADE_SEC = 0.1f;
    public const float DEF_FADE_SEC_FAST = 0.05f;
    public const int DEF_FADE_FRM = 3;
    public const int DEF_FADE_FRM_FAST = 1;

    //フェード状態.
    enum eMode
    {
        /// <summary>
        /// DELAY_WAIT_IN is consumed in the next Update, which starts the delay coroutine and
        /// returns to NONE.
        /// </summary>
        NONE = 0
        , FADE_IN
        , FADE_OUT
        , DELAY_WAIT_IN
    }

}
