/*
 * Keeps privacy consent as nothing more than the existence of a marker file, and the options as
 * one OptionsData object written as JSON. Every path goes through PathTo, which creates the folder
 * first.
 */
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Keeps privacy consent and options in files under Application.persistentDataPath.
/// </summary>
public static class SaveSystem {

	/// <summary>
	/// IncludeFields is required because OptionsData has only public fields, which System.Text.Json
	/// otherwise skips, so it would write an empty object.
	/// </summary>
	static JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

	static string PathTo(string file)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		return Path.Combine(Application.persistentDataPath, file);
	}

	public static void SavePrivacy()
	{
		File.WriteAllText(PathTo("privacy.txt"), "accepted");
	}

	public static bool LoadPrivacy()
	{
		return File.Exists(PathTo("privacy.txt"));
	}

	public static void SaveOptions(int numMaterial, float musicVol, float effectsVol)
	{
		OptionsData options = new OptionsData { numMaterial = numMaterial, musicVol = musicVol, effectsVol = effectsVol };
		File.WriteAllText(PathTo("options.json"), JsonSerializer.Serialize(options, json));
	}

	// Null when nothing was saved yet.
	public static OptionsData LoadOptions()
	{
		string path = PathTo("options.json");
		if (!File.Exists(path))
			return null;
		return JsonSerializer.Deserialize<OptionsData>(File.ReadAllText(path), json);
	}
}
