// Stand-in for the engine's serialization: builds prefabs, assets and scene roots from plain JSON and
// deep-copies hierarchies for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Loader
    {
        private static readonly Dictionary<(string, Type), Type> types = new Dictionary<(string, Type), Type>();
        private static bool probed;

        private class Context
        {
            public readonly List<(string path, Type type, Action<object> set)> refs = new List<(string, Type, Action<object>)>();
            public readonly List<(UnityEventBase ev, string spec)> listeners = new List<(UnityEventBase, string)>();

            public void Resolve(Func<string, GameObject> find)
            {
                foreach (var (path, type, set) in refs)
                {
                    GameObject go = find(path);
                    object value = go == null || type == typeof(GameObject) ? go : (object)go.GetComponent(type);
                    if (value == null) Debug.LogWarning("[loader] no " + type.Name + " at path '" + path + "'");
                    set(value);
                }
                foreach (var (ev, spec) in listeners)
                {
                    int colon = spec.LastIndexOf(':'), dot = spec.LastIndexOf('.');
                    GameObject go = find(spec.Substring(0, colon));
                    Type type = FindType(spec.Substring(colon + 1, dot - colon - 1), typeof(Component));
                    Component target = go?.GetComponent(type);
                    if (target == null) Debug.LogWarning("[loader] no listener target for '" + spec + "'");
                    else ev.persistent.Add((target, spec.Substring(dot + 1)));
                }
            }
        }

        private static JsonDocument Parse(string file) => JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });

        /// <summary>An object with "type" is a ScriptableObject asset; anything else is a prefab.</summary>
        internal static Object LoadAsset(string file, string name)
        {
            using JsonDocument doc = Parse(file);
            JsonElement el = doc.RootElement;
            var ctx = new Context();
            if (el.TryGetProperty("type", out JsonElement t))
            {
                ScriptableObject so = ScriptableObject.CreateInstance(FindType(t.GetString(), typeof(ScriptableObject)));
                so.name = name;
                Fill(so, el, ctx, "type");
                ctx.Resolve(p => null);
                return so;
            }
            GameObject root = Build(el, null, ctx, name);
            ctx.Resolve(p => p.Length == 0 ? root : root.transform.Find(p)?.gameObject);
            return root;
        }

        /// <summary>Builds the roots of Scenes/&lt;name&gt;.json; a reference path starts with its root's name.</summary>
        internal static List<GameObject> LoadScene(string name)
        {
            using JsonDocument doc = Parse(Path.Combine(AppContext.BaseDirectory, "Scenes", name + ".json"));
            var ctx = new Context();
            var roots = doc.RootElement.GetProperty("roots").EnumerateArray().Select(e => Build(e, null, ctx, "GameObject")).ToList();
            ctx.Resolve(p =>
            {
                string[] parts = p.Split(new[] { '/' }, 2);
                GameObject r = roots.FirstOrDefault(g => g.name == parts[0]);
                return parts.Length == 1 || r == null ? r : r.transform.Find(parts[1])?.gameObject;
            });
            return roots;
        }

        private static GameObject Build(JsonElement el, Transform parent, Context ctx, string defaultName)
        {
            var comps = el.TryGetProperty("components", out JsonElement c) ? c.EnumerateArray().Select(x => (x, type: FindType(x.GetProperty("type").GetString(), typeof(Component)))).ToList() : new List<(JsonElement x, Type type)>();
            bool rect = el.TryGetProperty("size", out JsonElement size) || comps.Any(x => typeof(UI.Graphic).IsAssignableFrom(x.type) || typeof(UI.Selectable).IsAssignableFrom(x.type));
            var go = new GameObject(el.TryGetProperty("name", out JsonElement n) ? n.GetString() : defaultName, false, rect);
            Transform tf = go.transform;
            if (parent != null) tf.SetParent(parent, false);
            if (el.TryGetProperty("active", out JsonElement a) && !a.GetBoolean()) go.SetActive(false);
            if (el.TryGetProperty("tag", out JsonElement tag))
            {
                go.tag = tag.GetString();
                // An undefined tag only logs a warning here and the loader goes on building,
                // unlike Unity, where assigning a tag that is not defined in the tag list throws.
                if (!LayerMask.Tags.Contains(go.tag)) Debug.LogWarning("[loader] tag '" + go.tag + "' is not defined");
            }
            if (el.TryGetProperty("layer", out JsonElement layer))
            {
                go.layer = LayerMask.NameToLayer(layer.GetString());
                if (go.layer < 0) Debug.LogWarning("[loader] layer '" + layer + "' is not defined");
            }
            if (el.TryGetProperty("position", out JsonElement p)) tf.localPosition = (Vector3)Value(p, typeof(Vector3));
            if (el.TryGetProperty("scale", out JsonElement s)) tf.localScale = (Vector3)Value(s, typeof(Vector3));
            if (rect && size.ValueKind == JsonValueKind.Array) ((RectTransform)tf).sizeDelta = (Vector2)Value(size, typeof(Vector2));
            foreach (var (x, type) in comps)
            {
                if (type == typeof(Transform) || type == typeof(RectTransform)) continue;
                Fill(go.AddComponent(type), x, ctx, "type");
            }
            if (el.TryGetProperty("children", out JsonElement kids))
            {
                foreach (JsonElement k in kids.EnumerateArray())
                {
                    Build(k, tf, ctx, "GameObject");
                }
            }
            return go;
        }

        private static void Fill(object target, JsonElement obj, Context ctx, params string[] skip)
        {
            foreach (JsonProperty prop in obj.EnumerateObject().Where(p => !skip.Contains(p.Name)))
            {
                var (type, set) = Member(target, prop.Name);
                if (type == null) Debug.LogWarning("[loader] " + target.GetType().Name + " has no serialized field '" + prop.Name + "'");
                else Convert(prop.Value, type, ctx, set);
            }
        }

        private static (Type, Action<object>) Member(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null && Cloner.Serialized(f)) return (f.FieldType, v => f.SetValue(target, v));
                PropertyInfo p = t.GetProperty(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
                if (p != null && t.Assembly == typeof(Object).Assembly && p.CanWrite) return (p.PropertyType, v => p.SetValue(target, v));
            }
            return (null, null);
        }

        private static void Convert(JsonElement v, Type t, Context ctx, Action<object> set)
        {
            if (typeof(UnityEventBase).IsAssignableFrom(t))
            {
                var ev = (UnityEventBase)Activator.CreateInstance(t);
                ctx.listeners.AddRange(v.EnumerateArray().Select(x => (ev, x.GetString())));
                set(ev);
            }
            else if (v.ValueKind == JsonValueKind.String && v.GetString().StartsWith("res:")) set(Resources.Load(v.GetString().Substring(4), typeof(Object).IsAssignableFrom(t) ? t : typeof(Object)));
            else if (v.ValueKind == JsonValueKind.String && v.GetString().StartsWith("sprite:")) set(new Sprite { name = v.GetString().Substring(7) });
            else if (v.ValueKind == JsonValueKind.String && v.GetString().StartsWith("clip:")) set(new AudioClip { name = v.GetString().Substring(5) });
            else if (v.ValueKind == JsonValueKind.String && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || t.IsInterface)) ctx.refs.Add((v.GetString(), t, set));
            else if (v.ValueKind == JsonValueKind.Array && Element(t) is Type et)
            {
                int n = v.GetArrayLength();
                IList list = t.IsArray ? Array.CreateInstance(et, n) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < n; i++)
                {
                    int k = i;
                    if (!t.IsArray) list.Add(et.IsValueType ? Activator.CreateInstance(et) : null);
                    Convert(v[i], et, ctx, x => list[k] = x);
                }
                set(list);
            }
            else if (v.ValueKind == JsonValueKind.Object && !t.IsPrimitive)
            {
                object obj = typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.CreateInstance(t) : Activator.CreateInstance(t, true);
                Fill(obj, v, ctx);
                set(obj);
            }
            else set(Value(v, t));
        }

        private static Type Element(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        private static object Value(JsonElement v, Type t)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (t.IsEnum) return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, v.GetInt32()) : Enum.Parse(t, v.GetString());
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(LayerMask)) return (LayerMask)(v.ValueKind == JsonValueKind.Array ? LayerMask.GetMask(v.EnumerateArray().Select(x => x.GetString()).ToArray()) : v.GetInt32());
            if (v.ValueKind == JsonValueKind.Array)
            {
                float[] f = v.EnumerateArray().Select(x => x.GetSingle()).Concat(new float[4]).ToArray();
                if (t == typeof(Vector2)) return new Vector2(f[0], f[1]);
                if (t == typeof(Vector3)) return new Vector3(f[0], f[1], f[2]);
                if (t == typeof(Color)) return new Color(f[0], f[1], f[2], v.GetArrayLength() > 3 ? f[3] : 1);
            }
            if (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) return v.GetBoolean();
            if (v.ValueKind == JsonValueKind.Number) return System.Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
            if (v.ValueKind == JsonValueKind.String) return System.Convert.ChangeType(v.GetString(), t, CultureInfo.InvariantCulture);
            throw new FormatException("[loader] cannot read " + v.GetRawText() + " as " + t.Name);
        }

        /// <summary>A class by short name (or full name) among the loaded assemblies and those beside the program.</summary>
        internal static Type FindType(string name, Type baseType)
        {
            if (types.TryGetValue((name, baseType), out Type found)) return found;
            while (true)
            {
                var hits = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types).Where(t => (t.Name == name || t.FullName == name) && baseType.IsAssignableFrom(t)).Distinct().ToList();
                if (hits.Count > 1) throw new ArgumentException("[loader] type name '" + name + "' is ambiguous: use the full name");
                if (hits.Count == 1) return types[(name, baseType)] = hits[0];
                if (probed) throw new ArgumentException("[loader] no " + baseType.Name + " type named '" + name + "'");
                probed = true;
                foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                {
                    try
                    {
                        AssemblyName an = AssemblyName.GetAssemblyName(dll);
                        if (!AppDomain.CurrentDomain.GetAssemblies().Any(x => x.GetName().Name == an.Name)) Assembly.Load(an);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private static IEnumerable<Type> Types(Assembly a)
        {
            try
            {
                return a.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }

    /// <summary>
    /// Instantiate: copies a hierarchy with its components' serialized fields (public or
    /// [SerializeField]; every field of the stand-in's own types), deep-copying lists, arrays and
    /// [Serializable] classes, and pointing references into the copied hierarchy at the copy.
    /// </summary>
    internal static class Cloner
    {
        private static readonly object Skip = new object();
        private static readonly Type[] bases = { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        internal static bool Serialized(FieldInfo f) => !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
            && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.DeclaringType.Assembly == typeof(Object).Assembly);

        internal static Object Instantiate(Object original, (Vector3 pos, Quaternion rot)? pose)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            // Only a GameObject can be copied by this stub, because a Component or any other
            // Object fails this cast with an InvalidCastException, unlike Unity, whose Instantiate
            // also accepts a Component and returns the matching component on a copy of its whole
            // GameObject.
            var src = (GameObject)original;
            GameObject copy = CopyObject(src, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            if (pose != null)
            {
                copy.transform.localPosition = pose.Value.pos;
                copy.transform.localRotation = pose.Value.rot;
            }
            Engine.Enter(new[] { copy });
            return copy;
        }

        private static GameObject CopyObject(GameObject src, Dictionary<object, object> map)
        {
            Transform st = src.transform;
            var g = new GameObject(src.name, false, st is RectTransform) { tag = src.tag, layer = src.layer };
            Transform gt = g.transform;
            map[src] = g;
            map[st] = gt;
            gt.localPosition = st.localPosition;
            gt.localRotation = st.localRotation;
            gt.localScale = st.localScale;
            if (st is RectTransform sr) ((RectTransform)gt).sizeDelta = sr.sizeDelta;
            if (!src.activeSelf) g.SetActive(false);
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = g;
                g.components.Add(cc);
                if (c is Behaviour b) ((Behaviour)cc).enabled = b.enabled;
                map[c] = cc;
            }
            foreach (Transform child in st.children)
            {
                CopyObject(child.gameObject, map).transform.SetParent(gt, false);
            }
            return g;
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); !bases.Contains(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(Serialized))
                {
                    object v = Copy(f.GetValue(src), map);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }

        private static object Copy(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                // A null field stays null in the copy even when its type is a [Serializable]
                // class, unlike Unity, whose serializer gives such a field a fresh instance, since
                // it has no null for plain serializable classes without SerializeReference.
                case null:
                case string _:
                case ValueType _:
                    return v;
                case Object o:
                    return map.TryGetValue(o, out object c) ? c : o;
                case UnityEventBase ev:
                    var e = (UnityEventBase)Activator.CreateInstance(ev.GetType(), true);
                    e.persistent.AddRange(ev.persistent.Select(p => ((Object)(map.TryGetValue(p.target, out object t) ? t : p.target), p.method)));
                    return e;
                case Array a:
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                    {
                        object x = Copy(a.GetValue(i), map);
                        if (x != Skip) arr.SetValue(x, i);
                    }
                    return arr;
            }
            Type type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object x in (IList)v)
                {
                    object y = Copy(x, map);
                    // A list whose elements can't be copied is still kept here, with null in each
                    // of those slots, unlike Unity, which does not serialize a list of a
                    // non-serializable element type at all, so the clone keeps whatever its field
                    // initializer set.
                    list.Add(y == Skip ? null : y);
                }
                return list;
            }
            if (!type.IsDefined(typeof(SerializableAttribute), false) || v is Delegate || v is IDictionary) return Skip;
            object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(v, copy, map);
            return copy;
        }
    }
}
