/*
 * Fills a mission briefing panel from a Heist and starts that heist. SetJobPanel writes the texts,
 * registers the heist as HeistManager's current heist and picks a scene name from its store
 * category. LoadHeist then removes the current heist from the saved list, saves, and loads that
 * scene asynchronously, so SetJobPanel must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using HeistGame;

public class JobPanel : MonoBehaviour {

    public Text MissionStatement;
    public Text[] objectives;
    public Text DayRate;
    public Text Difficulty;
    public Text EXP;
    public Text ContractPay;
    public string SceneToLoad;
    public GameObject loadingScreen;

    private Heist jobPanelHeist;
    public void SetJobPanel(Heist heist)
    {
        MissionStatement.text = heist.missionStatement.ToUpper();

        // Fills the objective slots in order and blanks the slots beyond the heist's
        // sub-objectives, e.g. 4 slots and 2 sub-objectives leave slots 2 and 3 empty.
        for (int i = 0; i < objectives.Length; i++)
        {
            if(i < heist.subObjectives.Length)
                objectives[i].text = heist.subObjectives [i].ToUpper ();
            else
                objectives[i].text = string.Empty;
        }

        // Rounds the bonus to one decimal, so 1.37 shows as DAY RATE: 1.4X.
        DayRate.text = ("DAY RATE: " + Math.Round(heist.bonusFactor,1) + "X").ToUpper();
        Difficulty.text = ("DIFFICULTY: " + heist.difficulty).ToUpper();
        EXP.text = ("XP: " + heist.XP).ToUpper();
        ContractPay.text = ("CONTRACT PAY: $" + heist.cashOut).ToUpper();
        jobPanelHeist = heist;
        HeistManager.instance.SetCurrentHeist(heist);

        switch ( heist.storeCategory )
        {
            case StoreCategory.JewelleryStore:
                SceneToLoad = "street_02_JewelleryStore_final";
                break;
            case StoreCategory.WatchStore:
                SceneToLoad = "street_01_WatchStore_final";
                break;
            case StoreCategory.StatueStore:
                break;
            case StoreCategory.FoodCourt:
                break;
            case StoreCategory.DiamondShop:
                break;
            case StoreCategory.Bank:
                SceneToLoad = "street_03_bank_final";
                break;
        }
    }

    public void LoadHeist()
    {
        if(loadingScreen)
            loadingScreen.SetActive(true);
        HeistManager.instance.heistDB.heistsList.Remove(HeistManager.instance.currentHeist);
        HeistManager.instance.SaveDBData();
        GameSceneManager.instance.LoadSceneAsync(SceneToLoad);
    }
}
