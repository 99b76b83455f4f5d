using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashMenu : Menu
{
    [Inject]
    public ISpriteData SpriteData { get; set; }

    public override MenuState State => MenuState.Splash;

    [PostConstruct]
    public void PostConstruct()
    {
    }

    /// <summary>
    /// Waits for the "Sprites/SpriteRegistry" registry to finish loading asynchronously, checking
    /// once per frame, then passes its sprites to SpriteData.
    /// </summary>
    private IEnumerator LoadingRoutine()
    {
        var loading = Resources.LoadAsync<SpriteRegistry>("Sprites/SpriteRegistry");

        while (!loading.isDone)
        {
            yield return null;
        }

        var registry = loading.asset as SpriteRegistry;
        SpriteData.SetSprites(registry.sprites);
    }
}
