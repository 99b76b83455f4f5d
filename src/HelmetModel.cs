/*
 * A serializable record of helmet state; the constructor creates both lists empty, so a newly
 * constructed instance has non-null lists.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class HelmetModel
{
    public string lastViewedHelmetID;
    public string helmetID;
    public List<string> helmetIDs;
    public List<string> unlockIDs;
    public HelmetModel ()
    {
        helmetIDs = new List<string>();
        unlockIDs = new List<string>();
    }
}
