using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace BralaDor.Utils
{
	public static class BralaDorUtils
	{
		private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>
		/// Bounds of every renderer below the transform; zero bounds when there is none.
		/// </summary>
		public static Bounds GetBoundsWithChildrenByRenderer(Transform root)
		{
			Renderer[] renderers = root.GetComponentsInChildren<Renderer>();
			if (renderers.Length == 0)
			{
				return new Bounds(Vector3.zero, Vector3.zero);
			}
			Bounds bounds = renderers[0].bounds;
			foreach (Renderer r in renderers)
			{
				bounds.Encapsulate(r.bounds);
			}
			return bounds;
		}

		/// <summary>
		/// Bounds of the positions of the transform and everything below it.
		/// </summary>
		public static Bounds GetBoundsWithChildrenByPosition(Transform root)
		{
			Bounds bounds = new Bounds(root.position, Vector3.zero);
			foreach (Transform t in root.GetComponentsInChildren<Transform>())
			{
				bounds.Encapsulate(t.position);
			}
			return bounds;
		}

		/// <summary>
		/// Saves the object in a file of its own under the persistent data folder.
		/// </summary>
		public static void SaveData(string key, object obj)
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(GetDataPath(key), obj.GetType().AssemblyQualifiedName + "\n" + JsonSerializer.Serialize(obj, obj.GetType(), jsonOptions));
		}

		/// <summary>
		/// Returns the saved object as its own type, or null when nothing is saved.
		/// </summary>
		public static object LoadData(string key)
		{
			string path = GetDataPath(key);
			if (!File.Exists(path))
			{
				return null;
			}
			string[] data = File.ReadAllText(path).Split('\n', 2);
			return JsonSerializer.Deserialize(data[1], Type.GetType(data[0]), jsonOptions);
		}

		public static void DestroyChildren(GameObject go)
		{
			for (int i = go.transform.childCount - 1; i >= 0; i--)
			{
				UnityEngine.Object.DestroyImmediate(go.transform.GetChild(i).gameObject);
			}
		}

		private static string GetDataPath(string key)
		{
			return Path.Combine(Application.persistentDataPath, key + ".dat");
		}
	}
}
