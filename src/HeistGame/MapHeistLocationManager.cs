using System;
using UnityEngine;
using UnityEngine.UI;
using ExtendedUnityEngine;

namespace HeistGame
{
    [Serializable]
    public class MapHeistLocation : MonoBehaviour
    {
        public int index;
        public string locationName;
        public Color normalColor;
        public Color selectedColor;
        public bool isSelected;
        public Text Difficulty;
        public Text Cash;
        public Text Location;
        public Image Emphasizer;
        public Heist mHeist;
        public GameObject JobPanel;

        /// <summary>
        /// Cache referenced components and game objects
        /// </summary>
        void Awake()
        {
            Difficulty = this.transform.Find("Difficulty").GetComponent<Text>();
            Cash = this.transform.Find("Cash").GetComponent<Text>();
            Location = this.transform.Find("Location").GetComponent<Text>();
            Emphasizer = this.transform.Find("Btn").transform.Find("Emphasizer").GetComponent<Image>();
            Location.text = locationName;

            // Overwrites Inspector colours; selectedColor is always red. Set here, before any Start,
            // so the manager's AssignHeist always gives the difficulty colour after it.
            normalColor = Color.green;
            selectedColor = Color.red;
        }

        /// <summary>
        /// Assigns a heist object to a map location
        /// </summary>
        /// <param name="heist"></param>
        public void AssignHeist(Heist heist)
        {
            mHeist = heist;
            Difficulty.text = mHeist.difficulty.ToString();
            switch (mHeist.difficulty)
            {
                case HeistGame.Difficulty.Easy:
                    normalColor = Color.green;
                    break;
                case HeistGame.Difficulty.Medium:
                    normalColor = Color.yellow;
                    break;
                case HeistGame.Difficulty.Hard:
                    normalColor = Color.magenta;
                    break;
                case HeistGame.Difficulty.Brutal:
                    normalColor = Color.grey;
                    break;
                default:
                    break;
            }
            Emphasizer.color = normalColor;
            Cash.text = mHeist.cashOut.ToString();
            // Writes the pin's name back onto the shared heist object.
            mHeist.location = Location.text;
        }

        /// <summary>
        /// Marks the pin to indicate selection state 
        /// </summary>
        public void Select()
        {
            // Needs the manager on the direct parent; it recolours every pin before the panel
            // opens.
            transform.parent.GetComponent<MapHeistLocationManager>().SelectHeist(index);
            JobPanel.GetComponent<JobPanel>().SetJobPanel(mHeist);
            JobPanel.SetActive(true);
        }
    }

    public class MapHeistLocationManager : MonoBehaviour
    {
        public MapHeistLocation[] mapHeistLocations;

        void Start()
        {
            // Includes inactive children is not requested, so only pins active at Start are
            // collected.
            mapHeistLocations = transform.GetComponentsInChildren<MapHeistLocation>();
            HideAllHolders();
            AssignIndexes();
            // Pins are hidden first and only those matched by a heist's MapIndex are shown again.
            AssignHeist();
        }

        /// <summary>
        /// Hides all pins on the map 
        /// </summary>
        public void HideAllHolders()
        {
            foreach (var holders in mapHeistLocations)
            {
                holders.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Assigns unique indexes to each Heist Location
        /// </summary>
        public void AssignIndexes()
        {
            for (int i = 0; i < mapHeistLocations.Length; i++)
            {
                mapHeistLocations[i].index = i;
            }
        }

        /// <summary>
        /// Marks heist position on the map to indicate its selection state
        /// </summary>
        /// <param name="index"></param>
        public void SelectHeist (int index)
        {
           for(int i =0;i< mapHeistLocations.Length; i++)
            {
                if(mapHeistLocations[i].index == index)
                {
                    mapHeistLocations[i].isSelected = true;
                    mapHeistLocations[i].Emphasizer.color = mapHeistLocations[i].selectedColor;
                }
                else
                {
                    mapHeistLocations[i].isSelected = false;
                    mapHeistLocations[i].Emphasizer.color = mapHeistLocations[i].normalColor;
                }
            }
         }
        
        /// <summary>
        /// Assigns the avilable heist pins on the map to their corresponding heist locations
        /// </summary>
        public void AssignHeist()
        {
            if (HeistManager.instance)
            {
                for (int i = 0; i < HeistManager.instance.heistDB.heistsList.Count; i++)
                {

                    for (int j = 0; j < mapHeistLocations.Length; j++)
                    {
                        // MapIndex is matched against the array position; a second heist with the
                        // same MapIndex overwrites the first on that pin.
                        if (HeistManager.instance.heistDB.heistsList[i].MapIndex == j)
                        {
                            mapHeistLocations[j].gameObject.SetActive(true);
                            mapHeistLocations[j].AssignHeist(HeistManager.instance.heistDB.heistsList[i]);
                        }
                    }
                }
            }
            else if (DebugManager.instance.isUIDebugMode)
                XDebug.LogBlue("HeistManager Not Found","**** CRITICAL ****");
        }
    }
}
