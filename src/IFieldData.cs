/*
 * Grid size, item lookups keyed by an int instanceID, and a HasAction/GetAction pair for
 * FieldAction.
 */
using UnityEngine;

public interface IFieldData
{
    int GetWidth();
    int GetHeight();

    int GetItemID(int instanceID);
    string GetItemType(int instanceID);
    Sprite GetItemIcon(int instanceID);
    Position GetItemPosition(int instanceID);

    bool HasAction();
    FieldAction GetAction();
}
