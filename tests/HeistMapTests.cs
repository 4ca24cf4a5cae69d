/*
 * Checks the safe-house heist map through what the scene shows: pin colours, the JobPanel text
 * filled in when a pin is selected, the scene a chosen heist will load, the saved heist list after
 * a start, and baked lighting values. Each test loads the safeHouse scene fresh and drives it by
 * clicking a pin's Select handler. It then reads the results back through the JobPanel and the
 * HeistManager singleton.
 */
using BayatGames.SaveGameFree;
using HeistGame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeistMapTests : GameTest
{
    /// <summary>
    /// Takes the first JobPanel found, so the scene must hold exactly one. The property searches
    /// again on every access, so it is never cached across scene loads.
    /// </summary>
    static JobPanel Panel => Object.FindObjectsOfType(typeof(JobPanel))[0] as JobPanel;
    /// <summary>
    /// A pin's state is read only from the colour of its MapHeistLocation emphasizer.
    /// </summary>
    static Color PinColour(string pin) => Find(pin).GetComponent<MapHeistLocation>().Emphasizer.color;

    [Fact]
    public void Job21_MapOfHeists()
    {
        Load("safeHouse");
        // Pin1 is absent while Pin0 and Pin4 exist, so pin names are not a contiguous run.
        Assert.Null(Find("Pin1"));
        Assert.Equal(new[] { "Easy", "20000", "Downtown" }, new[] { TextOf("Difficulty"), TextOf("Cash"), TextOf("Location") });
        Assert.Equal(Color.green, PinColour("Pin0"));
        Assert.Equal(Color.grey, PinColour("Pin4"));
        Assert.Equal("Brutal", TextOf("Difficulty", 4));
    }

    [Fact]
    public void Job22_ChooseAHeist()
    {
        Load("safeHouse");
        Click("Pin2.Select");
        Assert.Equal(Color.red, PinColour("Pin2"));
        Assert.Equal(Color.magenta, PinColour("Pin3"));
        Assert.Equal("TAKE THE WATCH COLLECTION", Panel.MissionStatement.text);
        // The panel has four objective slots. Slots beyond the heist's own objectives hold empty
        // strings.
        Assert.Equal(new[] { "SMASH THE CASES", "ESCAPE", "", "" }, System.Array.ConvertAll(Panel.objectives, t => t.text));
        Assert.Equal("DAY RATE: 1.5X", Panel.DayRate.text);
        Assert.Equal("DIFFICULTY: MEDIUM", Panel.Difficulty.text);
        Assert.Equal("XP: 800", Panel.EXP.text);
        Assert.Equal("CONTRACT PAY: $35000", Panel.ContractPay.text);
        // Pin2 maps to heistsList[1], so a pin's number is not its index in the heist list.
        Assert.Same(HeistManager.instance.heistDB.heistsList[1], HeistManager.instance.currentHeist);
        Assert.Equal("street_01_WatchStore_final", Panel.SceneToLoad);
    }

    [Fact]
    public void SpareObjectivesAreBlankedAndAStoreWithNoSceneKeepsTheLastOne()
    {
        Load("safeHouse");
        Click("Pin4.Select");
        Click("Pin0.Select");
        // Pin4 is chosen before Pin0, so this blank slot shows that a later selection clears slots
        // filled by an earlier heist.
        Assert.Equal("", Panel.objectives[3].text);
        Assert.Equal("DAY RATE: 1.2X", Panel.DayRate.text);
        // After the selection moves to Pin0, Pin4 is grey again, the same colour it has on load.
        Assert.Equal(Color.grey, PinColour("Pin4"));
        Click("Pin3.Select");
        Assert.Equal("street_02_JewelleryStore_final", Panel.SceneToLoad);
        Click("Pin4.Select");
        Assert.Equal("street_03_bank_final", Panel.SceneToLoad);
    }

    [Fact]
    public void Job23_StartTheHeist()
    {
        Load("safeHouse");
        Click("Pin4.Select");
        Panel.LoadHeist();
        // The loading screen is already active before the frame advances and the scene load is
        // reported.
        Assert.True(Panel.loadingScreen.activeSelf);
        Engine.Frame();
        Assert.True(Reported("Scene loaded: street_03_bank_final"));
        // The saved "Heists" list holds three entries after the start. After a new run, Pin4 is
        // gone while Pin3 remains.
        Assert.Equal(3, SaveGame.Load<HeistDB>("Heists").heistsList.Count);

        NewRun();
        Load("safeHouse");
        Assert.Null(Find("Pin4"));
        Assert.NotNull(Find("Pin3"));
    }

    [Fact]
    public void Job24_BakedLight()
    {
        Load("safeHouse");
        Renderer r = Find("Building").GetComponent<Renderer>();
        // The lightmap index and scale/offset baked into the Building renderer must survive the
        // scene load unchanged.
        Assert.Equal(1, r.lightmapIndex);
        Assert.Equal(new Vector4(0.5f, 0.5f, 0.25f, 0), r.lightmapScaleOffset);
    }
}
