/*
 * Events raised on play, on mute, and on volume changes.
 */
using UnityEngine;

public interface ISoundListener
{
	event GameDelegate onPlay;
	event GameDelegate onMute;
	event GameDelegate onVolume;
}
