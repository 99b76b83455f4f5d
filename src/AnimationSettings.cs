/*
 * Holds three floats read once from a JSON node in the constructor and exposed read-only; nothing
 * is checked or recomputed afterwards.
 */
using SimpleJSON;

public class AnimationSettings
{
	private float delay;
	private float duration;
	private float length;
	
	public AnimationSettings(JSONNode json)
	{
		delay = json["delay"].AsFloat;
		duration = json["duration"].AsFloat;
		length = json["length"].AsFloat;
	}
	
	public float Delay
	{
		get { return delay; }
	}
	public float Duration
	{
		get { return duration; }
	}
	public float Length
	{
		get { return length; }
	}
}
