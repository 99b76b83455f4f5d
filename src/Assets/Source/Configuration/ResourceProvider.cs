/*
 * Reads configuration text from the Resources folder at Config/typeKey, returning an empty string
 * when no TextAsset is found there.
 */
using UnityEngine;

namespace Assets.Source.Configuration
{
	class ResourceProvider
	{
		public bool CanProvide { get { return true; } }

		public string GetConfiguration(string typeKey)
		{
			var result = Resources.Load<TextAsset>($"Config/{typeKey}");
			return result == null
				? string.Empty
				: result.text;
		}
	}
}
