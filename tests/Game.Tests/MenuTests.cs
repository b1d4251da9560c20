/*
 * Drives the menu and UI behaviours through the engine of the tests. Scenes are registered by name
 * with a builder and loaded, frames are stepped with set delta times, and the messages that Host
 * collects from the log are checked. Each test builds its own objects. Sliders, input fields and
 * texts are handed to the components by field name, and the assertions read back what the
 * components wrote into them or which scene ended up active.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Host
{
    [Fact]
    public void BackOpensTheMainMenuAndGoToSceneOpensAListedSceneOnly()
    {
        Engine.AddScene("MainMenu", () => Add<NewScene>(Go("Menu")));
        Engine.AddScene("CocoCoast", () => Add<LoadScene>(Go("Level")));
        // Starting in CocoCoast means Back is called from a level, so the test sees a real switch
        // to the menu.
        SceneManager.LoadScene("CocoCoast");

        GameObject.Find("Level").GetComponent<LoadScene>().Back();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        // The level's objects are gone once MainMenu replaces the scene.
        Assert.Null(GameObject.Find("Level"));

        NewScene menu = GameObject.Find("Menu").GetComponent<NewScene>();
        // An unlisted name leaves MainMenu active and only logs that it couldn't be loaded, so a
        // later GoToScene still works.
        menu.GoToScene("Nowhere");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Contains(log, m => m.Contains("'Nowhere' couldn't be loaded"));
        menu.GoToScene("CocoCoast");
        Assert.Equal("CocoCoast", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheLoadingBarFillsAndTheLevelOpensOnceLoadedAndFull()
    {
        Engine.AddScene("CocoCoast", () => Go("Level"));
        Slider bar = Add<Slider>(Go("Bar"), "maxValue", 100f);
        Add<LoadingScreen>(Go("Loading"), "loadingBar", bar, "loadingBarAmount", 10f);

        // 0.18 s at 0.02 s a frame is nine frames; at 10 a frame that takes the bar from 0 to 90.
        Engine.Run(0.18f);
        Assert.Equal(90, bar.value);
        // Loaded and held at 0.9 since the eighth frame, it waits for the full bar.
        Assert.Null(GameObject.Find("Level"));
        // The tenth frame tops the bar at its maximum of 100, yet the level still opens only one
        // frame later.
        Engine.Step();
        Assert.Equal(100, bar.value);
        Assert.Null(GameObject.Find("Level"));
        Engine.Step();
        Assert.Equal("CocoCoast", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Level"));
    }

    [Fact]
    public void TheSettingsMenuPausesSwitchesPanelsAndParsesItsFields()
    {
        GameObject settings = Go("Settings"), controls = Go("Controls");
        TMP_InputField speed = Add<TMP_InputField>(Go("Speed")), jump = Add<TMP_InputField>(Go("Jump"));
        SettingsMenu menu = Add<SettingsMenu>(Go("Menu"), "settingsPanel", settings, "controlsPanel", controls,
            "groundSpeedValue", speed, "jumpForceValue", jump);
        // The first frame locks and hides the cursor.
        Engine.Step();
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        Input.Press(KeyCode.I);
        Engine.Step();
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Input.Release(KeyCode.I);
        Engine.Step();
        Input.Press(KeyCode.I);
        Engine.Step();
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        // The two panel buttons switch which of the two panels is active, one at a time.
        menu.ControlsMenuButton();
        Assert.False(settings.activeSelf);
        Assert.True(controls.activeSelf);
        menu.SettingsMenuButton();
        Assert.True(settings.activeSelf);
        Assert.False(controls.activeSelf);

        speed.text = "12.5";
        // "12.5" parses, while a field that is not a number is not caught: JumpForce throws
        // FormatException.
        menu.GroundSpeed();
        jump.text = "high";
        Assert.Throws<FormatException>(menu.JumpForce);
    }

    [Fact]
    public void TheFpsTextReadsFiftyAtTwoHundredthsOfASecond()
    {
        Text text = Add<Text>(Go("Fps"));
        Add<UiController>(Go("Ui"), "fpsText", text);
        // A frame of 0.02 s gives 1 / 0.02 = 50 frames a second.
        Engine.Step(0.02f);
        Assert.Equal("FPS: 50", text.text);
    }

    [Fact]
    public void PerformanceStatsSendsTheRunningAverageOnceAfterThirtySeconds()
    {
        Add<PerformanceStats>(Go("Stats"));
        // 15 s at 0.02 s is 750 frames at 50 fps, then 14.8 s at 0.04 s is 370 frames at 25 fps:
        // 29.8 s, short of thirty, so nothing is sent.
        Engine.Run(15, 0.02f);
        Engine.Run(14.8f, 0.04f);
        Assert.Empty(log);
        // The frames that cross 30 s bring the total to 750 at 50 and 375 at 25, and 46875 / 1125
        // = 41.67, logged as 41. The remaining 9.8 s send nothing more.
        Engine.Run(10, 0.04f);
        Assert.Single(log, "sent");
        Assert.Contains(log, m => m.StartsWith("id: ") && m.Contains("\nfps: 41\n"));
    }
}
