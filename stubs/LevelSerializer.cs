// Stand-in for the LevelSerializer save asset: the saved games per player, kept in PlayerPrefs,
// and LoadSavedLevel, which restores the level a save's Data names (no object state is stored).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[AttributeUsage(AttributeTargets.Class)]
public class SerializeAll : Attribute { }

public class SaveEntry
{
	// The level this save restores.
	public string Data;
}

// A dictionary whose indexer makes an empty entry for a missing key.
public class Lookup<TKey, TValue> : Dictionary<TKey, TValue> where TValue : new()
{
	public new TValue this[TKey key]
	{
		get
		{
			TValue value;
			if (!TryGetValue(key, out value)) base[key] = value = new TValue();
			return value;
		}
	}
}

public static class LevelSerializer
{
	const string Key = "_Save_Game_Data_";
	public static bool IsDeserializing;
	public static string PlayerName = "";
	public static readonly Lookup<string, List<SaveEntry>> SavedGames = new Lookup<string, List<SaveEntry>>();

	static LevelSerializer()
	{
		foreach (var line in PlayerPrefs.GetString(Key).Split('\n').Where(l => l.Contains('\t')))
			SavedGames[line.Split('\t')[0]].Add(new SaveEntry { Data = line.Split('\t')[1] });
	}

	public static void SaveDataToPlayerPrefs()
	{
		PlayerPrefs.SetString(Key, string.Join("\n", SavedGames.SelectMany(p => p.Value.Select(s => p.Key + "\t" + s.Data))));
	}

	// The level loads at the end of the frame and its objects start with IsDeserializing set. At
	// the end of that first frame the objects are restored as the level was saved (as built, on
	// or off), sent OnDeserialized, and the flag clears.
	public static void LoadSavedLevel(string data)
	{
		IsDeserializing = true;
		Engine.Later(0, () =>
		{
			Engine.LoadLevel(data);
			var saved = Engine.objects.ToDictionary(o => o, o => o.activeSelf);
			Engine.Later(0, () =>
			{
				foreach (var pair in saved.Where(p => p.Key)) pair.Key.SetActive(pair.Value);
				foreach (var go in Engine.objects.Where(o => o.activeInHierarchy).ToList())
					Engine.Send(go, "OnDeserialized", false, null, false);
				IsDeserializing = false;
			});
		});
	}
}
