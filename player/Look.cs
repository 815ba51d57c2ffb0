// The start (host's part): "look", the windowless player's screen. It prints what the screen shows now, read from the
// game's own view objects wherever the running scene and the game's static windows hold them: each text on screen (a
// TextView2 or an old TextView whose FontObject label shows, or one drawn by GUI, where it lies on the screen) with the point where it stands, each
// text field (GUI.TextField) with the point to tap, and each button that a tap reaches with its layout id and the point
// to tap (960x640, origin top left, as "tap" takes it): an old layout's button that a UICManager checks, found at that
// point by the manager's own layout hit test, or a Layout2 button in a Layout2TouchManager's touch list, the first of
// the list's touch-taking views at that point. A button is left out while its manager or TouchManager takes no touch,
// or no point of it reaches it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

namespace Player
{
	static class Look
	{
		const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const BindingFlags STATIC = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly GAME = typeof(SceneBase).Assembly;

		// What the game keeps private: the managers' lists, a text's label and FontObject's labels.
		static readonly FieldInfo UIC_LAYOUTS = typeof(UICManager).GetField("m_layout_list", ALL);
		static readonly FieldInfo UIC_LIST = typeof(UICManager).GetField("m_uic_list", ALL);
		static readonly FieldInfo CHECK_LIST = typeof(Layout2TouchManager).GetField("m_CheckList", ALL);
		static readonly FieldInfo SCREEN_TOUCH = typeof(LayoutScreen).GetField("m_TouchManager", ALL);
		static readonly FieldInfo OLD_TEXT2 = typeof(TextView).GetField("m_Text2", ALL);
		static readonly FieldInfo FONT = typeof(TextView2).GetField("m_Font", ALL);
		static readonly FieldInfo LABEL_ID = typeof(CustomLabel).GetField("m_TextObject_ID", ALL);
		static readonly FieldInfo LABELS = typeof(FontObject).GetField("s_list", STATIC);

		public static void Print() { Debug.Log(Text()); }

