/*
 * Lets UI events play a sound by id through the injected sound command.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class UISound : View {

  [Inject]
  public ISoundCommand SoundCommand { get; set; }

  public void PlaySound(string id) {
    SoundCommand.Play(id);
  }
}
