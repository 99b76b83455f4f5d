/*
 * Maps tutorial IDs to their loaded views; TutorialController fills it once when it is
 * constructed.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialRegistry
{

    public Dictionary<int, TutorialView> tutorials;

    public TutorialRegistry()
    {
        tutorials = new Dictionary<int, TutorialView>();
    }

}