		public static string Text()
		{
			List<object> found = Walk();
			List<KeyValuePair<Vector2, string>> texts = new List<KeyValuePair<Vector2, string>>(), buttons = new List<KeyValuePair<Vector2, string>>();
			HashSet<object> inner = new HashSet<object>();
			foreach (object o in found) if (o is TextView) inner.Add(OLD_TEXT2.GetValue(o));
			foreach (object o in found)
			{
				TextView old = o as TextView;
				TextView2 text = o as TextView2;
				// A text field (GUI.TextField) takes the keyboard where a tap goes down inside it.
				if (o is EditTextView || o is EditTextView2)
				{
					Rect r = old != null ? new Rect(old.LayoutX, old.LayoutY, old.LayoutWidth, old.LayoutHeight) : text.DrawRect;
					if ((old != null ? Shown(old) && !old.IsOutScreen : Shown(text) && !text.IsOutScreen) && !UnityTool.KeyBoard_IsCooldown())
					{
						Vector2 p = Tap(new Vector2(r.x + r.width / 2, r.y + r.height / 2));
						texts.Add(Item(r.x, r.y, "field " + Name(o) + " tap " + p.x + " " + p.y + ": " + Quote(old != null ? old.Text : text.TextData)));
					}
				}
				else if (old != null && Shown(old) && (old.DrawMode == ViewBase.EDrawMode.sprite ? Shows((TextView2)OLD_TEXT2.GetValue(old)) : !old.IsOutScreen && !string.IsNullOrEmpty(old.Text)))
					texts.Add(Item(old.LayoutX, old.LayoutY, "text " + Name(old) + " (" + (int)old.LayoutX + "," + (int)old.LayoutY + "): " + Quote(old.Text)));
				else if (text != null && !inner.Contains(text) && (text.DrawMode == ViewBase2.eDrawMode.SPRITE ? Shows(text) : Shown(text) && !text.IsOutScreen && !string.IsNullOrEmpty(text.TextData))
					&& OnScreen(text.DrawRect))
					texts.Add(Item(text.DrawRect.x, text.DrawRect.y, "text " + Name(text) + " (" + (int)text.DrawRect.x + "," + (int)text.DrawRect.y + "): " + Quote(text.TextData)));
			}
			TouchManager touch = TouchManager.Instance;
			HashSet<object> screens = new HashSet<object>();
			foreach (object o in found) if (o is LayoutScreen) screens.Add(SCREEN_TOUCH.GetValue(o));
			foreach (object o in found)
			{
				UICManager uic = o as UICManager;
				if (uic != null && uic.InputEnable && (uic.IsError ? touch.IsError : touch.IsNormalTouchActive()) && !BaseUICStaticFlag.IsBusy())
					foreach (BaseUIC control in (IList)UIC_LIST.GetValue(uic))
						if (control.IsEnable)
							foreach (BaseUIC.stAtriInfo area in control.m_atri_info)
							{
								ViewBase view = area.view;
								if (view != null && Shown(view)) Button(buttons, view, view.LayoutX, view.LayoutY, view.LayoutWidth, view.LayoutHeight, p => HitOld(uic, p) == view);
							}
				Layout2TouchManager manager = o as Layout2TouchManager;
				List<ViewBase2> list = manager != null && manager.Enable && touch.IsNormalTouchActive() ? (List<ViewBase2>)CHECK_LIST.GetValue(manager) : null;
				if (list != null && list.Count == 0 && screens.Contains(manager)) list = Pending(found, manager);
				if (list != null)
					foreach (ViewBase2 view in list)
					{
						Rect r = view.HitRect;
						if (view is ButtonView2 && Shown(view)) Button(buttons, view, r.x, r.y, r.width, r.height, p => Taker(list, p) == view);
					}
			}
			Comparison<KeyValuePair<Vector2, string>> order = (a, b) => a.Key.y != b.Key.y ? a.Key.y.CompareTo(b.Key.y) : a.Key.x.CompareTo(b.Key.x);
			texts.Sort(order);
			buttons.Sort(order);
			// One line for the same text at the same place (labels that a window left on screen under its new ones).
			StringBuilder sb = new StringBuilder("Player: frame " + Time.frameCount + ", look");
			HashSet<string> lines = new HashSet<string>();
			foreach (KeyValuePair<Vector2, string> item in texts) if (lines.Add(item.Value)) sb.Append("\n  ").Append(item.Value);
			foreach (KeyValuePair<Vector2, string> item in buttons) if (lines.Add(item.Value)) sb.Append("\n  ").Append(item.Value);
			return sb.ToString();
		}

		// A LayoutScreen's manager that its owner empties at the end of its frame (BombDoraCallBack) holds none between
		// frames: the views that hand their touch to it and that its next frame lists, highest touch priority first.
		static List<ViewBase2> Pending(List<object> found, Layout2TouchManager manager)
		{
			List<ViewBase2> list = new List<ViewBase2>();
			foreach (object o in found)
			{
				ViewBase2 view = o as ViewBase2;
				if (view != null && view.TouchDelegate != null && view.TouchDelegate.Target == manager && view.TouchEnable && !view.IsOutScreen && Shown(view)) list.Add(view);
			}
			list.Sort((a, b) => b.TouchPriority.CompareTo(a.TouchPriority));
			return list;
		}

		// A button's point: its centre where a tap there reaches it, else the first point of a grid over it that does (on the
		// screen: a button that a closed layout moved off it takes no tap).
		static void Button(List<KeyValuePair<Vector2, string>> buttons, object view, float x, float y, float w, float h, Predicate<Vector2> reaches)
		{
			for (int i = -1; i < 64; i++)
			{
				Vector2 p = i < 0 ? new Vector2(x + w / 2, y + h / 2) : new Vector2(x + w * (i % 8 * 2 + 1) / 16, y + h * (i / 8 * 2 + 1) / 16);
				p = Tap(p);
				if (p.x < 0f || p.y < 0f || p.x > Screen.width || p.y > Screen.height) continue;
				if (!reaches(new Vector2((p.x - SystemManager.AdjustPosition.x) / SystemManager.AdjustScale, (p.y - SystemManager.AdjustPosition.y) / SystemManager.AdjustScale))) continue;
				buttons.Add(Item(p.x, p.y, "button " + Name(view) + " tap " + p.x + " " + p.y));
				return;
			}
		}

