/*
 * Builds an entry from JSON holding an integer id and a condition tree read from the "condition"
 * member. Nodes of type "and" and "or" hold an array of children, again under "condition". They
 * become AndCondition or OrCondition, with each child added in array order. Nodes of type
 * "compare" hold item, a condition string and count, and become a leaf CompareCondition. The
 * and/or loaders call each other recursively, so nesting depth follows the JSON.
 */
using SimpleJSON;

public class SpecialInfo
{
    private int id;
    private ICondition condition;

    public SpecialInfo(JSONNode json)
    {
        this.id = json["id"].AsInt;
        this.LoadCondition(json);
    }

    public int ID
    {
        get { return id; }
    }

    public ICondition Condition
    {
        get { return condition; }
    }

    private void LoadCondition(JSONNode json)
    {
        JSONNode conditionNode = json["condition"];  
        string type = conditionNode["type"].Value;  
        // Any other type string leaves condition null, and Condition then returns null.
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

    /// <summary>
    /// Example: {"type":"and","condition":[{"type":"compare",...},{"type":"or","condition":[...]}]}
    /// gives an AndCondition whose children are a CompareCondition and an OrCondition.
    /// </summary>
    private ICondition LoadAndCondition(JSONNode json)
    {
        JSONArray conditionArray = json["condition"].AsArray;
        int count = conditionArray.Count;
        AndCondition result = new AndCondition();
        for (int i = 0; i < count; i++)
        {
            JSONNode conditionNode = conditionArray[i];
            string type = conditionNode["type"].Value;
            ICondition condition;
            // A child with an unrecognised type is skipped, so the result can hold fewer children
            // than the array, or none.
            switch (type)
            {
                case "and":
                    {
                        condition = LoadAndCondition(conditionNode);
                        result.AddCondition(condition);
                    } break;
                case "or":
                    {
                        condition = LoadOrCondition(conditionNode);
                        result.AddCondition(condition);
                    } break;
                case "compare":
                    {
                        condition = LoadCompareCondition(conditionNode);
                        result.AddCondition(condition);
                    } break;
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
            ICondition condition;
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
        // Read as a plain string here, whereas in and/or nodes the same member holds the child
        // array.
        string condition = json["condition"].Value;
        int count = json["count"].AsInt;
        return new CompareCondition(item, condition, count);
    }
}
