/*
 * Tutorial lookups by integer ID, lists of tutorial IDs for a mission, and presence checks, either
 * overall or for one mission.
 */
using System.Collections.Generic;

public interface ITutorialData
{
	TutorialView GetTutorialView (int tutorialID);
	string GetMission (int tutorialID);
	int GetTutorialID ();
	List<int> GetTutorialIDs (string missionID);
	bool HasTutorial ();
	bool ContainsTutorial ();
	bool ContainsTutorial (string missionID);
}
