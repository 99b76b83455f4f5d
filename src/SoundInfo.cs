using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Reads a sound entry from JSON: an ID, one or more paths, and a condition tree. The condition is
/// built recursively from and, or and compare nodes into ICondition objects and exposed next to the
/// paths.
/// </summary>
public class SoundInfo
{
	private string id;
	private string[] path;
	private ICondition condition;

	public SoundInfo (SimpleJSON.JSONNode json)
	{
		id = json ["id"].Value;

		LoadPath (json);

		LoadCondition (json);
	}

	public string ID 
	{
		get 
		{
			return id;
		}
	}


	public string[] Path 
	{
		get 
		{
			return path;
		}
	}

	public ICondition Condition 
	{
		get 
		{
			return condition;
		}
	}

	private void LoadPath (SimpleJSON.JSONNode json)
	{
		System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string> ();

		// A path given as a plain string wins. The array branch runs only when that string reads
		// empty, and there blank entries are filtered out, so "a" gives ["a"] and ["a", "", "b"]
		// gives ["a", "b"].
		string single = json ["path"].Value;

		if (single != string.Empty)
		{
			result.Add (single);
		} 
		else
		{
			SimpleJSON.JSONArray multiple = json ["path"].AsArray;

			result.AddRange(multiple.Cast<SimpleJSON.JSONNode>().Select<SimpleJSON.JSONNode, string>(node => node.Value).Where<string>(value => value != string.Empty));
		}

		path = result.ToArray ();
	}

	private void LoadCondition (SimpleJSON.JSONNode json)
	{
		SimpleJSON.JSONNode jsnCondition = json ["condition"];
		string type = jsnCondition ["type"].Value;

		// Only the exact lowercase types and, or and compare are recognized; any other value falls
		// back to a default compare condition, so condition is never left null.
		switch (type)
		{
			case "and":
				condition = LoadAndCondition (jsnCondition);
				break;
			
			case "or":
				condition = LoadOrCondition (jsnCondition);
				break;

			case "compare":
				condition = LoadCompareCondition (jsnCondition);
				break;

			default:
				condition = new CompareCondition (string.Empty, string.Empty, 0);
				break;
		}
	}

	private ICondition LoadAndCondition (SimpleJSON.JSONNode json)
	{
		// In and/or nodes the condition key holds the child array, while in a compare node the
		// same key holds the operator string.
		SimpleJSON.JSONArray jsnCondition = json ["condition"].AsArray;

		int count = jsnCondition.Count;

		AndCondition andCondition = new AndCondition ();

		for (int i = 0; i < count; ++i)
		{
			SimpleJSON.JSONNode jsnSubCondition = jsnCondition [i];
			string type = jsnSubCondition ["type"].Value;

			ICondition subCondition;

			// A child of an unrecognized type is skipped without error, unlike the top level,
			// which substitutes a default; an and node with no recognized children is returned
			// empty.
			switch (type)
			{
				case "and":
					subCondition = LoadAndCondition (jsnSubCondition);
					andCondition.AddCondition (subCondition);
					break;

				case "or":
					subCondition = LoadOrCondition (jsnSubCondition);
					andCondition.AddCondition (subCondition);
					break;

				case "compare":
					subCondition = LoadCompareCondition (jsnSubCondition);
					andCondition.AddCondition (subCondition);
					break;
			}
		}

		return andCondition;
	}

	private ICondition LoadOrCondition (SimpleJSON.JSONNode json)
	{
		SimpleJSON.JSONArray jsnCondition = json ["condition"].AsArray;

		int count = jsnCondition.Count;

		OrCondition orCondition = new OrCondition ();

		for (int i = 0; i < count; ++i)
		{
			SimpleJSON.JSONNode jsnSubCondition = jsnCondition [i];
			string type = jsnSubCondition ["type"].Value;

			ICondition subCondition;

			switch (type)
			{
				case "and":
						subCondition = LoadAndCondition (jsnSubCondition);
						orCondition.AddCondition (subCondition);
					break;

				case "or":
						subCondition = LoadOrCondition (jsnSubCondition);
						orCondition.AddCondition (subCondition);
					break;

				case "compare":
					subCondition = LoadCompareCondition (jsnSubCondition);
					orCondition.AddCondition (subCondition);
					break;
			}
		}

		return orCondition;
	}

	/// <summary>
	/// This reads the item name, operator string and count from the node; how they are compared is
	/// decided inside CompareCondition.
	/// </summary>
	private ICondition LoadCompareCondition (SimpleJSON.JSONNode json)
	{
		string item = json ["item"].Value;
		string condition = json ["condition"].Value;
		int count = json ["count"].AsInt;

		return new CompareCondition (item, condition, count);
	}
}
