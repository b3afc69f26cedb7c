using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in engine is static, as Unity's API is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    public MenuTests() {
        PlayerLoop.Reset();
    }

    [Fact]
    public void StartScreenButtonsPlayQuitAndShowInstructions() {
        startScreen menu = Scenes.StartScreen().menu;
        menu.ActivateInstructionsButton();
        Assert.True(menu.instructions.activeSelf);
        menu.DeactiveInstructionsButton();
        Assert.False(menu.instructions.activeSelf);

        menu.PlayButton();
        PlayerLoop.Frame();
        Assert.Equal("Hub World", SceneManager.GetActiveScene().name);

        menu.QuitButton();
        Assert.False(Application.isPlaying);
    }
}
