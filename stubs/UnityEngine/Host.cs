// Stand-in for Unity's engine (not Unity): the player loop that the engine runs, driven by the host
// program. The host registers levels and prefabs, sets input, runs frames and resets between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public int frame, step; public double until; }
		internal class Invocation { public MonoBehaviour owner; public string method; public double at; }

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Tuple<Object, float>> destroyQueue = new List<Tuple<Object, float>>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly List<string> levelNames = new List<string>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static readonly Dictionary<Tuple<Type, string, Type>, MethodInfo> methods = new Dictionary<Tuple<Type, string, Type>, MethodInfo>();
		internal static string pendingLevel;
		internal static int frame, fixedStep, deferred;
		internal static double time, fixedTime, realTime;

		/// <summary>While a level is built or an object cloned, Awake and OnEnable wait.</summary>
		internal static bool Deferred { get { return deferred > 0; } }

		/// <summary>Registers a level under its name; its index is the order of registration.</summary>
		public static void RegisterLevel(string name, Action build)
		{
			if (!levels.ContainsKey(name)) levelNames.Add(name);
			levels[name] = build;
		}

		/// <summary>Takes an object built during a level's build out of the scene, as a prefab; with a path,
		/// Resources.Load(path) gives it.</summary>
		public static GameObject Prefab(GameObject prefab, string resourcePath = null)
		{
			foreach (GameObject g in Subtree(prefab)) {
				g.isPrefab = true;
				scene.Remove(g);
			}
			if (resourcePath != null) resources[resourcePath] = prefab;
			return prefab;
		}

		/// <summary>The preferences that PlayerPrefs keeps for this process.</summary>
		public static IDictionary<string, object> Prefs { get { return PlayerPrefs.values; } }

		public static void Key(KeyCode key) { Input.keys.Add(key); }

		/// <summary>Finger 0 at a point in pixels; it stays down until a touch ends.</summary>
		public static void Touch(TouchPhase phase, Vector2 position)
		{
			Input.touches = new[] { new Touch { fingerId = 0, phase = phase, position = position } };
		}

		public static void Run(float seconds) { for (int i = Mathf.RoundToInt(seconds * 60); i > 0; i--) Frame(); }

		/// <summary>One frame of 1/60 s of real time, in Unity's order.</summary>
		public static void Frame()
		{
			frame++;
			realTime += 1 / 60.0;
			Time.deltaTime = Time.timeScale / 60f;
			time += Time.deltaTime;
			foreach (MonoBehaviour b in Scripts()) if (!b.started) { b.started = true; Call(b, "Start"); }
			while (fixedTime + Time.fixedDeltaTime <= time && Time.fixedDeltaTime > 0) {
				fixedTime += Time.fixedDeltaTime;
				fixedStep++;
				float frameDelta = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Send("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Resume(true);
				Time.deltaTime = frameDelta;
			}
			Send("Update");
			Resume(false);
			foreach (Invocation i in invokes.Where(i => i.at <= time).OrderBy(i => i.at).ToList()) {
				invokes.Remove(i);
				if (i.owner != null) Call(i.owner, i.method);
			}
			Send("LateUpdate");
			foreach (var d in destroyQueue.Where(d => d.Item2 <= time).ToList()) {
				destroyQueue.Remove(d);
				Kill(d.Item1);
			}
			Input.NextFrame();
			if (pendingLevel != null) Load();
		}

		/// <summary>Empties the engine: scene, levels, prefabs, preferences, time and input.</summary>
		public static void Reset()
		{
			foreach (GameObject g in scene) {
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			scene.Clear(); routines.Clear(); invokes.Clear(); destroyQueue.Clear(); resources.Clear();
			levels.Clear(); levelNames.Clear(); touching.Clear(); PlayerPrefs.values.Clear();
			pendingLevel = null;
			frame = fixedStep = deferred = 0;
			time = fixedTime = realTime = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Input.acceleration = Vector3.zero;
			Input.touches = new Touch[0];
			Input.keys.Clear();
		}

		static void Load()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in scene.Where(g => g.transform.parent == null).ToList()) Kill(g);
			routines.Clear(); invokes.Clear(); destroyQueue.Clear(); touching.Clear();
			Application.loadedLevelName = name;
			Application.loadedLevel = levelNames.IndexOf(name);
			deferred++;
			try { levels[name](); } finally { deferred--; }
			foreach (GameObject g in scene.ToList()) if (g.activeInHierarchy) foreach (Component c in g.components.ToList()) Wake(c);
		}

		internal static List<GameObject> Subtree(GameObject root)
		{
			var list = new List<GameObject> { root };
			for (int i = 0; i < list.Count; i++) list.AddRange(list[i].transform.children.Select(t => t.gameObject));
			return list;
		}

		static IEnumerable<MonoBehaviour> Scripts()
		{
			return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awake).ToList();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Scripts()) if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, message);
		}

		/// <summary>Awake once, then OnEnable if enabled: what Unity does when a script's object becomes active.</summary>
		internal static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.destroyed) return;
			if (!b.awake) { b.awake = true; Call(b, "Awake"); }
			if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		/// <summary>Runs a change of activity (SetActive, a new parent) and tells the scripts whose object it
		/// turned on or off, parents first.</summary>
		internal static void ChangeActivity(GameObject root, Action change)
		{
			List<GameObject> tree = Subtree(root);
			bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
			change();
			if (root.isPrefab || Deferred) return;
			for (int i = 0; i < tree.Count; i++) {
				if (before[i] == tree[i].activeInHierarchy) continue;
				foreach (Component c in tree[i].components.ToList()) {
					if (before[i]) { if (c is Behaviour b && b.awake && b.enabled) Call(b, "OnDisable"); }
					else Wake(c);
				}
			}
		}

		/// <summary>Calls a script's method by name, private ones included, with or without one argument;
		/// an exception is logged and the frame goes on, as in Unity.</summary>
		internal static void Call(Component target, string name, object arg = null)
		{
			Type type = target.GetType();
			var key = Tuple.Create(type, name, arg == null ? null : arg.GetType());
			if (!methods.TryGetValue(key, out MethodInfo method)) {
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && Accepts(m.GetParameters(), arg));
				methods[key] = method;
			}
			if (method == null) return;
			try { method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		static bool Accepts(ParameterInfo[] p, object arg)
		{
			if (p.Length == 0) return true;
			return p.Length == 1 && (arg == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(arg));
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Step(new Routine { owner = owner, body = body });
			return new Coroutine();
		}

		static void Step(Routine r)
		{
			routines.Remove(r);
			try { if (!r.body.MoveNext()) return; }
			catch (Exception e) { Debug.LogError(e); return; }
			r.wait = r.body.Current;
			r.frame = frame;
			r.step = fixedStep;
			WaitForSeconds w = r.wait as WaitForSeconds;
			r.until = time + (w == null ? 0 : w.seconds);
			routines.Add(r);
		}

		/// <summary>Resumes the coroutines whose wait is over: after a fixed step those waiting for it, after
		/// Update the others (yield null and WaitForSeconds resume no sooner than the next frame).</summary>
		static void Resume(bool fixedPhase)
		{
			foreach (Routine r in routines.ToList()) {
				if (r.owner == null || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				bool ready = r.wait is WaitForFixedUpdate ? fixedPhase && fixedStep > r.step : !fixedPhase && frame > r.frame && time >= r.until;
				if (ready && routines.Contains(r)) Step(r);
			}
		}

		static void Kill(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				if (c is Behaviour b && b.awake && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			List<GameObject> tree = Subtree(go);
			foreach (GameObject g in tree.Where(g => g.activeInHierarchy && !g.isPrefab).ToList())
				foreach (Behaviour b in g.components.OfType<Behaviour>()) if (b.awake && b.enabled) Call(b, "OnDisable");
			go.transform.Attach(null);
			foreach (GameObject g in tree) {
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				scene.Remove(g);
			}
		}

		/// <summary>Instantiate: copies the hierarchy, the transforms and the scripts' public fields; references
		/// into the copied hierarchy point at the copies.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			deferred++;
			GameObject copy;
			try {
				copy = CloneTree(source, map);
				foreach (var pair in map.ToList()) {
					Component from = pair.Key as Component;
					if (from == null) continue;
					foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
						f.SetValue(pair.Value, Remap(f.GetValue(from), map));
					if (from is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
				}
			} finally { deferred--; }
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (!Deferred)
				foreach (GameObject g in Subtree(copy)) if (g.activeInHierarchy) foreach (Component c in g.components.ToList()) Wake(c);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.active = source.active;
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1)) map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children) {
				CloneTree(child.gameObject, map).transform.Attach(copy.transform);
			}
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : value;
			if (value is Array a) {
				Array b = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			if (value is IList list && value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		internal static class Physics
		{
			/// <summary>Moves the bodies by their velocity and tells both objects of each pair of colliders
			/// that starts to overlap (at least one of them with a Rigidbody, not both with the same).</summary>
			internal static void Step(float dt)
			{
				var all = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
				foreach (Rigidbody body in all.OfType<Rigidbody>().Where(b => !b.isKinematic)) {
					if (body.useGravity) body.velocity += new Vector3(0, -9.81f, 0) * dt;
					body.transform.position += body.velocity * dt;
					if (body.angularVelocity.magnitude > 0)
						body.transform.rotation = Quaternion.AngleAxis(body.angularVelocity.magnitude * dt * Mathf.Rad2Deg, body.angularVelocity) * body.transform.rotation;
				}
				var colliders = all.OfType<Collider>().Where(c => c.enabled).ToList();
				var now = new HashSet<Tuple<Collider, Collider>>();
				foreach (Collider a in colliders.Where(c => c.attachedRigidbody != null))
					foreach (Collider b in colliders) {
						var pair = Tuple.Create(a, b);
						if (a.attachedRigidbody == b.attachedRigidbody || now.Contains(Tuple.Create(b, a)) || !a.bounds.Intersects(b.bounds)) continue;
						now.Add(pair);
						if (touching.Contains(pair)) continue;
						if (a.isTrigger || b.isTrigger) {
							a.gameObject.SendMessage("OnTriggerEnter", b);
							b.gameObject.SendMessage("OnTriggerEnter", a);
						} else {
							a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject, collider = b });
							b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject, collider = a });
						}
					}
				touching.Clear();
				touching.UnionWith(now);
			}
		}
	}
}
