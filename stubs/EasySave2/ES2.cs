// Small replacement for Easy Save 2: values kept by key in one JSON file under
// Application.persistentDataPath, written at once so that a later run reads them.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES2 {
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	static string FilePath { get { return Path.Combine(Application.persistentDataPath, "ES2.json"); } }

	static JsonObject Read() {
		return File.Exists(FilePath) ? (JsonObject)JsonNode.Parse(File.ReadAllText(FilePath)) : new JsonObject();
	}

	public static void Save<T>(T param, string identifier) {
		JsonObject all = Read();
		all[identifier] = JsonSerializer.SerializeToNode(param, options);
		File.WriteAllText(FilePath, all.ToJsonString());
	}

	public static void Save<T>(List<T> param, string identifier) { Save<List<T>>(param, identifier); }

	public static T Load<T>(string identifier) {
		JsonNode node = Read()[identifier];
		if (node == null) throw new KeyNotFoundException("ES2: no data saved under " + identifier);
		return node.Deserialize<T>(options);
	}

	public static List<T> LoadList<T>(string identifier) { return Load<List<T>>(identifier); }

	public static bool Exists(string identifier) { return Read().ContainsKey(identifier); }
}
