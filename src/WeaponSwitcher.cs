/*
 * Switches between the pistol and AR objects and keeps the ammo icons in step with them. Start
 * shows the pistol. Each frame, Update finds the menu manager and looks up any icon reference that
 * is still null by name. It then sets the icons to match whichever weapon is active. While not
 * paused, key 1 selects the pistol and key 2 selects the AR. Switching changes the weapon objects
 * and the icons together.
 */
using FMOD.Studio;
using System.Linq;
using UnityEngine;

public class WeaponSwitcher : MonoBehaviour
{

    public GameObject MenuManagerOb;
    public MenuManager ms;

    public GameObject Pistol;
    public GameObject AR;

    public GameObject PistolImage;
    public GameObject PistolBackupImage;
    public GameObject ARImage;
    public GameObject ARBackupImage;

    void Start()
    {
        Pistol.SetActive(true);
        AR.SetActive(false);
    }

    void Update()
    {
        MenuManagerOb = FindObjectsOfType<GameObject>(true).Where(x => x.name == "MenuManager").ToArray()[0];
        ms = MenuManagerOb.GetComponent<MenuManager>();

        // The name search runs only while the field is null, so an icon found once is kept.
        PistolImage = PistolImage != null? PistolImage : FindObjectsOfType<GameObject>(true).Where(x => x.name == "PistolAmmoImage").ToArray()[0];
        PistolBackupImage = PistolBackupImage != null? PistolBackupImage: FindObjectsOfType<GameObject>(true).Where(x => x.name == "PistolBackupAmmoImage").ToArray()[0];
        ARImage = ARImage != null? ARImage: FindObjectsOfType<GameObject>(true).Where(x => x.name == "ARAmmoImage").ToArray()[0];
        ARBackupImage = ARBackupImage != null? ARBackupImage: FindObjectsOfType<GameObject>(true).Where(x => x.name == "ARBackupAmmoImage").ToArray()[0];

        // This check runs before the key handling, so icons match the active weapon even when the
        // weapon was toggled elsewhere.
        if (Pistol.activeInHierarchy)
        {
            PistolImage.SetActive(true);
            PistolBackupImage.SetActive(true);
            ARImage.SetActive(false);
            ARBackupImage.SetActive(false);
        }
        // If both weapons are active, this check runs last, so the AR icons are the ones left
        // showing.
        if(AR.activeInHierarchy)
        {
            PistolImage.SetActive(false);
            PistolBackupImage.SetActive(false);
            ARImage.SetActive(true);
            ARBackupImage.SetActive(true);
        }
        if (!ms.Paused)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                Pistol.SetActive(true);
                AR.SetActive(false);

                PistolImage.SetActive(true);
                PistolBackupImage.SetActive(true);
                ARImage.SetActive(false);
                ARBackupImage.SetActive(false);
            }

            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                Pistol.SetActive(false);
                AR.SetActive(true);

                PistolImage.SetActive(false);
                PistolBackupImage.SetActive(false);
                ARImage.SetActive(true);
                ARBackupImage.SetActive(true);
            }
        }
    }

}
