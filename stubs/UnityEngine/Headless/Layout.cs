// Part of the engine stand-in: builds a prefab from its layout under Resources/, as the engine would from the prefab
// asset. A layout is a JSON object with "$type": "GameObject": "components" by type name, each with its serialized
// fields by name, "children" by name, each a layout of its own, and "active": false for an inactive object. A field that
// links to an object of the same prefab holds that object's path from the root ("./A/B", "." for the root); any other
// object field holds a resource path. An object that a layout describes holds just the components it lists; their
// unset serialized fields get blank placeholders, as on any placeholder.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.Headless
{
    internal static class Layout
    {
        [ThreadStatic] static GameObject s_Root;

        internal static GameObject Build(string name, JsonElement json)
        {
            List<KeyValuePair<Component, JsonElement>> made = new List<KeyValuePair<Component, JsonElement>>();
            GameObject root = Create(name, json, null, made);
            GameObject outer = s_Root;
            s_Root = root;
            try
            {
                foreach (KeyValuePair<Component, JsonElement> p in made) JsonFields.Fill(p.Key, p.Value);
            }
            finally { s_Root = outer; }
            foreach (KeyValuePair<Component, JsonElement> p in made) Cloner.FillPlaceholder(p.Key, 0);
            return root;
        }

        static GameObject Create(string name, JsonElement json, Transform parent, List<KeyValuePair<Component, JsonElement>> made)
        {
            GameObject go = new GameObject(name, true, true);
            if ((object)parent != null)
            {
                go.m_Transform.m_Parent = parent;
                parent.m_Children.Add(go.m_Transform);
            }
            JsonElement v;
            if (json.TryGetProperty("active", out v)) go.m_ActiveSelf = v.ValueKind != JsonValueKind.False;
            if (json.TryGetProperty("components", out v))
                foreach (JsonProperty c in v.EnumerateObject())
                {
                    Type type = Resources.FindType(c.Name);
                    Component component = type == typeof(RectTransform) ? go.m_Transform : go.FindComponent(type);
                    // One that an earlier component's [RequireComponent] added is the listed one; any other is added.
                    if ((object)component == null || component.GetType() != type || made.Exists(p => p.Key == component)) component = Engine.AddComponent(go, type);
                    if ((object)component != null) made.Add(new KeyValuePair<Component, JsonElement>(component, c.Value));
                }
            if (json.TryGetProperty("children", out v))
                foreach (JsonProperty c in v.EnumerateObject()) Create(c.Name, c.Value, go.m_Transform, made);
            return go;
        }

        /// <summary>The object of the prefab being built at a "./" path, or null when no prefab is being built or the path is no link.</summary>
        internal static bool TryLink(string path, Type type, out Object found)
        {
            found = null;
            if ((object)s_Root == null || (path != "." && !path.StartsWith("./"))) return false;
            Transform t = path == "." ? s_Root.m_Transform : s_Root.m_Transform.Find(path.Substring(2));
            if ((object)t != null) found = type == typeof(GameObject) || type == typeof(Object) ? t.m_GameObject : t.m_GameObject.FindComponent(type);
            return true;
        }
    }
}