		// The point that "tap" takes for a point of the game's 960x640 screen (TouchManager's conversion turned round).
		static Vector2 Tap(Vector2 p)
		{
			return new Vector2(Mathf.Round(p.x * SystemManager.AdjustScale + SystemManager.AdjustPosition.x), Mathf.Round(p.y * SystemManager.AdjustScale + SystemManager.AdjustPosition.y));
		}

		// UICManager.Update's choice of the touched view: over its root layouts, a later one only on a higher layer.
		static ViewBase HitOld(UICManager uic, Vector2 p)
		{
			if (p.x < 0f || p.x > AppEnv.BaseWidth || p.y < 0f || p.y > AppEnv.BaseHeight) return null;
			MyTouchInfo info = new MyTouchInfo(0, p.x, p.y, p.x, p.y, eTouchState.NONE, p);
			ViewBase hit = null;
			int layer = int.MinValue;
			foreach (object entry in (IList)UIC_LAYOUTS.GetValue(uic))
			{
				int l = (int)entry.GetType().GetField("layer").GetValue(entry);
				if (hit != null && layer >= l) continue;
				ViewBase view = ((Layout)entry.GetType().GetField("layout").GetValue(entry)).TouchUpdateGetView(info);
				if (view != null) { hit = view; layer = l; }
			}
			return hit;
		}

		// Layout2TouchManager.Update gives a tap to the first view of its list that takes it: a touch-enabled image or
		// button (ImageView2.UpdateTouch finishes on it) whose hit check holds.
		static ViewBase2 Taker(List<ViewBase2> list, Vector2 p)
		{
			foreach (ViewBase2 view in list)
				if (view is ImageView2 && view.TouchEnable && view.IsHitCheck(p.x, p.y)) return view;
			return null;
		}

		// A TextView2's label shows its text (TextView2.Draw sets it, or clears it when the view is not drawn).
		static bool Shows(TextView2 text)
		{
			object label = FONT.GetValue(text);
			FontObject.PoolItem item;
			return label != null && ((IDictionary<int, FontObject.PoolItem>)LABELS.GetValue(null)).TryGetValue((int)LABEL_ID.GetValue(label), out item)
				&& item.guitext_enable && item.guitext_text.Length > 0;
		}

		// A rect that lies on the 960x640 screen, if only in part (a window that its close moved off it is not seen).
		static bool OnScreen(Rect r)
		{
			return r.xMax > 0f && r.yMax > 0f && r.xMin < AppEnv.BaseWidth && r.yMin < AppEnv.BaseHeight;
		}

		static bool Shown(ViewBase view)
		{
			for (; view != null; view = view.Parent) if (!view.enabled) return false;
			return true;
		}

		static bool Shown(ViewBase2 view)
		{
			for (; view != null; view = view.Parent) if (!view.IsDisp()) return false;
			return true;
		}

		// A view's id (after its parent's where another view of its layout has the same id), with its layout's (the
		// root's) id.
		static string Name(object view)
		{
			object root = view, parent = Up(view);
			for (object v = parent; v != null; v = Up(v)) root = v;
			string id = Id(view), name = id.Length > 0 ? id : "-";
			if (parent != null && parent != root && Id(parent).Length > 0 && Count(root, id) > 1) name = Id(parent) + "/" + name;
			return root != view && Id(root).Length > 0 ? name + " (" + Id(root) + ")" : name;
		}

		static object Up(object view)
		{
			return view is ViewBase ? (object)((ViewBase)view).Parent : ((ViewBase2)view).Parent;
		}

		static string Id(object view)
		{
			return (view is ViewBase ? ((ViewBase)view).ID : ((ViewBase2)view).ID) ?? "";
		}

		static int Count(object view, string id)
		{
			int n = Id(view) == id ? 1 : 0;
			IEnumerable children = view is AbsoluteLayout ? ((AbsoluteLayout)view).GetList : view is AbsoluteView2 ? (IEnumerable)((AbsoluteView2)view).ChildList : null;
			if (children != null) foreach (object child in children) n += Count(child, id);
			return n;
		}

