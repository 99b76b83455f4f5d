/*
 * Checks either a single item with a count, or a whole dictionary of item counts.
 */
using System.Collections.Generic;

public interface ICondition
{
    bool Check(string item, int count);
    bool Check(Dictionary<string, int> items);
}
