// Replaces NGUI's Localization: the game's texts by key, read from Resources/Localization.csv (a KEY column, then one column per language code).
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The text table. The file's first row names the languages by the codes the game sets ("KEY,english,...");
/// every further row is a key and its texts in those columns. Setting <see cref="language"/> switches the
/// column and sends "OnLocalize" to every active object, so the localized labels refresh.
/// </summary>
public static class Localization
{
	static string[] mLanguages;
	static Dictionary<string, string[]> mDictionary;
	static string mLanguage;
	static int mColumn;

	/// <summary>
	/// The current language code. Before any is set it is the file's first language. A code the file has
	/// no column for is kept as set (the font and mesh swaps compare it), and its texts come from the
	/// first column.
	/// </summary>
	public static string language
	{
		get
		{
			Load();
			return mLanguage;
		}
		set
		{
			Load();
			if (mLanguage == value)
				return;

			mLanguage = value;
			mColumn = Mathf.Max(Array.IndexOf(mLanguages, value), 0);

			foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
			{
				if (go.transform.parent == null)
					go.BroadcastMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// The text of the key in the current language; the key itself when the table has no such key.
	/// </summary>
	public static string Get(string key)
	{
		Load();
		string[] texts;
		if (mDictionary.TryGetValue(key, out texts) && mColumn < texts.Length)
			return texts[mColumn];
		return key;
	}

	/// <summary>
	/// Forgets the table and the language, so the next use reads the file again (for a host or test
	/// that points Resources at another folder).
	/// </summary>
	public static void Reload()
	{
		mDictionary = null;
		mLanguage = null;
		mColumn = 0;
	}

	static void Load()
	{
		if (mDictionary != null)
			return;

		mDictionary = new Dictionary<string, string[]>();
		mLanguages = new string[0];

		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null)
			return;

		List<string[]> rows = ReadCsv(asset.text);
		if (rows.Count == 0)
			return;

		// The first cell of the header ("KEY") names the key column, the rest the languages.
		mLanguages = new string[rows[0].Length - 1];
		Array.Copy(rows[0], 1, mLanguages, 0, mLanguages.Length);
		if (mLanguage == null && mLanguages.Length > 0)
			mLanguage = mLanguages[0];

		for (int i = 1; i < rows.Count; i++)
		{
			string[] row = rows[i];
			if (string.IsNullOrEmpty(row[0]))
				continue;

			string[] texts = new string[row.Length - 1];
			Array.Copy(row, 1, texts, 0, texts.Length);
			mDictionary[row[0]] = texts;
		}
	}

	/// <summary>
	/// Splits CSV text into rows of fields. A field in double quotes may hold commas and line breaks, and
	/// "" inside it stands for one quote.
	/// </summary>
	static List<string[]> ReadCsv(string text)
	{
		List<string[]> rows = new List<string[]>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;

		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"')
					field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"')
				{
					field.Append('"');
					i++;
				}
				else
					quoted = false;
			}
			else if (c == '"')
				quoted = true;
			else if (c == ',')
			{
				row.Add(field.ToString());
				field.Length = 0;
			}
			else if (c == '\r' || c == '\n')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
					i++;
				row.Add(field.ToString());
				field.Length = 0;
				rows.Add(row.ToArray());
				row.Clear();
			}
			else
				field.Append(c);
		}

		if (field.Length > 0 || row.Count > 0)
		{
			row.Add(field.ToString());
			rows.Add(row.ToArray());
		}
		return rows;
	}
}
