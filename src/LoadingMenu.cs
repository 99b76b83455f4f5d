/*
 * Shows the loading screen whenever a game starts or is revived. It takes the screen exclusively,
 * plays the model animation on display, and after a serialized delay switches exclusively to the
 * game menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using strange.extensions.pool.impl;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;

public class LoadingMenu : Menu
{
    /// <summary>
    /// Measured in seconds of scaled time, since LoadingRoutine waits with WaitForSeconds.
    /// </summary>
    [SerializeField]
    private float delay;

    [SerializeField]
    private Animation modelAnimation;

    [Inject]
    public IGameListener GameListener { get; set; }

    public override MenuState State { get { return MenuState.Loading; } }

    [PostConstruct]
    public void PostConstruct()
    {
        Listen();
    }

    protected override void OnDisplay()
    {
        base.OnDisplay();

        StartModelAnimation();
    }

    private void Listen()
    {
        GameListener.onStart += OnStartGame;
        GameListener.onRevive += OnReviveGame;
    }

    private void OnStartGame()
    {
        DisplayExclusive(MenuState.Loading);

        // Each start or revive begins its own coroutine, so two events close together each switch
        // to the game later.
        var routine = LoadingRoutine();
        StartCoroutine(routine);
    }

    private void OnReviveGame()
    {
        DisplayExclusive(MenuState.Loading);

        var routine = LoadingRoutine();
        StartCoroutine(routine);
    }

    private IEnumerator LoadingRoutine()
    {
        // With delay set to 2, the game menu appears about two seconds after the event; while
        // Time.timeScale is 0 the wait does not advance.
        yield return new WaitForSeconds(delay);

        DisplayExclusive(MenuState.Game);
    }

    private void StartModelAnimation()
    {
        modelAnimation.Play();
    }
}
