// Stand-in for the engine's assets (UnityEngine.Resources, TextAsset, AudioClip, AudioSource,
// AudioListener, Renderer, Material, ParticleSystem): files in the Resources folder beside the
// program. A .prefab file is a GameObject tree in JSON (name, active, layer, localPosition,
// components with their field values, children); any other file is a TextAsset or an AudioClip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>Prints each clip it plays with the volume that reaches the ear.</summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
			// Only a line is printed, with the clip's scale times the listener volume, while
			// Unity's AudioSource plays the sound.
			Console.WriteLine ("sound: " + clip.name + " at volume " + volumeScale * AudioListener.volume);
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		/// <summary>
		/// This is a plain field, so copies made by Instantiate share one Material. Unity's
		/// Renderer.material gives each renderer its own instance on first access.
		/// </summary>
		public Material material;
	}

	public class ParticleSystem : Component
	{
		public void Play ()
		{
			// Prints the object's name and emits nothing, where Unity's ParticleSystem starts
			// emitting.
			Console.WriteLine ("particles: " + gameObject.name);
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object> ();
		static Dictionary<string, string[]> s_files;

		/// <summary>Case-insensitive path without extension; null when no such asset is there.</summary>
		public static T Load<T> (string path) where T : Object
		{
			if (s_files == null) {
				string root = Path.Combine (AppContext.BaseDirectory, "Resources");
				s_files = Directory.GetFiles (root, "*", SearchOption.AllDirectories)
					.GroupBy (f => Path.ChangeExtension (Path.GetRelativePath (root, f), null).Replace ('\\', '/').ToLowerInvariant ())
					.ToDictionary (g => g.Key, g => g.ToArray ());
			}
			string key = typeof (T).Name + ":" + path.ToLowerInvariant ();
			Object asset;
			if (!s_loaded.TryGetValue (key, out asset)) {
				asset = Read (typeof (T), path);
				s_loaded [key] = asset;
			}
			return asset as T;
		}

		static Object Read (Type type, string path)
		{
			string[] files;
			if (!s_files.TryGetValue (path.ToLowerInvariant (), out files)) {
				return null;
			}
			string prefab = files.FirstOrDefault (f => f.EndsWith (".prefab"));
			string other = files.FirstOrDefault (f => !f.EndsWith (".prefab"));
			if (type == typeof (GameObject)) {
				return prefab == null ? null : ReadObject (JsonDocument.Parse (File.ReadAllText (prefab)).RootElement);
			}
			if (type == typeof (TextAsset) && other != null) {
				return new TextAsset { name = Path.GetFileNameWithoutExtension (other), text = File.ReadAllText (other) };
			}
			if (type == typeof (AudioClip) && other != null) {
				return new AudioClip { name = Path.GetFileNameWithoutExtension (other) };
			}
			return null;
		}

		static GameObject ReadObject (JsonElement e)
		{
			GameObject go = new GameObject (e.GetProperty ("name").GetString (), false);
			JsonElement v;
			if (e.TryGetProperty ("active", out v)) {
				go.SetActive (v.GetBoolean ());
			}
			if (e.TryGetProperty ("layer", out v)) {
				go.layer = v.GetInt32 ();
			}
			if (e.TryGetProperty ("localPosition", out v)) {
				go.transform.localPosition = (Vector3)ReadValue (typeof (Vector3), v);
			}
			if (e.TryGetProperty ("components", out v)) {
				foreach (JsonElement c in v.EnumerateArray ()) {
					string typeName = c.GetProperty ("type").GetString ();
					Type t = AppDomain.CurrentDomain.GetAssemblies ().Where (a => !a.IsDynamic).SelectMany (a => a.GetExportedTypes ())
						.First (x => typeof (Component).IsAssignableFrom (x) && (x.Name == typeName || x.FullName == typeName));
					Component component = (Component)ReadValue (t, c);
					go.Attach (component);
				}
			}
			if (e.TryGetProperty ("children", out v)) {
				foreach (JsonElement c in v.EnumerateArray ()) {
					ReadObject (c).transform.parent = go.transform;
				}
			}
			return go;
		}

		static object ReadValue (Type type, JsonElement v)
		{
			if (type == typeof (GameObject)) {
				return ReadObject (v);
			}
			if (type == typeof (Vector3)) {
				float[] f = v.EnumerateArray ().Select (x => x.GetSingle ()).ToArray ();
				return new Vector3 (f [0], f [1], f [2]);
			}
			if (type == typeof (Color)) {
				float[] f = v.EnumerateArray ().Select (x => x.GetSingle ()).ToArray ();
				return new Color (f [0], f [1], f [2], f.Length > 3 ? f [3] : 1);
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof (List<>)) {
				IList list = (IList)Activator.CreateInstance (type);
				foreach (JsonElement x in v.EnumerateArray ()) {
					list.Add (ReadValue (type.GetGenericArguments () [0], x));
				}
				return list;
			}
			if (v.ValueKind != JsonValueKind.Object) {
				return type.IsEnum ? Enum.Parse (type, v.GetString ()) : v.Deserialize (type);
			}
			object result = Activator.CreateInstance (type);
			foreach (JsonProperty p in v.EnumerateObject ()) {
				FieldInfo f = null;
				for (Type t = type; f == null && t != null; t = t.BaseType) {
					f = t.GetField (p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				}
				if (f != null) {
					f.SetValue (result, ReadValue (f.FieldType, p.Value));
				}
			}
			return result;
		}
	}
}
