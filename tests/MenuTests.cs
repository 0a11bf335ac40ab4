/*
 * Starts each menu scene by name and types clicks, screen sizes and pad lines, checking the
 * printed lines or fields read by object name. Loads and quits are expected only after a wait, so
 * tests first check that nothing happened and then run more frames.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PlayLoadsCustomiseMenuAndQuitQuitsAfterTheClick()
    {
        // Click invokes PlayGame by reflection on the Menu object's script. Ten frames later the
        // click sound has played but no scene has loaded; the load comes in the next ten.
        string clicked = Play.Run("MainMenu", "click Menu PlayGame", "10");
        Assert.Contains("Menu plays click", clicked);
        Assert.DoesNotContain("CustomiseMenu", clicked);
        Assert.Contains("Scene CustomiseMenu loaded", Play.Run(null, "10"));

        // Engine.Quit is still false ten frames after QuitGame, so the quit is delayed as well.
        Play.Run("MainMenu", "click Menu QuitGame", "10");
        Assert.False(Engine.Quit);
        Assert.Contains("Application quits", Play.Run(null, "10"));
    }

    /// <summary>
    /// At 800x600 a 16:9 view fills the width and 450 of 600 rows, h 0.75, leaving an eighth above
    /// and below. At 2520x1080 it is 1920 of 2520 wide, about 0.76, with x about 0.12.
    /// </summary>
    [Theory]
    [InlineData(800, 600, "camera x 0.00 y 0.12 w 1.00 h 0.75")]
    [InlineData(2520, 1080, "camera x 0.12 y 0.00 w 0.76 h 1.00")]
    public void CameraIsLetterboxedOrPillarboxedToSixteenByNine(int width, int height, string camera)
    {
        Assert.Contains(camera, Play.Run("MainMenu", "screen " + width + " " + height, "1"));
    }

    [Fact]
    public void XOnAPanelsPadHidesPressXToJoinAndShowsTheSelector()
    {
        // The first pad to press X takes Panel1, even pad 2, and Panel2 still asks to join.
        string screen = Play.LastScreen(Play.Run("CustomiseMenu", "1 2.Action1=1"));
        Assert.DoesNotContain("Panel1/PressXToJoin", screen);
        Assert.Contains("Panel1/Selector/Shell (-6.00, 1.00) shell1", screen);
        Assert.Contains("Panel2/PressXToJoin", screen);
    }

    [Fact]
    public void SticksMoveTheHighlightAndStepThroughShellsAndBodiesWrappingBothWays()
    {
        // Each push follows frames with the stick centred. Stepping right twice from 1 wraps to 0,
        // and left from 0 wraps to 2, so there are three shells.
        Play.Run("CustomiseMenu", "1 1.Action1=1", "1 1.Action1=0 1.LeftX=1", "14");
        ChooseSnailScript panel = Play.Get<ChooseSnailScript>("Panel1");
        Assert.Equal(1, panel.shellId);
        Play.Run(null, "20 1.LeftX=0", "1 1.LeftX=1", "20 1.LeftX=0", "1 1.LeftX=1");
        Assert.Equal(0, panel.shellId);
        Play.Run(null, "20 1.LeftX=0", "1 1.LeftX=-1");
        Assert.Equal(2, panel.shellId);

        // Once the stick moves down to the bottom row, left changes the body and leaves shellId at
        // 2; the bottom left arrow is highlighted and the top one is not.
        string screen = Play.Run(null, "1 1.LeftX=0 1.LeftY=-1", "20 1.LeftY=0", "1 1.LeftX=-1");
        Assert.Equal(2, panel.shellId);
        Assert.Contains("Panel1/Selector/Snail (-6.00, -1.00) body3", screen);
        Assert.Contains("Panel1/Selector/TopArrows/Left (-7.00, 1.00) arrow\n", screen);
        Assert.Contains("Panel1/Selector/BottomArrows/Left (-7.00, -1.00) arrowHighlighted", screen);
    }

    [Fact]
    public void XAgainAfterTheJoinDebounceConfirmsAndTwoConfirmedShowThePlayButton()
    {
        // Forty frames of held X just after joining do not confirm; after twenty more the tick
        // shows and the arrows are gone.
        Play.Run("CustomiseMenu", "1 1.Action1=1", "40");
        Assert.False(Play.Get<ChooseSnailScript>("Panel1").confirmed);
        string screen = Play.Run(null, "20", "1 1.Action1=0 1.Command=1");
        Assert.Contains("Panel1/Tick (-6.00, 3.00) tick", screen);
        Assert.DoesNotContain("Panel1/Selector/TopArrows", screen);
        // With only one snail confirmed, options shows no Play button and plays no start sound.
        Assert.DoesNotContain("PlayButton", screen);
        Assert.DoesNotContain("plays start", screen);

        Assert.Contains("PlayButton (0.00, -4.00) play", Play.Run(null, "60 1.Command=0 2.Action1=1"));
    }

    [Fact]
    public void OptionsPlaysTheSoundHandsTheChoicesToTheSpawnerAndLoadsGame()
    {
        // Match[..6] ends on the frame options is pressed: the start sound plays before any load,
        // and the spawner holds pad 1's shellID 1.
        string started = Play.Run("CustomiseMenu", Play.Match[..6]);
        Assert.Contains("CustomiseMenuObject plays start", started);
        Assert.DoesNotContain("Scene Game", started);
        PlayerSpawner spawner = Play.Get<PlayerSpawner>("PlayerSpawner");
        Assert.Equal(2, spawner.amountOfPlayers);
        Assert.Equal((0, 1, 0, true), (spawner.player1.id, spawner.player1.shellID, spawner.player1.bodyID, spawner.player1.shouldSpawn));
        Assert.Equal((1, 0, true), (spawner.player2.id, spawner.player2.shellID, spawner.player2.shouldSpawn));
        Assert.False(spawner.player3.shouldSpawn);
        Assert.Contains("Scene Game loaded", Play.Run(null, "30 1.Command=0"));
    }

    [Fact]
    public void GameOpenedWithoutAPlayerSpawnerGoesToCustomiseMenu()
    {
        // The Game scene has no PlayerSpawner here and is expected to move to CustomiseMenu.
        Assert.Contains("Scene CustomiseMenu loaded", Play.Run("Game", "1"));
    }

    [Theory]
    [InlineData("Action1", "CustomiseMenu")]
    [InlineData("Action2", "MainMenu")]
    public void EndMenuShowsTheWinnerVibratesAndGoesOnAfterTheSound(string button, string scene)
    {
        // Pad 2 kills Player1 and the end menu shows the winner. Vibrate prints only on a change,
        // so "vibrates 1, 1" marks the start of the rumble.
        string end = Play.RunMatch("2 2.Action2=1", "2 2.Action2=0");
        Assert.Contains("EndMenu/playerName (0.00, 1.00) player1", end);
        Assert.Contains("Gamepad 2 vibrates 1, 1", end);
        string pressed = Play.Run(null, "1 2." + button + "=1", "1 2." + button + "=0");
        Assert.Contains("EndMenu plays click", pressed);
        Assert.DoesNotContain("Scene", pressed);
        // Fifteen frames after the click sound, Action1 leads to CustomiseMenu and Action2 to
        // MainMenu.
        Assert.Contains("Scene " + scene + " loaded", Play.Run(null, "15"));
    }
}
