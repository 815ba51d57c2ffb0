// A plain stand-in for the Unity engine: the player loop (lifecycle calls, coroutines, Invoke, animations, destruction, scene loads) and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal bool m_Done;
		internal object m_Wait;
		internal float m_WaitUntil;
		internal int m_LastFrame;
		internal bool m_LastEndOfFrame;
		internal List<Coroutine> m_Waiters = new List<Coroutine>();
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		public bool isDone { get { return m_Done; } }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = 0.02f;
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)Engine.s_Clock.Elapsed.TotalSeconds; } }
		public static float timeSinceLevelLoad { get { return time - Engine.s_LevelLoadTime; } }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	internal static class Engine
	{
		internal static readonly Stopwatch s_Clock = Stopwatch.StartNew();
		internal static float s_LevelLoadTime;
		internal static int s_CreatingAsset;
		internal static bool s_Quit;
		internal static string s_PendingLevel;
		internal static AsyncOperation s_PendingLevelOp;
		internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static readonly List<string> s_SceneOrder = new List<string>();

		static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly HashSet<MonoBehaviour> s_Awoken = new HashSet<MonoBehaviour>(new RefEq());
		static readonly HashSet<MonoBehaviour> s_Started = new HashSet<MonoBehaviour>(new RefEq());
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Object> s_DestroyQueue = new List<Object>();
		class InvokeEntry { public MonoBehaviour owner; public string name; public float due; }
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static double s_LastFrameTime = -1;

		// ---- registry ----
		internal static void Register(GameObject go) { if (!go.m_IsAsset) s_GameObjects.Add(go); }
		internal static List<GameObject> LiveGameObjects() { return s_GameObjects.FindAll(g => !g.m_Destroyed); }

		internal static List<Object> FindObjects(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in LiveGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found;
		}

		// ---- reflection ----
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args && !m.ContainsGenericParameters) { found = m; break; }
			s_Methods[key] = found;
			return found;
		}

		static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		// Calls a method by name with no argument or the one given; false when there is none.
		internal static bool CallByName(Component target, string name, object value)
		{
			MethodInfo m1 = FindMethod(target.GetType(), name, 1), m0 = FindMethod(target.GetType(), name, 0);
			object result;
			if (m1 != null && (value != null || m0 == null)) result = Invoke(target, m1, new[] { value });
			else if (m0 != null) result = Invoke(target, m0, null);
			else return false;
			if (result is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)result, name);
			return true;
		}

		internal static IEnumerator CallForEnumerator(MonoBehaviour target, string name)
		{
			MethodInfo m = FindMethod(target.GetType(), name, 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			return Invoke(target, m, null) as IEnumerator;
		}

		// Lifecycle message with no argument; Start may be a coroutine.
		static void Message(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 0);
			if (m == null) return;
			object r = Invoke(b, m, null);
			// Any lifecycle message that returns an IEnumerator is run as a coroutine here, Awake
			// and Update included. Unity accepts Start as a coroutine but reports a script error
			// for a coroutine Awake or Update and does not run it.
			if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, name);
		}

		// ---- lifecycle ----
		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || c.gameObject.m_IsAsset) return;
			s_Behaviours.Add(b);
			if (c.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (!s_Awoken.Contains(b)) { s_Awoken.Add(b); Message(b, "Awake"); }
			if (b.m_Enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy) Message(b, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool before)
		{
			if (go.m_IsAsset || go.activeInHierarchy == before) return;
			ActiveChangedTree(go, !before);
		}
		static void ActiveChangedTree(GameObject go, bool now)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.m_Destroyed) continue;
				if (now) Wake(b);
				else
				{
					if (b.m_Enabled && s_Awoken.Contains(b)) Message(b, "OnDisable");
					StopCoroutines(b, co => true);
				}
			}
			foreach (Transform t in go.transform.Children())
				if (t.gameObject.m_ActiveSelf) ActiveChangedTree(t.gameObject, now);
		}

		internal static void EnabledChanged(Behaviour bh)
		{
			MonoBehaviour b = bh as MonoBehaviour;
			if (b == null || b.gameObject == null || b.gameObject.m_IsAsset || !b.gameObject.activeInHierarchy || !s_Awoken.Contains(b)) return;
			Message(b, b.m_Enabled ? "OnEnable" : "OnDisable");
		}

		// ---- destruction ----
		internal static void QueueDestroy(Object obj) { if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.Children()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c, active);
				go.transform.Unlink();
				go.m_Destroyed = true;
				s_GameObjects.RemoveAll(g => ReferenceEquals(g, go));
				return;
			}
			Component comp = obj as Component;
			// Destroying a Transform is ignored here without a word. Unity refuses it too, but
			// logs an error saying the game object itself should be destroyed instead.
			if (comp is Transform) return;
			if (comp != null)
			{
				DestroyComponent(comp, comp.gameObject.activeInHierarchy);
				comp.gameObject.m_Components.RemoveAll(c => ReferenceEquals(c, comp));
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !b.m_Destroyed)
			{
				if (s_Awoken.Contains(b))
				{
					if (active && b.m_Enabled) Message(b, "OnDisable");
					Message(b, "OnDestroy");
				}
				StopCoroutines(b, co => true);
				s_Invokes.RemoveAll(e => e.owner == b);
				s_Behaviours.Remove(b);
				s_Awoken.Remove(b);
				s_Started.Remove(b);
			}
			c.m_Destroyed = true;
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(new RefEq());
			GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (srcGo == null)
			{
				Object copy = original.CloneShallow();
				FixReferences(copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject dst = CloneTree(srcGo, map);
			dst.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> kv in new List<KeyValuePair<Object, Object>>(map))
			{
				if (kv.Key is MonoBehaviour) CopySerialized(kv.Key, kv.Value, kv.Key.GetType(), typeof(MonoBehaviour), map, 0);
				else if (kv.Value is Component && !(kv.Value is Transform)) FixReferences(kv.Value, map);
				if (kv.Value is Animation) ((Animation)kv.Value).CopyStates();
			}
			if (!dst.m_IsAsset) WakeTree(dst);
			return map[original];
		}

		class RefEq : IEqualityComparer<Object>
		{
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name, true);
			dst.m_IsAsset = s_CreatingAsset > 0;
			dst.layer = src.layer;
			dst.tag = src.tag;
			dst.m_ActiveSelf = src.m_ActiveSelf;
			Transform tr = new Transform();
			tr.CopyLocal(src.transform);
			dst.SetTransform(tr);
			map[src] = dst;
			map[src.transform] = tr;
			Register(dst);
			foreach (Component c in src.m_Components)
			{
				if (c.m_Destroyed || c is Transform) continue;
				Component n = (Component)c.CloneShallow();
				n.Attach(dst);
				dst.m_Components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.Children())
				CloneTree(child.gameObject, map).transform.SetParentRaw(tr);
			return dst;
		}

		// Points the copy's fields at the copied objects; arrays and collections get their own copies.
		static void FixReferences(Object o, Dictionary<Object, Object> map)
		{
			for (Type t = o.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.FieldType.IsValueType) continue;
					object v = f.GetValue(o);
					if (v == null) continue;
					Object uo = v as Object;
					Object mapped;
					if (uo != null) { if (map.TryGetValue(uo, out mapped)) f.SetValue(o, mapped); continue; }
					Array arr = v as Array;
					if (arr != null)
					{
						Array copy = (Array)arr.Clone();
						if (arr.Rank == 1)
							for (int i = 0; i < copy.Length; i++)
							{
								Object e = copy.GetValue(i) as Object;
								if (e != null && map.TryGetValue(e, out mapped)) copy.SetValue(mapped, i);
							}
						f.SetValue(o, copy);
						continue;
					}
					Type vt = v.GetType();
					if (vt.IsGenericType)
					{
						Type def = vt.GetGenericTypeDefinition();
						if (def == typeof(List<>) || def == typeof(Dictionary<,>) || def == typeof(HashSet<>) || def == typeof(Queue<>))
						{
							object copy = Activator.CreateInstance(vt, v);
							IList list = copy as IList;
							if (list != null)
								for (int i = 0; i < list.Count; i++)
								{
									Object e = list[i] as Object;
									if (e != null && map.TryGetValue(e, out mapped)) list[i] = mapped;
								}
							f.SetValue(o, copy);
						}
					}
				}
		}

		// Unity's rule for a script's copy: only serialized fields come over (public or [SerializeField]; not static, readonly
		// or [NonSerialized]; of a serializable type), by value, with references into the copied tree pointed at the copies.
		static void CopySerialized(object src, object dst, Type type, Type stop, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != stop; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType, true))
						f.SetValue(dst, SerialCopy(f.GetValue(src), f.FieldType, map, depth));
		}

		// Unity objects, primitives, enums, strings, the engine's value types, [Serializable] classes and structs of the
		// game, and one-dimensional arrays and List<T> of those.
		static bool Serializable(Type t, bool collection)
		{
			if (typeof(Object).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (t.IsArray) return collection && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
			if (t.IsGenericType) return collection && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0], false);
			if (t.Assembly == typeof(Object).Assembly) return t.IsValueType;
			return t.Assembly != typeof(object).Assembly && t.IsSerializable && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object SerialCopy(object v, Type t, Dictionary<Object, Object> map, int depth)
		{
			Object uo = v as Object;
			Object mapped;
			// A null field of a serializable class of the game stays null in the copy. Unity's
			// serializer has no null for such custom classes and gives the copy a new default
			// instance.
			if (v == null || t.IsPrimitive || t.IsEnum || v is string) return v;
			if ((object)uo != null) return map.TryGetValue(uo, out mapped) ? mapped : uo;
			if (t.IsArray)
			{
				Array a = (Array)v, copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(SerialCopy(a.GetValue(i), t.GetElementType(), map, depth), i);
				return copy;
			}
			if (t.IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) list.Add(SerialCopy(e, t.GetGenericArguments()[0], map, depth));
				return list;
			}
			if (t.Assembly == typeof(Object).Assembly) return v;
			if (depth >= 7) return null;	// Unity's depth limit for nested serialized classes
			object n = Activator.CreateInstance(t, true);
			CopySerialized(v, n, t, typeof(object), map, depth + 1);
			return n;
		}

		static void WakeTree(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			go.CollectInChildren(list, true);
			foreach (MonoBehaviour b in list) s_Behaviours.Add(b);
			foreach (MonoBehaviour b in list) if (!b.m_Destroyed && b.gameObject.activeInHierarchy) Wake(b);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = name, m_LastFrame = -1 };
			s_Coroutines.Add(co);
			Step(co, false);
			return co;
		}

		static void Step(Coroutine co, bool endOfFrame)
		{
			co.m_LastFrame = Time.frameCount;
			co.m_LastEndOfFrame = endOfFrame;
			while (!co.m_Done)
			{
				bool more;
				try { more = co.m_Routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; }
				if (!more) { Finish(co); return; }
				object cur = co.m_Routine.Current;
				co.m_Wait = cur;
				if (cur is IEnumerator)
				{
					Coroutine child = StartCoroutine(co.m_Owner, (IEnumerator)cur, null);
					co.m_Wait = cur = child;
				}
				Coroutine other = cur as Coroutine;
				if (other != null)
				{
					if (other.m_Done) continue;
					other.m_Waiters.Add(co);
					return;
				}
				if (cur is WaitForSeconds) co.m_WaitUntil = Time.time + ((WaitForSeconds)cur).m_Seconds;
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			co.m_Done = true;
			s_Coroutines.Remove(co);
			foreach (Coroutine w in co.m_Waiters)
				if (!w.m_Done && ReferenceEquals(w.m_Wait, co)) Step(w, false);
			co.m_Waiters.Clear();
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.m_Wait;
			if (w is WaitForEndOfFrame) return endOfFrame && (co.m_LastFrame < Time.frameCount || !co.m_LastEndOfFrame);
			if (endOfFrame || co.m_LastFrame >= Time.frameCount) return false;
			if (w is WaitForSeconds) return Time.time >= co.m_WaitUntil;
			if (w is Coroutine) return ((Coroutine)w).m_Done;	// one that ends is resumed at once by Finish; this is for one stopped
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy) { co.m_Done = true; s_Coroutines.Remove(co); continue; }
				if (Ready(co, endOfFrame)) Step(co, endOfFrame);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
				if (ReferenceEquals(co.m_Owner, owner) && which(co)) { co.m_Done = true; s_Coroutines.Remove(co); }
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour owner, string name, float time)
		{
			s_Invokes.Add(new InvokeEntry { owner = owner, name = name, due = Time.time + time });
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.owner.m_Destroyed) { s_Invokes.Remove(e); continue; }
				if (Time.time < e.due || !s_Invokes.Remove(e)) continue;
				if (!CallByName(e.owner, e.name, null)) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
			}
		}

		// ---- scenes ----
		internal static void RequestLevel(string name, AsyncOperation op)
		{
			if (!s_Scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			s_PendingLevel = name;
			s_PendingLevelOp = op;
		}

		static void LoadPendingLevel()
		{
			string name = s_PendingLevel;
			AsyncOperation op = s_PendingLevelOp;
			s_PendingLevel = null;
			s_PendingLevelOp = null;
			foreach (GameObject go in LiveGameObjects())
				if (go.transform.parent == null && !go.m_DontDestroy) DestroyNow(go);
			Application.s_LoadedLevelName = name;
			s_LevelLoadTime = Time.time;
			try { s_Scenes[name](); }
			catch (Exception e) { Debug.LogException(e); }
			int index = s_SceneOrder.IndexOf(name);
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (!b.m_Destroyed && b.gameObject.activeInHierarchy) CallByName(b, "OnLevelWasLoaded", index);
			if (op != null) op.m_Done = true;
		}

		// ---- the frame ----
		static void EachBehaviour(string message, bool startedOnly)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
			{
				if (b.m_Destroyed || !b.m_Enabled || !b.gameObject.activeInHierarchy) continue;
				if (startedOnly && !s_Started.Contains(b)) continue;
				Message(b, message);
			}
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour b in s_Behaviours.ToArray())
				{
					if (b.m_Destroyed || s_Started.Contains(b) || !s_Awoken.Contains(b) || !b.m_Enabled || !b.gameObject.activeInHierarchy) continue;
					s_Started.Add(b);
					any = true;
					Message(b, "Start");
				}
				if (!any) return;
			}
		}

		internal static void Frame()
		{
			double now = s_Clock.Elapsed.TotalSeconds;
			float real = s_LastFrameTime < 0 ? 0.02f : (float)(now - s_LastFrameTime);
			s_LastFrameTime = now;
			Time.deltaTime = Math.Min(real, 1f / 3f) * Time.timeScale;
			Time.time += Time.deltaTime;

			RunStarts();
			// FixedUpdate runs exactly once per frame here and sees the frame's variable
			// deltaTime. Unity runs it zero or more times per frame at the fixed timestep (0.02
			// seconds by default), and deltaTime inside FixedUpdate is that fixed step.
			EachBehaviour("FixedUpdate", true);
			EachBehaviour("Update", true);
			RunInvokes();
			RunCoroutines(false);
			Animation.AdvanceAll(Time.deltaTime);
			EachBehaviour("LateUpdate", true);
			// A camera's rendering (which draws nothing here) calls OnPostRender on the scripts beside it.
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
			{
				Camera camera = b.m_Destroyed || !s_Started.Contains(b) ? null : b.GetComponent<Camera>();
				if (camera != null && camera.enabled && b.m_Enabled && b.gameObject.activeInHierarchy) Message(b, "OnPostRender");
			}
			// OnGUI is called once per frame here. Unity calls it several times per frame, once
			// for each GUI event, with at least a layout pass and a repaint pass.
			EachBehaviour("OnGUI", true);
			RunCoroutines(true);

			Object[] dying = s_DestroyQueue.ToArray();
			s_DestroyQueue.Clear();
			foreach (Object o in dying) DestroyNow(o);
			if (s_PendingLevel != null) LoadPendingLevel();
			Time.frameCount++;
		}

		internal static int Run(int maxFrames)
		{
			s_Quit = false;
			int frames = 0;
			while (frames < maxFrames && !s_Quit)
			{
				double start = s_Clock.Elapsed.TotalSeconds;
				Frame();
				frames++;
				int fps = Application.targetFrameRate;
				if (fps > 0)
				{
					double wait = 1.0 / fps - (s_Clock.Elapsed.TotalSeconds - start);
					if (wait > 0) System.Threading.Thread.Sleep((int)(wait * 1000));
				}
			}
			if (s_Quit)
			{
				foreach (MonoBehaviour b in s_Behaviours.ToArray())
					if (!b.m_Destroyed) CallByName(b, "OnApplicationQuit", null);
				PlayerPrefs.Save();
			}
			return frames;
		}
	}
}
