/*
 * Draws a text element either as a pair of CustomLabel sprites (a shadow behind a foreground
 * label) or through Unity's immediate-mode GUI, chosen by DrawMode. InitFont must run before the
 * sprite path can show anything, because it creates both labels and sets the GUI font. Text comes
 * in through TextData or SetTextID, and ReplaceText derives RenderText from it. Draw refreshes the
 * labels each frame, while GUIDraw installs a scaling GUI.matrix and style and then restores the
 * matrix. Destroy and Clear release both labels, and CopyTo and DeepClone copy settings but not
 * the labels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TextView2 : ViewBase2
{
	/// <summary>
	/// Reused on every GUI draw; SettingGUI rewrites its size, alignment, color and wrap each time.
	/// </summary>
	private GUIStyle m_GuiStyle = new GUIStyle();

	private int m_TextSize = 18;

	private int m_TextLineSpace;

	private ViewBase2.eAlignH m_TextAlignH;

	private ViewBase2.eAlignV m_TextAlignV;

	private string m_TextId = string.Empty;

	private string m_TextData = string.Empty;

	private string m_RenderText = string.Empty;

	/// <summary>
	/// Stays -1 until InitFont sets it; drawing scales TextSize, not this value.
	/// </summary>
	private int m_FontSize = -1;

	private CustomLabel m_Font;

	private CustomLabel m_Shadow;

	private bool m_WordWrap = true;

	private bool m_RichTextFg;

	/// <summary>
	/// ShadowFg1 shows the shadow only for light text, while ShadowFg2 forces it whatever the
	/// color.
	/// </summary>
	private bool m_ShadowFg1 = true;

	private bool m_ShadowFg2;

	public GUIStyle GuiStyle
	{
		get
		{
			return this.m_GuiStyle;
		}
	}

	public int TextSize
	{
		get
		{
			return this.m_TextSize;
		}
		set
		{
			this.m_TextSize = value;
		}
	}

	public int TextLineSpace
	{
		get
		{
			return this.m_TextLineSpace;
		}
		set
		{
			this.m_TextLineSpace = value;
		}
	}

	public ViewBase2.eAlignH TextAlignH
	{
		get
		{
			return this.m_TextAlignH;
		}
		set
		{
			this.m_TextAlignH = value;
		}
	}

	public ViewBase2.eAlignV TextAlignV
	{
		get
		{
			return this.m_TextAlignV;
		}
		set
		{
			this.m_TextAlignV = value;
		}
	}

	public string TextId
	{
		get
		{
			return this.m_TextId;
		}
		set
		{
			this.m_TextId = value;
		}
	}

	public string TextData
	{
		get
		{
			return this.m_TextData;
		}
		set
		{
			this.m_TextData = value;
			// Setting TextData also resets RenderText and drops any earlier ReplaceText result, so
			// set the text first and replace after.
			this.m_RenderText = value;
		}
	}

	public string RenderText
	{
		get
		{
			return this.m_RenderText;
		}
		set
		{
			this.m_RenderText = value;
		}
	}

	public int FontSize
	{
		get
		{
			return this.m_FontSize;
		}
		set
		{
			this.m_FontSize = value;
		}
	}

	public bool WordWrap
	{
		get
		{
			return this.m_WordWrap;
		}
		set
		{
			this.m_WordWrap = value;
		}
	}

	public bool ShadowFg1
	{
		get
		{
			return this.m_ShadowFg1;
		}
		set
		{
			this.m_ShadowFg1 = value;
		}
	}

	public TextView2(ViewTemplateItem.ViewType a_viewtype = ViewTemplateItem.ViewType.TEXTVIEW) : base(a_viewtype)
	{
		// The shadow label is drawn one layer below this, at DrawLayer - 1.
		base.DrawLayer = Render2DManager.eLayer.BOTTOM_B;
	}

	public void DontDestroyOnLoad()
	{
		if (this.m_Font != null)
		{
			this.m_Font.DontDestroyOnLoad();
		}
		if (this.m_Shadow != null)
		{
			this.m_Shadow.DontDestroyOnLoad();
		}
	}

	public override void Destroy()
	{
		// Destroy and Clear both drop the labels, so InitFont must run again before the sprite
		// path can draw.
		if (this.m_Font != null)
		{
			this.m_Font.SetText(null);
			this.m_Font.Destroy();
			this.m_Font = null;
		}
		if (this.m_Shadow != null)
		{
			this.m_Shadow.SetText(null);
			this.m_Shadow.Destroy();
			this.m_Shadow = null;
		}
		base.Destroy();
	}

	public override void Clear()
	{
		if (this.m_Font != null)
		{
			this.m_Font.SetText(null);
			this.m_Font.Destroy();
			this.m_Font = null;
		}
		if (this.m_Shadow != null)
		{
			this.m_Shadow.SetText(null);
			this.m_Shadow.Destroy();
			this.m_Shadow = null;
		}
		base.Clear();
	}

	public override bool CopyTo(ViewBase2 view)
	{
		TextView2 textView = view as TextView2;
		if (textView != null)
		{
			base.CopyTo(view);
			// Only the font is copied into the target's style; SettingGUI sets the rest on its
			// next GUI draw.
			textView.GuiStyle.font = this.m_GuiStyle.font;
			textView.TextSize = this.m_TextSize;
			textView.TextLineSpace = this.m_TextLineSpace;
			textView.TextAlignH = this.m_TextAlignH;
			textView.TextAlignV = this.m_TextAlignV;
			textView.TextId = this.m_TextId;
			textView.TextData = this.m_TextData;
			// TextData's setter has just reset RenderText, so this line restores any replaced
			// text.
			textView.RenderText = this.m_RenderText;
			textView.FontSize = this.m_FontSize;
			textView.m_WordWrap = this.m_WordWrap;
			textView.m_RichTextFg = this.m_RichTextFg;
			textView.m_ShadowFg1 = this.m_ShadowFg1;
			textView.m_ShadowFg2 = this.m_ShadowFg2;
			return true;
		}
		// A target that is not a TextView2 gets nothing copied, not even base state.
		return false;
	}

	public override ViewBase2 DeepClone()
	{
		TextView2 textView = new TextView2(ViewTemplateItem.ViewType.TEXTVIEW);
		this.CopyTo(textView);
		return textView;
	}

	public override void Update(ref Matrix23 a_ref_parentMtx, ref Color a_ref_parentCol, float dt, bool procDisenable = false, bool touchDisenable = false, bool sleepflg = false)
	{
		base.Update(ref a_ref_parentMtx, ref a_ref_parentCol, dt, procDisenable, touchDisenable, sleepflg);
	}

	public override void Draw(bool disenable = false)
	{
		if (!disenable)
		{
			// A caller's true is kept; otherwise a disabled view is treated as disabled.
			disenable = !this.Enable;
		}
		if (!disenable && !this.IsOutScreen && this.DrawMode == ViewBase2.eDrawMode.SPRITE)
		{
			// The labels are fed RenderText, the text after any replacement.
			this.TextCustomLabel(this.m_RenderText);
		}
		else
		{
			// When not drawn as sprites, the labels' text is cleared so last frame's text does not
			// linger.
			if (this.m_Shadow != null)
			{
				this.m_Shadow.SetText(null);
			}
			if (this.m_Font != null)
			{
				this.m_Font.SetText(null);
			}
		}
	}

	public override void GUIDraw(bool disenable = false)
	{
		if (!disenable)
		{
			disenable = !this.Enable;
		}
		if (!disenable && !this.IsOutScreen && this.DrawMode == ViewBase2.eDrawMode.GUI)
		{
			// Saved because SettingGUI replaces GUI.matrix with a scaling matrix.
			Matrix4x4 matrix = GUI.matrix;
			float fontScale = 1f * SystemManager.AdjustScale;
			float fontScaleInv = 1f / fontScale;
			this.SettingGUI(fontScale, fontScaleInv);
			this.TextDraw(this.m_TextData, fontScale, fontScaleInv);
			GUI.matrix = matrix;
		}
	}

	private void TextCustomLabel(string msg = "")
	{
		if (this.m_Font == null)
		{
			return;
		}
		// Shadow alpha is capped at 0.75: an alpha of 1.0 gives 0.75, and 0.5 stays 0.5.
		float num = this.DrawCol.a;
		if (num > 0.75f)
		{
			num = 0.75f;
		}
		// Example: TextSize 18 at AdjustScale 1.5 gives 27, and TextLineSpace 4 gives 4 × 1.53 =
		// 6.12.
		float num2 = (float)this.TextSize * SystemManager.AdjustScale;
		float lineSpace = (float)this.TextLineSpace * (SystemManager.AdjustScale + 0.03f);
		if (this.m_ShadowFg1 || this.m_ShadowFg2)
		{
			if (this.m_Shadow != null)
			{
				// The shadow shows only if all three channels exceed 0.75 or ShadowFg2 is set.
				// Otherwise its text is cleared so an old shadow does not stay.
				if ((this.DrawCol.r > 0.75f && this.DrawCol.g > 0.75f && this.DrawCol.b > 0.75f) || this.m_ShadowFg2)
				{
					this.m_Shadow.SetPos(this.DrawMtxPosX + 2f, this.DrawMtxPosY + 2f);
					this.m_Shadow.SetLayer(this.DrawLayer - 1);
					this.m_Shadow.SetAnchor(this.GetAlignToAnchor());
					this.m_Shadow.SetColor(new Color(0f, 0f, 0f, num));
					this.m_Shadow.SetFontSize_Float(num2);
					this.m_Shadow.SetFontLineSpace_Float(lineSpace);
					this.m_Shadow.SetText(msg);
				}
				else
				{
					this.m_Shadow.SetText(null);
				}
			}
		}
		this.m_Font.SetPos(this.DrawMtxPosX, this.DrawMtxPosY);
		this.m_Font.SetLayer(this.DrawLayer);
		this.m_Font.SetAnchor(this.GetAlignToAnchor());
		this.m_Font.SetColor(this.DrawCol);
		this.m_Font.SetFontSize_Float(num2);
		this.m_Font.SetFontLineSpace_Float(lineSpace);
		// Set by SetRichColorUse, which has moved the color into the label's rich-text setting.
		if (this.m_RichTextFg)
		{
			this.m_Font.SetRichText(msg);
		}
		else
		{
			this.m_Font.SetText(msg);
		}
	}

	private TextAnchor GetAlignToAnchor()
	{
		// Any alignment value not listed below falls back to UpperLeft.
		TextAnchor result = TextAnchor.UpperLeft;
		switch (this.TextAlignH)
		{
		case ViewBase2.eAlignH.LEFT:
			switch (this.TextAlignV)
			{
			case ViewBase2.eAlignV.TOP:
				result = TextAnchor.UpperLeft;
				break;
			case ViewBase2.eAlignV.CENTER:
				result = TextAnchor.MiddleLeft;
				break;
			// Bottom-left maps to LowerLeft, like the centre and right columns, which use the
			// Lower anchors.
			case ViewBase2.eAlignV.BOTTOM:
				result = TextAnchor.LowerLeft;
				break;
			}
			break;
		case ViewBase2.eAlignH.CENTER:
			switch (this.TextAlignV)
			{
			case ViewBase2.eAlignV.TOP:
				result = TextAnchor.UpperCenter;
				break;
			case ViewBase2.eAlignV.CENTER:
				result = TextAnchor.MiddleCenter;
				break;
			case ViewBase2.eAlignV.BOTTOM:
				result = TextAnchor.LowerCenter;
				break;
			}
			break;
		case ViewBase2.eAlignH.RIGHT:
			switch (this.TextAlignV)
			{
			case ViewBase2.eAlignV.TOP:
				result = TextAnchor.UpperRight;
				break;
			case ViewBase2.eAlignV.CENTER:
				result = TextAnchor.MiddleRight;
				break;
			case ViewBase2.eAlignV.BOTTOM:
				result = TextAnchor.LowerRight;
				break;
			}
			break;
		}
		return result;
	}

	protected virtual void TextDraw(string msg, float fontScale, float fontScaleInv)
	{
		// Extends each rect 300 units below the mask height, so lines past the mask's bottom edge
		// are not clipped by the group.
		float num = 300f;
		if (this.DrawMaskFg)
		{
			if (!this.IsOutScreen)
			{
				// MaskRect is divided by fontScale to undo the matrix scaling. The label rect
				// minus the group origin gives a zero offset.
				Rect rect = new Rect(this.MaskRect.x * fontScaleInv, this.MaskRect.y * fontScaleInv, this.MaskRect.width * fontScaleInv, this.MaskRect.height * fontScaleInv + num);
				GUI.BeginGroup(rect);
				GUI.Label(new Rect(this.MaskRect.x * fontScaleInv - rect.x, this.MaskRect.y * fontScaleInv - rect.y, this.MaskRect.width * fontScaleInv, this.MaskRect.height * fontScaleInv + num), this.m_TextData, this.m_GuiStyle);
				GUI.EndGroup();
			}
		}
		else
		{
			// MaskRect is scaled and shifted into screen space, then divided by fontScale.
			// Example: x 100, scale 1.5, offset 10 gives 160 / 1.5 ≈ 106.7, which the matrix maps
			// back to 160.
			Rect rect2 = new Rect((this.MaskRect.x * SystemManager.AdjustScale + SystemManager.AdjustPosition.x) * fontScaleInv, (this.MaskRect.y * SystemManager.AdjustScale + SystemManager.AdjustPosition.y) * fontScaleInv, this.MaskRect.width * SystemManager.AdjustScale * fontScaleInv, this.MaskRect.height * SystemManager.AdjustScale * fontScaleInv + num);
			GUI.BeginGroup(rect2);
			GUI.Label(new Rect(0f, 0f, rect2.width, rect2.height), this.m_TextData, this.m_GuiStyle);
			GUI.EndGroup();
		}
	}

	protected void SettingGUI(float fontScale, float fontScaleInv)
	{
		// Uses the raw TextSize; scaling comes from the matrix's m00 and m11 instead.
		this.m_GuiStyle.fontSize = this.m_TextSize;
		this.m_GuiStyle.alignment = this.GetAlignToAnchor();
		Matrix4x4 identity = Matrix4x4.identity;
		identity.m00 = fontScale;
		identity.m11 = fontScale;
		GUI.matrix = identity;
		this.m_GuiStyle.normal.textColor = this.DrawCol;
		this.m_GuiStyle.wordWrap = this.m_WordWrap;
	}

	public override void SetDisp(bool enable)
	{
		base.SetDisp(enable);
		if (!enable)
		{
			// Hiding clears the labels; a later sprite Draw sets the text again.
			this.SetText(null);
		}
	}

	public virtual void InitFont(FontObject.PrefabObject fontPrefab, FontObject.PrefabObject shadowPrefab = null)
	{
		// A null prefab hides the view and creates no labels, so later sprite draws return early.
		if (fontPrefab == null)
		{
			base.SetDisp(false);
			return;
		}
		FontObject fontObject = fontPrefab.GetFontObject();
		// Labels are created only once. Repeat calls keep them but still update the GUI font and
		// FontSize from the new prefab.
		if (this.m_Font == null)
		{
			this.m_Font = new CustomLabel(fontPrefab, string.Empty, new Vector2(0f, 0f), fontObject.m_FontSizeA, Render2DManager.eLayer.BOTTOM, false);
		}
		if (this.m_Shadow == null)
		{
			if (shadowPrefab != null)
			{
				this.m_Shadow = new CustomLabel(shadowPrefab, string.Empty, new Vector2(0f, 0f), fontObject.m_FontSizeA, Render2DManager.eLayer.BOTTOM, true);
			}
			else
			{
				// Without a shadow prefab, the shadow uses the foreground font.
				this.m_Shadow = new CustomLabel(fontPrefab, string.Empty, new Vector2(0f, 0f), fontObject.m_FontSizeA, Render2DManager.eLayer.BOTTOM, true);
			}
		}
		this.m_GuiStyle.font = fontObject.m_FontA;
		this.m_FontSize = fontPrefab.GetFontObject().m_FontSizeA;
	}

	public void SetTextID(int resourceId, string textId)
	{
		this.m_TextId = textId;
		// Resolves the text through MessageManager and resets RenderText to the new text.
		this.m_TextData = MessageManager.Instance.GetMes(resourceId, this.m_TextId, new object[0]);
		this.m_RenderText = this.m_TextData;
	}

	public void ReplaceText(TextReplace rep)
	{
		// Always starts from TextData, so repeated calls do not stack replacements.
		this.m_RenderText = rep.Replace(this.m_TextData);
	}

	public void ResetText()
	{
		if (this.m_Font != null)
		{
			this.m_Font.SetText(null);
		}
		if (this.m_Shadow != null)
		{
			this.m_Shadow.SetText(null);
		}
	}

	/// <summary>
	/// Writes straight to the labels; the next sprite Draw overwrites this with RenderText.
	/// </summary>
	public void SetText(string data)
	{
		if (this.m_Shadow != null)
		{
			this.m_Shadow.SetText(data);
		}
		if (this.m_Font != null)
		{
			this.m_Font.SetText(data);
		}
	}

	public void SetRichColorUse()
	{
		if (this.m_Font != null)
		{
			// The shadow is turned off only when every channel is 0.75 or below. DrawCol then
			// becomes white, so TextCustomLabel's shadow test passes again whenever ShadowFg1
			// stays set.
			if (this.DrawCol.r > 0.75f || this.DrawCol.g > 0.75f || this.DrawCol.b > 0.75f)
			{
			}
			else
			{
				this.SetShadowOff();
			}
			this.m_Font.SetRichColor(this.DrawCol);
			this.DrawCol = Color.white;
			this.m_RichTextFg = true;
		}
	}

	public void SetRichColorUse2()
	{
		if (this.m_Font != null)
		{
			// Same as SetRichColorUse, but reads and resets BaseCol instead of DrawCol.
			if (this.BaseCol.r > 0.75f || this.BaseCol.g > 0.75f || this.BaseCol.b > 0.75f)
			{
			}
			else
			{
				this.SetShadowOff();
			}
			this.m_Font.SetRichColor(this.BaseCol);
			this.BaseCol = Color.white;
			this.m_RichTextFg = true;
		}
	}

	public void SetShadowOff()
	{
		// Does not hide the shadow while ShadowFg2 is set.
		this.m_ShadowFg1 = false;
	}

	public void SetShadowOnForcibly()
	{
		this.m_ShadowFg2 = true;
	}

	public void SetShadowOffForcibly()
	{
		this.m_ShadowFg2 = false;
	}
}
