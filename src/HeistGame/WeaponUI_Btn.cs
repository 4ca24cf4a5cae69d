/*
 * Backs one weapon entry in the inventory list. Pressing it hands refWeapon to
 * InventoryManager.GunBtnPress and plays a click sound from the scene object named BtnClick, which
 * Start finds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HeistGame
{
    public class WeaponUI_Btn : MonoBehaviour
    {
       public Weapon refWeapon;
       public Image btnImage;
       public Image GunImage;
       public Image lockImage;
       public Text price;
       public Text levelRequired;
        AudioSource btnClick;
       

        private void Start()    // Initialization to Play Sound
        {
            btnClick = GameObject.Find("BtnClick").GetComponent<AudioSource>();
        }

       public void SetGun()
        {
            InventoryManager.GunBtnPress(refWeapon);
            btnClick.Play();
        }
    }
}
