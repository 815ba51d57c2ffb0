// The start (host's part): the root objects that Unity's scenes held, registered with the engine stand-in under the
// names of SceneDef.m_SceneTbl, and the Resources prefabs that SystemManager's village/battle fast swap instantiates.
using System;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public static class Scenes
	{
		// What the fast swap creates and the code looks for (by name, Camera.main or FindObjectOfType); the scene script last,
		// as its Awake finds the others.
		static readonly string[] VILLAGE = { "Main Camera", "EquipCharaCamera", "ObjSceneVillage" };
		static readonly string[] BATTLE = { "BillboardRenderer", "Main Camera", "Main Camera 2", "ObjSceneBattle" };

		public static void RegisterAll()
		{
			// In SceneDef.eSceneId order.
			Action[] roots =
			{
				StartUp,
				// TitleSound puts its AudioSources on "Main Camera".
				() => Wake(CameraObj("Main Camera"), Obj("ObjSceneTitle", go => go.AddComponent<TitleScene>())),
				// TutorialIntroMain turns on the Animator of "Main Camera".
				() => Wake(Obj("Main Camera", go => { go.tag = "MainCamera"; go.AddComponent<Camera>(); go.AddComponent<Animator>(); }),
					Obj("ObjSceneTutorialIntro", go => go.AddComponent<TutorialIntroScene>())),
				() => Wake(Array.ConvertAll(VILLAGE, Village)),
				() => Wake(Array.ConvertAll(BATTLE, Battle)),
				() => Wake(Obj("ObjSceneErrorPage", go => go.AddComponent<ErrorPageScene>())),
			};
			for (int i = 0; i < SceneDef.m_SceneTbl.Length; i++)
			{
				string name = SceneDef.m_SceneTbl[i].m_Name;
				Action create = roots[i];
				Application.RegisterScene(name, () => { Debug.Log("Player: frame " + Time.frameCount + ", loading level " + name); create(); });
			}
			foreach (string name in VILLAGE) Resources.RegisterPrefab("LoadLevel/Village/" + name, () => Wake(Village(name))[0]);
			foreach (string name in BATTLE) Resources.RegisterPrefab("LoadLevel/Battle/" + name, () => Wake(Battle(name))[0]);
			// The Resources prefab that ComImageLoad.MakeInstance copies for each image download (banners, event pictures).
			Resources.RegisterPrefab("Script/preImageLoad", () => Wake(Obj("preImageLoad", go => go.AddComponent<ComImageLoad>()))[0]);
		}

		// SystemManager first: every scene script's Awake asks for SystemManager.Instance. StartUpScene before ComUpdate,
		// so that its Start loads the keys before ComUpdate.Start uses them.
		static void StartUp()
		{
			Wake(Obj("SystemManager", go =>
			{
				SystemManager sm = go.AddComponent<SystemManager>();
				sm.m_URLRequestManager = Prefab("URLRequestManager", p => p.AddComponent<URLRequestManager>());
				sm.m_TouchManager = Prefab("TouchManager", p => p.AddComponent<TouchManager>());
				sm.m_ResourceManager = Prefab("ResourceManager", p => p.AddComponent<ResourceManager>());
				sm.m_AssetBundleManager = Prefab("AssetBundleManager", p => p.AddComponent<AssetBundleManager>());
				sm.m_Render2DManager = Prefab("Render2DManager", p => p.AddComponent<Render2DManager>().m_Prefab =
					Prefab("Render2D", r => { r.AddComponent<Camera>(); r.AddComponent<GUILayer>(); r.AddComponent<Render2D>(); }).GetComponent<Render2D>());
				sm.m_Fader = Prefab("Fader", p => p.AddComponent<Fader>());
				Set(sm, "m_FontPrefab_Impl", Prefab("FontPrefab", FontPrefab));
				Set(sm, "m_ShadowFontPrefab_Impl", Prefab("ShadowFontPrefab", FontPrefab));
				// The CRIWARE stand-in's Create takes the objects and needs nothing on them.
				sm.m_CriErrorHandler = Prefab("CriWareErrorHandler", p => { });
				sm.m_CriInitializer = Prefab("CriWareInitializer", p => { });
			}),
			Obj("ObjSceneStartUp", go => go.AddComponent<StartUpScene>()),
			// SysSound finds this object by name and puts its AudioSources on it.
			Obj("ObjComUpdate", go => go.AddComponent<ComUpdate>().m_ComDispIcon = Prefab("ComDispIcon", p =>
			{
				ComDispIcon icon = p.AddComponent<ComDispIcon>();
				icon.m_LoadingIcon = Child(p, "LoadingIcon");
				icon.m_ConnectIcon = Child(p, "ConnectIcon");
			})));
		}

		static GameObject Village(string name)
		{
			if (name == "ObjSceneVillage") return Obj(name, go => go.AddComponent<VillageScene>());
			return CameraObj(name);
		}

		static GameObject Battle(string name)
		{
			switch (name)
			{
			case "ObjSceneBattle": return Obj(name, go => go.AddComponent<BattleScene>());
			// BattleBillboardModel finds it by type and puts its HP, damage and third billboards on materials 0 to 2 (blank
			// here); the scene's prefab array is empty, not null.
			case "BillboardRenderer":
				return Obj(name, go =>
				{
					BillboardModelRenderer r = go.AddComponent<BillboardModelRenderer>();
					Set(r, "m_basePrefab", new GameObject[0]);
					Set(r, "m_material", Array.ConvertAll(new int[3], i => new Material(Shader.Find("Unlit/Transparent"))));
				});
			}
			return CameraObj(name);
		}

		static GameObject CameraObj(string name)
		{
			return Obj(name, go => { if (name == "Main Camera") go.tag = "MainCamera"; go.AddComponent<Camera>(); });
		}

		// FontObject.PoolItem reads the prefab's GUIText and FontObject.m_FontA, and puts the font's material on each copy.
		static void FontPrefab(GameObject go)
		{
			Font font = new Font { name = go.name, material = new Material(Shader.Find("GUI/Text Shader")) };
			GUIText text = go.AddComponent<GUIText>();
			text.font = font;
			text.material = font.material;
			go.AddComponent<FontObject>().m_FontA = font;
		}

		// As a scene or prefab holds an object: its components and serialized fields are in place before any of them wakes.
		static GameObject Obj(string name, Action<GameObject> fill)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			fill(go);
			return go;
		}

		// A scene's roots all exist before the first wakes; they wake in this order.
		static GameObject[] Wake(params GameObject[] roots)
		{
			foreach (GameObject go in roots) go.SetActive(true);
			return roots;
		}

		// A prefab that a scene object's field names: the engine stand-in keeps what a Resources prefab factory builds
		// out of the scene (not awake, not found), as Unity keeps prefab assets.
		static GameObject Prefab(string name, Action<GameObject> fill)
		{
			string path = "StartUp/" + name;
			Resources.RegisterPrefab(path, () => Wake(Obj(name, fill))[0]);
			return (GameObject)Resources.Load(path);
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}

		// A private [SerializeField] field.
		static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}
	}
}
