// Stand-in for the Unity engine: Resources.Load from the files under EngineHost.ResourcesPath, and TextAsset.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly byte[] m_Bytes;

		internal TextAsset(byte[] bytes)
		{
			m_Bytes = bytes;
		}

		public string text => new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true).ReadToEnd();
	}

	public static class Resources
	{
		private static readonly string[] s_TextExtensions = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt", "" };
		private static readonly string[] s_ImageExtensions = { ".png", ".jpg", ".jpeg" };

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		public static Object Load(string path, Type systemTypeInstance)
		{
			string basePath = Path.Combine(EngineHost.ResourcesPath, path.Replace('/', Path.DirectorySeparatorChar));
			string name = Path.GetFileName(path);
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				foreach (string ext in s_TextExtensions)
				{
					if (File.Exists(basePath + ext))
					{
						return new TextAsset(File.ReadAllBytes(basePath + ext)) { name = name };
					}
				}
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(Sprite)))
			{
				foreach (string ext in s_ImageExtensions)
				{
					if (File.Exists(basePath + ext))
					{
						// The image file is only checked for existence, so this Sprite holds no
						// image data, unlike one that Unity loads.
						return new Sprite { name = name };
					}
				}
			}
			return null;
		}
	}
}
