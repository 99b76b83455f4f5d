/*
 * Serializable save record: the equipped ID, the owned IDs, the IDs marked new and the last viewed
 * ID. The constructor starts both lists empty rather than null.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TransportModel
{
    public string lastViewedTransportID;
    public string transportID;
    public List<string> transportIDs;
    public List<string> unlockIDs;

    public TransportModel()
    {
        transportIDs = new List<string>();
        unlockIDs = new List<string>();
    }
}
