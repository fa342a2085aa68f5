using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace BralaDor.Controllers
{
	public class Lang : Singleton<Lang>
	{
		const SystemLanguage defaultLang = SystemLanguage.English;
		[Tooltip("Для автоматического установки языка по системному нужно выбрать Unknown")]
		public SystemLanguage concreteLanguage = SystemLanguage.Unknown;

		static SystemLanguage currentLang;
		static Hashtable textTable;
		static Hashtable textKeys = new Hashtable();

		protected override void Awake()
		{
			base.Awake();
			if (concreteLanguage == SystemLanguage.Unknown)
				LoadSystemLanguage();
			else
				LoadLanguage(concreteLanguage);
		}

		public static SystemLanguage GetCurrentLanguage()
		{
			return currentLang;
		}

		/// <summary>
		/// Включение языка в соответствии с системным языком устройства
		/// </summary>
		/// <returns>True если файл с нужной локализацией найден, False - локализация для устройства не найдена</returns>
		public bool LoadSystemLanguage()
		{
			return LoadLanguage(Application.systemLanguage);
		}

		/// <summary>
		/// Включение языка с определённым именем
		/// </summary>
		/// <param name="name">Имя загружаемого языка, при неудаче подгружается английская локализация</param>
		/// <returns>True если файл с нужной локализацией найден, False - английская локализация</returns>
		public bool LoadLanguage(string name)
		{
			if (string.IsNullOrEmpty(name))
				return LoadLanguage(defaultLang);
			return LoadLanguage(Enum.TryParse(name, out SystemLanguage lang) ? lang : defaultLang);
		}

		/// <summary>
		/// Загрузка нужного языка
		/// </summary>
		/// <param name="lang">SystemLanguage язык в который нужно перейти</param>
		public bool LoadLanguage(SystemLanguage lang)
		{
			currentLang = lang;
			// Resources.Load paths omit the extension, so messages.po is looked up as a TextAsset
			// resource.
			string file = "Languages/" + currentLang + "/messages.po";
			TextAsset textFile = (TextAsset) UnityEngine.Resources.Load(file, typeof(TextAsset));
			if (textFile == null)
			{
				Debug.LogError(file + " file not found.");
				// On failure the English file is loaded instead.
				currentLang = defaultLang;
				if (lang != defaultLang)
					LoadLanguage(defaultLang);
				return false;
			}

			Debug.Log("loading: " + file);

			if (textTable == null) 
				textTable = new Hashtable();
			textTable.Clear();

			StringReader reader = new StringReader(textFile.text);
			string key = null;
			string val = null;
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				if (line.StartsWith("msgid \""))
				{
					// This strips the quotes around the text of a line like msgid "Play".
					key = line.Substring(7, line.Length - 8);
					key = key.Replace("\\n", "\n");
				}
				else if (line.StartsWith("msgstr \""))
				{
					val = line.Substring(8, line.Length - 9);
					val = val.Replace("\\n", "\n");
				}
				else if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(val))
				{
					try
					{
						// A duplicate msgid throws inside Hashtable.Add; it is logged and that
						// pair stays pending until a later line.
						textTable.Add(key, val);
						val = null; key = null;
					}
					catch (Exception e)
					{
						Debug.LogError(e.Message + " - key=" + key + " val=" + val);
					}
				}
			}
			// The last pair is stored at the end of the file when no line follows it.
			if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(val) && !textTable.ContainsKey(key))
				textTable.Add(key, val);
			reader.Close();
            return true;
		}

		/// <summary>
		/// Перевод на текущий язык
		/// </summary>
		/// <param name="key">Текущее слово на языке по умолчанию</param>
		public static string _(string key)
		{
			return GetString(key);
		}

		/// <summary>
		/// Перевод на текущий язык
		/// </summary>
		/// <param name="key">Текущее слово на языке по умолчанию</param>
		/// <param name="param">Строка формата</param>
		public static string _(string key, params object[] param)
		{
			return string.Format(GetString(key), param);
		}

		public static string GetString(string key)
		{
			// Before the singleton exists, keys are returned untranslated.
			if (!s_InstanceExists)
				return key;

			if (!string.IsNullOrEmpty(key) && textTable != null && textTable.ContainsKey(key))
			{
				string translation = (string)textTable[key];
				// An empty translation falls back to the key itself.
				if (translation.Length > 0)
					key = translation;
			}
			return key;
		}

		public static Sprite GetSprite(string fileName)
		{
			string file = "Languages/" + currentLang + "/" + fileName;
			return Resources.Load<Sprite>(file);
		}

		/// <summary>
		/// Перевод всех UI Text текущей сцены
		/// </summary>
		public void TranslateTextFields()
		{
			GameObject[] rootObjects = SceneManager.GetActiveScene().GetRootGameObjects();
			foreach (GameObject obj in rootObjects)
			{
				Text[] texts = obj.GetComponentsInChildren<Text>(true);
				foreach (Text t in texts)
				{
					// A text translated before is looked up by the key it was translated from.
					string key = (string)textKeys[t.text] ?? t.text;
					t.text = GetString(key);
					textKeys[t.text] = key;
				}
			}
		}
	}
}
