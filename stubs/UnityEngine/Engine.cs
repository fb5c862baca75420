// Stand-in for the Unity engine's player loop (stub-only class, no Unity counterpart): the host's
// handle on the engine. It keeps every GameObject, loads scenes through the host's SceneBuilder,
// runs one fixed 1/60 s frame per Step (Awake/OnEnable/Start, FixedUpdate, Update, coroutines,
// animations, LateUpdate, trigger contacts, OnGUI, end of frame, destroys), and sends the
// game's messages by name through reflection as the engine does. No rendering, no physics solver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class ClipInfo
	{
		public float length;
		public List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
	}

	public static class Engine
	{
		/// <summary>
		/// Every Step advances the clock by this fixed sixtieth of a second, whatever real time the
		/// frame took. Unity's frame time follows the real time each frame takes. So Run(1f) here
		/// always means 60 frames.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		// The host's: what builds the named scene, or null where it knows no such scene.
		public static Func<string, Action> SceneBuilder;
		public static Action<string> LogHandler = s => Console.Out.WriteLine(s);
		public static string CurrentScene { get; private set; } = "";
		public static bool QuitRequested { get; private set; }
		public static readonly Dictionary<string, ClipInfo> Clips = new Dictionary<string, ClipInfo>();

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();
		static string pendingScene;
		static bool building, inStep, inEndOfFrame;
		static float fixedAccumulator;

		// ---- host-facing API ----

		public static IEnumerable<GameObject> AllObjects
		{
			get { foreach (GameObject go in objects.ToArray()) if (!go.destroyed) yield return go; }
		}

		public static GameObject FindAny(string name)
		{
			GameObject found = null;
			foreach (GameObject go in objects)
			{
				if (go.destroyed || go.name != name) continue;
				if (go.activeInHierarchy) return go;
				if (found == null) found = go;
			}
			return found;
		}

		public static void Reset()
		{
			foreach (GameObject go in objects) MarkDestroyed(go);
			objects.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			loads.Clear();
			contacts.Clear();
			pendingScene = null;
			building = inStep = inEndOfFrame = false;
			fixedAccumulator = 0f;
			CurrentScene = "";
			QuitRequested = false;
			Clips.Clear();
			Input.ResetState();
			GUI.clicks.Clear();
			Time.ResetState();
			PlayerPrefs.ForgetCache();
			AudioListener.volume = 1f;
			// Each Reset seeds the random generator with a fixed 0, so runs started after Reset
			// draw the same numbers. Unity seeds its generator differently at each start.
			Random.InitState(0);
		}

		public static void LoadScene(string name)
		{
			// As in the engine, a scene that can't be loaded leaves the current one as it is.
			Action build = SceneBuilder != null ? SceneBuilder(name) : null;
			if (build == null)
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: the host knows no such scene");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.dontDestroy && go.transform.parentT == null) DestroyNow(go);
			objects.RemoveAll(g => g.destroyed);
			contacts.Clear();
			CurrentScene = name;
			Time.timeSinceLevelLoadValue = 0f;
			HashSet<GameObject> before = new HashSet<GameObject>(objects);
			building = true;
			try { build(); }
			finally { building = false; }
			List<GameObject> built = objects.FindAll(g => !before.Contains(g));
			foreach (GameObject go in built)
				foreach (MonoBehaviour mb in Behaviours(go))
					if (!mb.awoken && go.activeInHierarchy && !mb.destroyed) { mb.awoken = true; Call(mb, "Awake"); }
			foreach (GameObject go in built)
				foreach (MonoBehaviour mb in Behaviours(go))
					if (mb.awoken && mb.enabledFlag && !mb.onEnabledCalled && go.activeInHierarchy && !mb.destroyed) { mb.onEnabledCalled = true; Call(mb, "OnEnable"); }
			FlushDestroys();
		}

		public static void Step()
		{
			inStep = true;
			try
			{
				Time.Advance(FrameTime);
				Input.BeginFrame();
				FlushDestroys();
				if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
				AdvanceLoads();

				foreach (MonoBehaviour mb in Live())
					if (!mb.started && mb.awoken && Runs(mb)) { mb.started = true; Call(mb, "Start"); }

				fixedAccumulator += Time.deltaTime;
				while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
				{
					fixedAccumulator -= Time.fixedDeltaTime;
					Broadcast("FixedUpdate");
				}
				Broadcast("Update");
				RunCoroutines(false);
				TickComponents();
				Broadcast("LateUpdate");
				// Trigger contacts are found and sent once per frame, after LateUpdate. Unity
				// sends them from the physics step that follows FixedUpdate.
				Triggers();
				// OnGUI runs once per frame here. Unity calls it one or more times per frame, once
				// for each GUI event such as layout and repaint.
				Broadcast("OnGUI");
				inEndOfFrame = true;
				RunCoroutines(true);
				inEndOfFrame = false;
				FlushDestroys();
			}
			finally { inStep = false; inEndOfFrame = false; }
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		public static void Quit()
		{
			foreach (MonoBehaviour mb in Live()) if (mb.awoken) Call(mb, "OnApplicationQuit");
			QuitRequested = true;
		}

		public static void PressKey(KeyCode key) { Input.Queue(key, 0); }
		public static void HoldKey(KeyCode key) { Input.Queue(key, 1); }
		public static void ReleaseKey(KeyCode key) { Input.Queue(key, 2); }
		// Runs a frame whose OnGUI pass finds the GUI.Button of that label pressed (once); false when
		// no button of that label was drawn.
		public static bool ClickGUI(string text) { GUI.clicks.Add(text); Step(); return !GUI.clicks.Remove(text); }

		// ---- scene loading requested by the game ----

		internal static void RequestScene(string name) { pendingScene = name; }
		internal static AsyncOperation RequestSceneAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { sceneName = name };
			loads.Add(op);
			return op;
		}
		static void AdvanceLoads()
		{
			if (loads.Count == 0) return;
			AsyncOperation op = loads[0];
			// The progress is invented: only the first queued load advances, by 0.3 per frame,
			// capped at 0.9. Its progress goes 0.3, 0.6, 0.9, then the scene loads on the fourth
			// call if activation is allowed. Unity's progress follows the real loading work.
			if (op.progressValue < 0.9f) op.progressValue = Math.Min(0.9f, op.progressValue + 0.3f);
			else if (op.allowSceneActivation)
			{
				loads.RemoveAt(0);
				LoadScene(op.sceneName);
				op.progressValue = 1f;
				op.doneFlag = true;
			}
		}

		// ---- objects and their life ----

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<MonoBehaviour> Behaviours(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) yield return mb;
		}

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed) foreach (Component c in go.components) if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
			return list;
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabledFlag && mb.go.activeInHierarchy; }

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Live())
				if (mb.started && Runs(mb) && HasMethod(mb.GetType(), message)) Call(mb, message);
		}

		internal static void ComponentAdded(Component c)
		{
			if (building || !(c is MonoBehaviour mb) || !c.go.activeInHierarchy) return;
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabledFlag && !mb.onEnabledCalled && Runs(mb)) { mb.onEnabledCalled = true; Call(mb, "OnEnable"); }
		}

		static void Subtree(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform t in go.transform.children.ToArray()) Subtree(t.go, into);
		}

		internal static void Activated(GameObject root)
		{
			if (building) return;
			List<GameObject> tree = new List<GameObject>();
			Subtree(root, tree);
			foreach (GameObject go in tree)
				foreach (MonoBehaviour mb in Behaviours(go))
				{
					if (mb.destroyed || !go.activeInHierarchy) continue;
					if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
					if (mb.enabledFlag && !mb.onEnabledCalled && Runs(mb)) { mb.onEnabledCalled = true; Call(mb, "OnEnable"); }
				}
		}

		internal static void Deactivated(GameObject root)
		{
			List<GameObject> tree = new List<GameObject>();
			Subtree(root, tree);
			foreach (GameObject go in tree)
				foreach (MonoBehaviour mb in Behaviours(go))
				{
					if (mb.onEnabledCalled && !go.activeInHierarchy) { mb.onEnabledCalled = false; Call(mb, "OnDisable"); }
					if (!go.activeInHierarchy) StopCoroutines(mb, c => true);
				}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (building || !(b is MonoBehaviour mb) || mb.destroyed || !mb.go.activeInHierarchy) return;
			if (mb.enabledFlag)
			{
				if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
				if (!mb.onEnabledCalled && Runs(mb)) { mb.onEnabledCalled = true; Call(mb, "OnEnable"); }
			}
			else if (mb.onEnabledCalled) { mb.onEnabledCalled = false; Call(mb, "OnDisable"); }
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.timeValue + delay));
		}

		static void FlushDestroys()
		{
			for (int i = 0; i < pendingDestroys.Count; i++)
			{
				if (pendingDestroys[i].Value > Time.timeValue) continue;
				Object o = pendingDestroys[i].Key;
				pendingDestroys.RemoveAt(i--);
				DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject root)
			{
				List<GameObject> tree = new List<GameObject>();
				Subtree(root, tree);
				foreach (GameObject go in tree)
					foreach (MonoBehaviour mb in Behaviours(go))
						if (mb.onEnabledCalled) { mb.onEnabledCalled = false; Call(mb, "OnDisable"); }
				foreach (GameObject go in tree)
					foreach (MonoBehaviour mb in Behaviours(go))
						if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
				if (root.transform.parentT != null) root.transform.parentT.children.Remove(root.transform);
				root.transform.parentT = null;
				foreach (GameObject go in tree) MarkDestroyed(go);
				objects.RemoveAll(g => g.destroyed);
			}
			else if (obj is Component c && !(obj is Transform))
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.onEnabledCalled) { mb.onEnabledCalled = false; Call(mb, "OnDisable"); }
					if (mb.awoken) Call(mb, "OnDestroy");
					Forget(mb);
				}
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb) Forget(mb);
			}
		}

		static void Forget(MonoBehaviour mb)
		{
			StopCoroutines(mb, c => true);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject ?? (original as Component)?.go;
			if (srcRoot == null)
			{
				Object copy = original.CloneShallow();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			bool wasBuilding = building;
			building = true;
			GameObject newRoot;
			try
			{
				newRoot = CloneTree(srcRoot, null, map);
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map);
			}
			finally { building = wasBuilding; }
			newRoot.name = srcRoot.name + "(Clone)";
			Transform rt = newRoot.transform;
			if (parent != null) { rt.parentT = parent; parent.children.Add(rt); }
			if (position.HasValue) rt.position = position.Value;
			if (rotation.HasValue) rt.localRotation = rotation.Value;
			if (newRoot.activeInHierarchy) Activated(newRoot);
			return original is GameObject ? (Object)newRoot : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject dst = new GameObject(src.name);
			map[src] = dst;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.activeFlag = src.activeFlag;
			Transform st = src.transform, dt = dst.transform;
			map[st] = dt;
			dt.localPosition = st.localPosition;
			dt.localRotation = st.localRotation;
			dt.localScale = st.localScale;
			if (parent != null) { dt.parentT = parent; parent.children.Add(dt); }
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = dst;
				dst.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.children) CloneTree(child.go, dt, map);
			return dst;
		}

		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

		// Copies the serialized fields (public or [SerializeField], not [NonSerialized], no delegates) as the engine's clone does.
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			if (src is Behaviour b) ((Behaviour)dst).enabledFlag = b.enabledFlag;
			for (Type t = src.GetType(); t != null && !engineBases.Contains(t) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f)) continue;
					f.SetValue(dst, CloneMember(f.GetValue(src), map, 0));
				}
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static object CloneMember(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || depth > 8) return v;
			if (v is Array arr)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(CloneMember(arr.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) list.Add(CloneMember(e, map, depth + 1));
				return list;
			}
			if (t.IsValueType || !t.IsDefined(typeof(SerializableAttribute), false) || t.GetConstructor(Type.EmptyTypes) == null) return v;
			object d = Activator.CreateInstance(t);
			for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) f.SetValue(d, CloneMember(f.GetValue(v), map, depth + 1));
			return d;
		}

		// ---- messages ----

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			string key = type.FullName + ":" + name + ":" + (arg == null ? "" : arg.GetType().FullName);
			if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
			MethodInfo oneArg = null, noArgs = null;
			for (Type t = type; t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && oneArg == null && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) oneArg = m;
					if (ps.Length == 0 && noArgs == null) noArgs = m;
				}
			MethodInfo found = arg == null ? (noArgs ?? oneArg) : (oneArg ?? noArgs);
			methodCache[key] = found;
			return found;
		}

		static bool HasMethod(Type type, string name) { return FindMethod(type, name, null) != null; }

		// Calls the message on the behaviour if it has it; an IEnumerator result runs as a coroutine.
		internal static bool Call(MonoBehaviour mb, string name) { return Send(mb, name, null); }
		internal static bool Send(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, arg);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { arg } : null);
				if (r is IEnumerator e && !mb.destroyed) StartCoroutine(mb, e, null);
			}
			catch (TargetInvocationException ex) { Debug.LogError(ex.InnerException.ToString()); }
			return true;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			Coroutine co = new Coroutine { owner = owner, root = routine, methodName = methodName };
			if (owner.destroyed || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines) if (c.owner == (object)owner && which(c)) c.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception ex) { Debug.LogError(ex.ToString()); moved = false; co.stack.Clear(); }
				if (co.done) return;
				if (!moved)
				{
					if (co.stack.Count > 0) co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is Coroutine child && child.done) continue;
				co.waitingFor = y;
				co.resumeFrame = Time.frameCountValue + ((inStep && !inEndOfFrame && y is WaitForEndOfFrame) ? 0 : 1);
				if (y is WaitForSeconds ws) co.resumeTime = Time.timeValue + ws.seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.waitingFor;
			if (w is WaitForEndOfFrame) return endOfFrame && Time.frameCountValue >= co.resumeFrame;
			if (endOfFrame) return false;
			if (w is Coroutine child) return child.done;
			if (w is AsyncOperation op) return op.isDone;
			if (Time.frameCountValue < co.resumeFrame) return false;
			if (w is WaitForSeconds) return Time.timeValue >= co.resumeTime;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
				if (Ready(co, endOfFrame)) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- engine components that run per frame (animations, sounds, particles) ----

		static void TickComponents()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is ITicking t && !c.destroyed) t.Tick(Time.deltaTime);
			}
		}

		// ---- trigger contacts ----

		static void Triggers()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in objects)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components) if (c is Collider col && col.enabled && !c.destroyed) all.Add(col);
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// A pair counts when at least one of the two colliders is a trigger and the 2D
					// overlap test passes. Unlike Unity, which needs a Rigidbody on one of the
					// two, no Rigidbody is required here.
					if (a.go == b.go || !(a.isTrigger || b.isTrigger) || !a.Overlaps2D(b)) continue;
					now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (KeyValuePair<Collider, Collider> p in now)
			{
				string msg = contacts.Contains(p) || contacts.Contains(new KeyValuePair<Collider, Collider>(p.Value, p.Key)) ? "OnTriggerStay" : "OnTriggerEnter";
				SendContact(p.Key, p.Value, msg);
			}
			foreach (KeyValuePair<Collider, Collider> p in contacts)
			{
				if (now.Contains(p) || now.Contains(new KeyValuePair<Collider, Collider>(p.Value, p.Key))) continue;
				if (p.Key.destroyed || p.Value.destroyed || !p.Key.go.activeInHierarchy || !p.Value.go.activeInHierarchy || !p.Key.enabled || !p.Value.enabled) continue;
				SendContact(p.Key, p.Value, "OnTriggerExit");
			}
			contacts.Clear();
			foreach (KeyValuePair<Collider, Collider> p in now) contacts.Add(p);
		}

		static void SendContact(Collider a, Collider b, string msg)
		{
			if (!a.destroyed && !b.destroyed) foreach (MonoBehaviour mb in Behaviours(a.go)) if (!mb.destroyed) Send(mb, msg, b);
			if (!a.destroyed && !b.destroyed) foreach (MonoBehaviour mb in Behaviours(b.go)) if (!mb.destroyed) Send(mb, msg, a);
		}

		internal static IEnumerable<Collider> ActiveColliders()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components) if (c is Collider col && col.enabled && !c.destroyed) yield return col;
		}
	}

	// Engine components that advance with the frame (Animation, AudioSource, ParticleSystem).
	internal interface ITicking { void Tick(float deltaTime); }
}
