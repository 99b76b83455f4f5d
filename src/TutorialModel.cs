/*
 * Serializable tutorial state: the current step ID, the queue of pending step IDs, and the IDs of
 * missions whose tutorials are done. Both collections start empty.
 */
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class TutorialModel
{
	
	public int tutorialID;
    public Queue<int> tutorial;
    public List<string> missionIDs;

    public TutorialModel()
    {
        tutorial = new Queue<int>();
        missionIDs = new List<string>();
    }

}
