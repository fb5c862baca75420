// The host's inspector, in its plainest form: every reference that a scene's component leaves unset
// gets what the engine's serializer or a blank scene object would give it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
	public static class Fill
	{
		const int MaxDepth = 2;
		static readonly Assembly game = typeof(GameManager).Assembly;

		// Fills the components of the given roots (inactive ones too). An unset GameObject, Transform or
		// component field gets a blank child named after the field (with that component), an unset
		// array or list an empty one, each null slot of a sized one a blank named field_i, an unset
		// [Serializable] class a new instance, a null string "". Singletons, the camera and a game type
		// that the scene holds once get that one object; `prefabs` gives GameObject fields by name.
		// Blank game components get their own fields filled too, down to MaxDepth.
		public static void Scene(IEnumerable<GameObject> roots, Dictionary<string, GameObject> prefabs)
		{
			List<Component> handMade = new List<Component>();
			foreach (GameObject root in roots) handMade.AddRange(root.GetComponentsInChildren<Component>(true));
			Queue<KeyValuePair<Component, int>> todo = new Queue<KeyValuePair<Component, int>>();
			foreach (Component c in handMade) todo.Enqueue(new KeyValuePair<Component, int>(c, 0));
			while (todo.Count > 0)
			{
				KeyValuePair<Component, int> item = todo.Dequeue();
				new Filler { handMade = handMade, prefabs = prefabs, todo = todo, depth = item.Value, owner = item.Key }.Object(item.Key);
			}
		}

		class Filler
		{
			public List<Component> handMade;
			public Dictionary<string, GameObject> prefabs;
			public Queue<KeyValuePair<Component, int>> todo;
			public int depth;
			public Component owner;

			public void Object(object target)
			{
				bool isGame = target.GetType().Assembly == game || !(target is Component);
				for (Type t = target.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(HideInInspector), true)) continue;
						if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
						// Engine and plug-in components: only their state objects (onStateGO and the like).
						if (!isGame && !(f.FieldType == typeof(GameObject) && f.Name.EndsWith("GO"))) continue;
						// A link to the own kind (a selector's neighbours) stays unset, as the navigation expects;
						// so do the navigation's current and saved selections.
						if (target is Component && f.FieldType.IsAssignableFrom(target.GetType())) continue;
						if (target is UIControllerManager && typeof(Object).IsAssignableFrom(f.FieldType)) continue;
						// The players are the ones the host sets: a one-player scene has no player two.
						if (f.FieldType == typeof(HarryController)) continue;
						Field(target, f);
					}
			}

			void Field(object target, FieldInfo f)
			{
				Type type = f.FieldType;
				object value = f.GetValue(target);
				if (type == typeof(string)) { if (value == null) f.SetValue(target, ""); return; }
				if (type.IsValueType || type.IsPointer) return;
				if (type.IsArray)
				{
					Type e = type.GetElementType();
					Array arr = (Array)value ?? Array.CreateInstance(e, 0);
					for (int i = 0; i < arr.Length; i++) arr.SetValue(Slot(e, arr.GetValue(i), f.Name + "_" + i), i);
					f.SetValue(target, arr);
					return;
				}
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				{
					IList list = (IList)value ?? (IList)Activator.CreateInstance(type);
					Type e = type.GetGenericArguments()[0];
					for (int i = 0; i < list.Count; i++) list[i] = Slot(e, list[i], f.Name + "_" + i);
					f.SetValue(target, list);
					return;
				}
				f.SetValue(target, Slot(type, value, f.Name));
			}

			object Slot(Type type, object value, string name)
			{
				if (typeof(Object).IsAssignableFrom(type))
					return (Object)value != null ? value : Make(type, name);
				if (type.IsValueType || type == typeof(string) || type.IsAbstract || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
				if (value == null)
				{
					if (type.GetConstructor(Type.EmptyTypes) == null) return null;
					value = Activator.CreateInstance(type);
				}
				Object(value);
				return value;
			}

			Object Make(Type type, string name)
			{
				if (type == typeof(GameObject) && prefabs != null && prefabs.TryGetValue(name, out GameObject prefab)) return prefab;
				Object shared = Shared(type);
				if (shared != null) return shared;
				if (type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || typeof(FSM_GameState).IsAssignableFrom(type)) return null;
				if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return type == typeof(TextAsset) ? new TextAsset("") : null;
				GameObject go = new GameObject(name);
				go.transform.SetParent(owner.transform, false);
				if (type == typeof(GameObject)) return go;
				if (type == typeof(Transform)) return go.transform;
				// An animator draws a sprite; a selector sits on a button.
				if (typeof(tk2dSpriteAnimator).IsAssignableFrom(type)) go.AddComponent<tk2dSprite>();
				if (typeof(UIControllerSelector).IsAssignableFrom(type)) go.AddComponent<tk2dUIItem>();
				Component c = go.AddComponent(type);
				if (depth < MaxDepth)
					foreach (Component added in go.GetComponents<Component>())
						if (!(added is Transform)) todo.Enqueue(new KeyValuePair<Component, int>(added, depth + 1));
				return c;
			}

			// The one object of that type that a field of the scene means: a singleton, or the camera,
			// or a game type the scene holds once.
			Object Shared(Type type)
			{
				if (!typeof(Component).IsAssignableFrom(type)) return null;
				List<Component> found = handMade.FindAll(c => c != null && type.IsInstanceOfType(c));
				bool singleton = type.GetProperty("Instance", BindingFlags.Static | BindingFlags.Public) != null || type.GetField("Instance", BindingFlags.Static | BindingFlags.Public) != null;
				if (found.Count > 0 && (singleton || (found.Count == 1 && (type.Assembly == game || type == typeof(Camera)) && !typeof(UIControllerSelector).IsAssignableFrom(type))))
					return found[0];
				if (!singleton) return null;
				object inst = type.GetProperty("Instance", BindingFlags.Static | BindingFlags.Public)?.GetValue(null) ?? type.GetField("Instance", BindingFlags.Static | BindingFlags.Public)?.GetValue(null);
				return inst is Object o && o != null ? o : null;
			}
		}
	}
}
