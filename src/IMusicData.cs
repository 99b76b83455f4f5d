/*
 * Reads the volume, mute flag and music ID, and returns an AudioClip, either the current one or
 * one by ID.
 */
using UnityEngine;

public interface IMusicData
{
    float GetVolume();
    bool GetMute();
    string GetMusicID();
    AudioClip GetMusic();
    AudioClip GetMusic(string musicID);
}
