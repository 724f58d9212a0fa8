// Builds what a scene holds: the objects the scripts look up, a script on an object with its fields
// given objects, and the bar items of a stage.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
	/// <summary>Loads the scene afresh, with nothing saved.</summary>
	public static void Load(string name)
	{
		SceneManager.LoadScene(name);
		PlayerPrefs.DeleteAll();
	}

	public static GameObject Obj(string name, bool active = true, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		return go;
	}

	/// <summary>name1 to nameN, hidden.</summary>
	public static GameObject[] Objs(string name, int count, bool active = false)
	{
		return Enumerable.Range(1, count).Select(i => Obj(name + i, active)).ToArray();
	}

	/// <summary>
	/// The script on an inactive object; its object fields given objects under it named as the fields
	/// (shown where named in active), its engine and widget fields given those components, its sprite
	/// fields sprites; then setup, then the object activated, as a scene load does.
	/// </summary>
	public static T Add<T>(string active = "", Action<T> setup = null) where T : MonoBehaviour, new()
	{
		GameObject go = Obj(typeof(T).Name, false);
		T script = go.AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields())
		{
			if (field.FieldType == typeof(GameObject))
			{
				field.SetValue(script, Obj(field.Name, active.Split(' ').Contains(field.Name), go));
			}
			else if (field.FieldType == typeof(Sprite))
			{
				field.SetValue(script, new Sprite());
			}
			else if (field.FieldType.IsSubclassOf(typeof(Component)) && field.FieldType.Assembly == typeof(Sprite).Assembly)
			{
				MethodInfo add = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType);
				field.SetValue(script, add.Invoke(Obj(field.Name, true, go), null));
			}
		}
		setup?.Invoke(script);
		go.SetActive(true);
		return script;
	}

	/// <summary>A stage scene: "Song", the item sound, "UI Root" with its StageManager, and the stage's script.</summary>
	public static T Stage<T>(string scene, int stage, string active = "", Action<T> setup = null) where T : MonoBehaviour, new()
	{
		Load(scene);
		Obj("Song").AddComponent<AudioSource>();
		Obj("Sound_GetItem").AddComponent<AudioSource>();
		Add<StageManager>("GamePanel", manager =>
		{
			manager.gameObject.name = "UI Root";
			manager.stage = stage;
			Obj("MenuButton", true, manager.gameObject);
			Obj("MapButton", true, manager.gameObject).AddComponent<UIButton>();
		});
		return Add(active, setup);
	}

	public static StageManager Manager
	{
		get { return GameObject.Find("UI Root").GetComponent<StageManager>(); }
	}

	/// <summary>Makes the stage's hidden item object a bar item: tagged "Item", its target a box in the middle of the screen.</summary>
	public static Item Item(GameObject slot, Action<Item> setup)
	{
		Item item = slot.AddComponent<Item>();
		slot.tag = "Item";
		item.HitObject = Obj("Target");
		item.HitObject.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 0f);
		setup(item);
		return item;
	}

	/// <summary>Drags the item and drops it at x on the screen's middle row, by default on its target.</summary>
	public static void Drop(Item item, float x = 540f)
	{
		item.OnDrag();
		Input.mousePosition = new Vector3(x, 960f, 0f);
		Engine.Frame(Engine.Step);
		item.CancelDrag();
	}

	/// <summary>Picks the item with the stage's handler and, once it has taken its slot, drops it on its target.</summary>
	public static void PickAndDrop(Item item, Action pick)
	{
		pick();
		Engine.Frame(Engine.Step);
		Drop(item);
	}

	/// <summary>The clear panel shows and the stage's number is saved.</summary>
	public static void Cleared(GameObject clearPanel, int stage)
	{
		Assert.True(clearPanel.activeSelf);
		Assert.Equal(stage, PlayerPrefs.GetInt("clear_stage", 0));
	}
}
