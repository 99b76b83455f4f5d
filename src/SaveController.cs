using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// Keeps each model as JSON in PlayerPrefs under its key. A [Serializable] model is written field
/// by field, private and readonly ones included, as Unity's serializer would.
/// </summary>
public class SaveController : ISaveCommand
{
	private static readonly JsonSerializerSettings settings = new JsonSerializerSettings {
		ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = false },
		ObjectCreationHandling = ObjectCreationHandling.Replace,
	};

	public void Save<T> (string key, T value) {
		PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value, settings));
		PlayerPrefs.Save();
	}

	public bool Load<T> (string key, out T value) {
		if (!PlayerPrefs.HasKey(key)) {
			value = default(T);
			return false;
		}

		value = JsonConvert.DeserializeObject<T>(PlayerPrefs.GetString(key), settings);
		return true;
	}
}
