/*
 * Checks splash and title fades by advancing simulated time and reading the panel alpha and the
 * scene name; the constructor swaps Engine.SceneBuilder so a load only records its name in loaded.
 */
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
    string loaded;

    public MenuTests() => Engine.SceneBuilder = level => loaded = level;

    [Fact]
    public void Splash_clears_goes_black_at_5s_and_loads_Title_at_6s()
    {
        Levels.Build("Splash");
        Engine.Run(0.6f);
        Near(0, PanelAlpha);
        Engine.Run(4.3f);
        Near(0, PanelAlpha);
        // Run times add up: at 5.5s the panel is black, and at 5.95s nothing has loaded yet.
        Engine.Run(0.6f);
        Near(1, PanelAlpha);
        Engine.Run(0.45f);
        Assert.Null(loaded);
        Engine.Run(0.1f);
        Assert.Equal("Title", loaded);
    }

    [Fact]
    public void StartGame_fades_black_then_loads_MainLevel()
    {
        Levels.Build("Title");
        Engine.Run(1);
        Named<StartMenu>("Menu").StartGame();
        // The load lands between 0.4s and 0.6s after StartGame, once the panel is mostly dark.
        Engine.Run(0.4f);
        Assert.True(PanelAlpha > 0.7f);
        Assert.Null(loaded);
        Engine.Run(0.2f);
        Assert.Equal("MainLevel", loaded);
    }

    [Fact]
    public void ExitGame_fades_black_asks_to_quit_then_clears_again()
    {
        Levels.Build("Title");
        Engine.Run(1);
        Named<StartMenu>("Menu").ExitGame();
        // Quit is asked between 0.46s and 0.52s after ExitGame.
        Engine.Run(0.46f);
        Assert.False(Application.quitRequested);
        Engine.Run(0.06f);
        Assert.True(Application.quitRequested);
        Near(1, PanelAlpha);
        Engine.Run(0.8f);
        Near(0, PanelAlpha);
        Assert.Null(loaded);
    }
}
