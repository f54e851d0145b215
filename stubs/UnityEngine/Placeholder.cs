// Stand-in for the Unity engine: builds a prefab asset from a blank placeholder file (JSON): the
// object tree with names, tags, positions, scales, colliders, renderer sizes, animation clips,
// lights and scripts, whose GameObject fields name an object of the tree by child indices ("0/1").
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	/// <summary>
	/// Builds a prefab from parsed JSON in two passes: node creates the tree, out of the scene,
	/// with its components, and then fields follows each slash-separated child-index path from the
	/// top object and sets the named script field to the object found, so the whole tree must exist
	/// before any path is read.
	/// </summary>
	internal static class Placeholder
	{
		internal static GameObject build(string json)
		{
			JsonObject root = JsonNode.Parse(json).AsObject();
			GameObject top = node(root, null);
			fields(root, top, top);
			return top;
		}

		private static GameObject node(JsonObject n, Transform parent)
		{
			GameObject g = new GameObject((string)n["name"] ?? "placeholder", false);
			g.tag = (string)n["tag"] ?? "Untagged";
			if (parent != null) g.transform.setParentKeepLocal(parent);
			if (n["position"] != null) g.transform.localPosition = vector(n["position"]);
			if (n["scale"] != null) g.transform.localScale = vector(n["scale"]);
			foreach (JsonNode c in n["components"]?.AsArray() ?? new JsonArray())
			{
				string type = (string)c["type"];
				switch (type)
				{
					case "BoxCollider":
						BoxCollider box = g.AddComponent<BoxCollider>();
						box.size = vector(c["size"]);
						if (c["center"] != null) box.center = vector(c["center"]);
						break;
					case "MeshRenderer":
						g.AddComponent<MeshRenderer>().localSize = vector(c["size"]);
						break;
					case "Animation":
						Animation a = g.AddComponent<Animation>();
						foreach (var clip in c["clips"].AsObject()) a.clipLengths[clip.Key] = (float)clip.Value;
						break;
					case "Light":
						g.AddComponent<Light>();
						break;
					default:
						g.AddComponent(findType(type));
						break;
				}
			}
			foreach (JsonNode child in n["children"]?.AsArray() ?? new JsonArray()) node(child.AsObject(), g.transform);
			return g;
		}

		/// <summary>Second pass: script fields that name objects of the tree.</summary>
		private static void fields(JsonObject n, GameObject g, GameObject top)
		{
			foreach (JsonNode c in n["components"]?.AsArray() ?? new JsonArray())
			{
				if (c["fields"] == null) continue;
				Component comp = g.GetComponent((string)c["type"]);
				foreach (var f in c["fields"].AsObject())
				{
					Transform target = top.transform;
					foreach (string i in ((string)f.Value).Split('/', StringSplitOptions.RemoveEmptyEntries)) target = target.GetChild(int.Parse(i));
					comp.GetType().GetField(f.Key).SetValue(comp, target.gameObject);
				}
			}
			JsonArray children = n["children"]?.AsArray() ?? new JsonArray();
			for (int i = 0; i < children.Count; i++) fields(children[i].AsObject(), g.transform.GetChild(i).gameObject, top);
		}

		private static Type findType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
		}

		private static Vector3 vector(JsonNode v)
		{
			JsonArray a = v.AsArray();
			return new Vector3((float)a[0], (float)a[1], (float)a[2]);
		}
	}
}