		static string Quote(string s)
		{
			return "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n") + "\"";
		}

		static KeyValuePair<Vector2, string> Item(float x, float y, string line)
		{
			return new KeyValuePair<Vector2, string>(new Vector2(x, y), line);
		}

		// Every object of the game that the running scene's scripts and the game's static fields reach: the texts and
		// touch managers among them are what the screen can show.
		static List<object> Walk()
		{
			List<object> found = new List<object>();
			HashSet<object> seen = new HashSet<object>(new Same());
			Stack<object> todo = new Stack<object>();
			foreach (Type t in GAME.GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				if (typeof(MonoBehaviour).IsAssignableFrom(t)) todo.Push(UnityEngine.Object.FindObjectOfType(t));
				if (PlainInit(t))
					foreach (FieldInfo f in t.GetFields(STATIC))
						if (!f.IsLiteral && Follow(f.FieldType)) todo.Push(f.GetValue(null));
			}
			while (todo.Count > 0)
			{
				object o = todo.Pop();
				if (o == null || !seen.Add(o)) continue;
				Type t = o.GetType();
				if (t.IsArray)
				{
					if (Follow(t.GetElementType())) foreach (object e in (Array)o) todo.Push(e);
					continue;
				}
				if (t.Assembly != GAME && !(t.Namespace ?? "").StartsWith("System.Collections")) continue;
				if (o is TextView || o is TextView2 || o is UICManager || o is Layout2TouchManager || o is LayoutScreen || o is ViewBase2 && ((ViewBase2)o).TouchDelegate != null) found.Add(o);
				for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in Fields(t)) todo.Push(f.GetValue(o));
			}
			return found;
		}

		static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

		static List<FieldInfo> Fields(Type t)
		{
			List<FieldInfo> list;
			if (!s_Fields.TryGetValue(t, out list))
			{
				s_Fields[t] = list = new List<FieldInfo>();
				foreach (FieldInfo f in t.GetFields(ALL)) if (Follow(f.FieldType)) list.Add(f);
			}
			return list;
		}

		static bool Follow(Type t)
		{
			return !t.IsPrimitive && !t.IsEnum && !t.IsPointer && t != typeof(string) && !typeof(Delegate).IsAssignableFrom(t)
				&& !typeof(MemberInfo).IsAssignableFrom(t) && (!typeof(UnityEngine.Object).IsAssignableFrom(t) || typeof(MonoBehaviour).IsAssignableFrom(t));
		}

		class Same : IEqualityComparer<object>
		{
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
		}

		// Reading a static field first runs its type's static initializer if the game has not yet used the type: that
		// of a type whose initializer calls into the game (beyond the type and its nested types) is left unread.
		static readonly Dictionary<short, OpCode> s_OpCodes = new Dictionary<short, OpCode>();

		static bool PlainInit(Type t)
		{
			ConstructorInfo init = t.TypeInitializer;
			if (init == null) return true;
			if (s_OpCodes.Count == 0)
				foreach (FieldInfo f in typeof(OpCodes).GetFields(BindingFlags.Static | BindingFlags.Public)) { OpCode op = (OpCode)f.GetValue(null); s_OpCodes[op.Value] = op; }
			try
			{
				byte[] il = init.GetMethodBody().GetILAsByteArray();
				for (int i = 0; i < il.Length;)
				{
					OpCode op = s_OpCodes[il[i] == 0xFE ? (short)(0xFE00 | il[i + 1]) : (short)il[i]];
					i += op.Size;
					if (op.OperandType == OperandType.InlineMethod)
					{
						Type owner = t.Module.ResolveMethod(BitConverter.ToInt32(il, i)).DeclaringType;
						if (owner.Assembly == GAME && owner != t && owner.DeclaringType != t) return false;
					}
					switch (op.OperandType)
					{
					case OperandType.InlineNone: break;
					case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: i += 1; break;
					case OperandType.InlineVar: i += 2; break;
					case OperandType.InlineI8: case OperandType.InlineR: i += 8; break;
					case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
					default: i += 4; break;
					}
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
