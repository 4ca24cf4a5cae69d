/*
 * Highlights one character card on a selection screen and saves the choice. SelectCharacter walks
 * the characters array: the card at the given index gets its selected portrait and background
 * sprites and isSelected = true, and every other card gets its unselected pair. It then shows the
 * next button and stores the index and a has-selected flag of 1 in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

internal class CharacterSelection : MonoBehaviour {

    public Character[] characters;
    [System.Serializable]
    public class Character
    {
            public Image character;
            public Image characterBG;
            public Sprite selectedImage;
            public Sprite unselectedImage;
            public Sprite BGSelected;
            public Sprite BGUnselected;
            public bool isSelected;
    }
    public GameObject nextBtn;

	public void SelectCharacter(int index)
    {
        nextBtn.SetActive(true);
        for (int i = 0; i < characters.Length; i++)
        {
            if(i == index)
            {
                characters[i].character.sprite = characters[i].selectedImage;
                characters[i].isSelected = true;
                characters[i].characterBG.sprite = characters[i].BGSelected;
            }
            else
            {
                characters[i].character.sprite = characters[i].unselectedImage;
                characters[i].isSelected = false;
                characters[i].characterBG.sprite = characters[i].BGUnselected;
            }
        }
        PlayerPrefs.SetInt("Selected_Character", index);
        PlayerPrefs.SetInt("HasSelectedPlayer", 1);
        PlayerPrefs.Save();
    }
}
