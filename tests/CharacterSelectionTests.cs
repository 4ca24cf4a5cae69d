/*
 * Clicks a character on the selection screen and checks its sprites, selection flags and next
 * button, then reads the saved prefs after NewRun to show they outlast a restart.
 */
using UnityEngine;
using Xunit;

public class CharacterSelectionTests : GameTest
{
    static CharacterSelection Screen => Find("CharacterSelection").GetComponent<CharacterSelection>();

    [Fact]
    public void Job01_PickACharacter()
    {
        Load("CharacterSelection");
        // Index 1 is the middle of the three characters, so only it gets the selected sprite and
        // the selected background.
        Click("CharacterSelection.SelectCharacter 1");

        Assert.Equal(new[] { "unselectedImage1", "selectedImage2", "unselectedImage3" }, System.Array.ConvertAll(Screen.characters, c => c.character.sprite.name));
        Assert.Equal("BGSelected", Screen.characters[1].characterBG.sprite.name);
        Assert.True(Screen.characters[1].isSelected);
        Assert.True(Screen.nextBtn.activeSelf);
        NewRun();
        Assert.Equal(1, PlayerPrefs.GetInt("Selected_Character"));
        Assert.Equal(1, PlayerPrefs.GetInt("HasSelectedPlayer"));
    }

    [Fact]
    public void AnIndexOutsideTheListSelectsNoneButIsSaved()
    {
        Load("CharacterSelection");
        // Index 3 is one past the last character: no character is marked selected, yet the pref
        // still stores 3.
        Click("CharacterSelection.SelectCharacter 3");

        Assert.All(Screen.characters, c => Assert.False(c.isSelected));
        Assert.All(Screen.characters, c => Assert.StartsWith("unselected", c.character.sprite.name));
        Assert.Equal(3, PlayerPrefs.GetInt("Selected_Character"));
    }
}
