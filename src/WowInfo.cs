/*
 * Builds an entry from JSON that pairs a condition tree with a list of effect names. The condition
 * is read the same way as in SpecialInfo. And/or nodes carry a child array under "condition" and
 * become AndCondition or OrCondition, and compare nodes become a leaf CompareCondition. The
 * loaders recurse into each other for nested nodes. Effects are copied from the "effects" array
 * into a string array in the same order.
 */
using SimpleJSON;

public class WowInfo
{
    private ICondition condition;
    private string[] effects;

    public WowInfo(JSONNode json)
    {
        this.LoadCondition(json);
        this.LoadEffects(json);
    }

    public string[] Effects
    {
        get { return effects; }
    }

    public ICondition Condition
    {
        get { return condition; }
    }

    private void LoadCondition(JSONNode json)
    {
        JSONNode conditionNode = json["condition"];
        string type = conditionNode["type"].Value;
        // An unknown top-level type leaves condition null, and Condition then returns null.
        switch (type)
        {
            case "and":
                condition = LoadAndCondition(conditionNode);
                break;
            case "or":
                condition = LoadOrCondition(conditionNode);
                break;
            case "compare":
                condition = LoadCompareCondition(conditionNode);
                break;
        }
    }

    private ICondition LoadAndCondition(JSONNode json)
    {
        JSONArray conditionArray = json["condition"].AsArray;
        int count = conditionArray.Count;
        AndCondition result = new AndCondition();
        for (int i = 0; i < count; i++)
        {
            JSONNode conditionNode = conditionArray[i];
            string type = conditionNode["type"].Value;
            // A child whose type matches no case adds nothing, so the null start value never
            // reaches AddCondition.
            ICondition condition = null;
            switch (type)
            {
                case "and":
                    {
                        condition = LoadAndCondition(conditionNode);
                        result.AddCondition(condition);
                    }
                    break;
                case "or":
                    {
                        condition = LoadOrCondition(conditionNode);
                        result.AddCondition(condition);
                    }
                    break;
                case "compare":
                    {
                        condition = LoadCompareCondition(conditionNode);
                        result.AddCondition(condition);
                    }
                    break;
            }
        }
        return result;
    }

    private ICondition LoadOrCondition(JSONNode json)
    {
        JSONArray conditionArray = json["condition"].AsArray;
        int count = conditionArray.Count;
        OrCondition result = new OrCondition();
        for (int i = 0; i < count; i++)
        {
            JSONNode conditionNode = conditionArray[i];
            string type = conditionNode["type"].Value;
            ICondition condition = null;
            switch (type)
            {
                case "and":
                    {
                        condition = LoadAndCondition(conditionNode);
                        result.AddCondition(condition);
                    }
                    break;
                case "or":
                    {
                        condition = LoadOrCondition(conditionNode);
                        result.AddCondition(condition);
                    }
                    break;
                case "compare":
                    {
                        condition = LoadCompareCondition(conditionNode);
                        result.AddCondition(condition);
                    }
                    break;
            }
        }
        return result;
    }

    private ICondition LoadCompareCondition(JSONNode json)
    {
        string item = json["item"].Value;
        // Read as a string here because a compare node is a leaf; in and/or nodes the same member
        // holds children.
        string condition = json["condition"].Value;
        int count = json["count"].AsInt;
        return new CompareCondition(item, condition, count);
    }

    private void LoadEffects(JSONNode json)
    {
        // Example: ["a","b"] gives Effects of length 2 in that order, and an empty array gives a
        // zero-length array.
        JSONArray effectsArray = json["effects"].AsArray;
        int count = effectsArray.Count;
        this.effects = new string[count];
        for (int i = 0; i < count; i++)
        {
            this.effects[i] = effectsArray[i].Value;
        }
    }
}
