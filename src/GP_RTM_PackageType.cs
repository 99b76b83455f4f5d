/// <summary>
/// Uses the same numbers as GP_RTM_MessageType, so a cast between the two keeps Reliable matched to
/// RELIABLE.
/// </summary>
public enum GP_RTM_PackageType {
	RELIABLE   = 0,
	UNRELIABLE = 1
}
