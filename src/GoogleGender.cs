using UnityEngine;


/// <summary>
/// Unknown is 0, so an unset value reads as unknown.
/// </summary>
public enum GoogleGender{

	//The user's gender is unknown.
	Unknown = 0,

	//The user's gender is male.
	Male = 1, 

	//The user's gender is female.
	Female = 2
}
