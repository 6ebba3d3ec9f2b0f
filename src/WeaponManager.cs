/*
 * Drives the weapon selection screen: it restores per-gun ammo from PlayerPrefs, works out which
 * guns are unlocked, and shows the selected gun's model, stats, lock state and ammo prices.
 * CheckWeapons writes the highest unlocked index to the "weapon" key from the saved chapter and
 * lock count, and SetWeapon reads that key to decide whether the shown gun is locked. NextWeapon,
 * PrevWeapon and BuyAmmo change state and then call SetWeapon to redraw. EquipGun saves the choice
 * and loads the map for the current chapter. The parallel arrays totalAmmoGuns, clipSizeGuns and
 * clipPriceGuns are indexed by the same weapon index as weaponObjs.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponManager : MonoBehaviour {

    private static WeaponManager instance;

    public static WeaponManager Instance {
        get {
            return instance;
        }
    }

    public int indexWeapon = 0;

    public GameObject[] weaponObjs;
    public GameObject weaponLockObj;
    public GameObject nextBtnObj;
    public GameObject prevBtnObj;
    public GameObject EquipBtnObj;
    public Text LockedText;
    public Text clipsWeaponScreenText;
    public Text magazinesWeaponScreenText;
    public Text ammoPackPriceWeaponScreenText;

    public int[] totalAmmoGuns;
    public int[] clipSizeGuns;
    public int[] clipPriceGuns;

    public GameObject notEnoughCurrency;

    public Image[] weaponsAttributes;

    void Awake() {
        instance = this;
    }

    // Use this for initialization
    void Start() {
        indexWeapon = PlayerPrefs.GetInt("weapon", 0);

        for (int i = 0; i  < totalAmmoGuns.Length; i++) {
            // Values set in the inspector act as defaults until a gun's ammo has been saved.
            totalAmmoGuns[i] = PlayerPrefs.GetInt("totalAmmoGun" + i, totalAmmoGuns[i]);
        }
        // Flag 0 moves the selection to the highest unlocked gun before SetWeapon shows it.
        CheckWeapons(0);
        SetWeapon();

        notEnoughCurrency.SetActive(false);
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Writes the highest unlocked weapon index to "weapon". When the stored "locks" value is above
    /// 3, chapters 0, 1 and 2 unlock up to index 1, 3 and 4, and otherwise up to 0, 2 and 4. Any
    /// other chapter leaves the key as it was. Only flag 0 also moves the current selection.
    /// </summary>
    public void CheckWeapons(int flag) {
        int chp  = PlayerPrefs.GetInt("chapter", 0);

        if (PlayerPrefs.GetInt("locks", 1) > 3) {
            if (chp == 0) {
                PlayerPrefs.SetInt("weapon", 1);
            }
            else if (chp == 1) {
                PlayerPrefs.SetInt("weapon", 3);
            }
            else if (chp == 2) {
                PlayerPrefs.SetInt("weapon", 4);
            }
        } else {
            if (chp == 0) {
                PlayerPrefs.SetInt("weapon", 0);
            }
            else if (chp == 1) {
                PlayerPrefs.SetInt("weapon", 2);
            }
            else if (chp == 2) {
                PlayerPrefs.SetInt("weapon", 4);
            }
        }

        if (flag == 0) {
            indexWeapon = PlayerPrefs.GetInt("weapon", 0);
        }

    }

    /// <summary>
    /// Buying adds one clip's worth of rounds to the selected gun, saves it, and redraws the
    /// counts.
    /// </summary>
    public void BuyAmmo() {
        int currency = PlayerPrefs.GetInt("currency", 0);
        if (currency >= clipPriceGuns[indexWeapon]) {
            PlayerPrefs.SetInt("currency", currency - clipPriceGuns[indexWeapon]);
            totalAmmoGuns[indexWeapon] = totalAmmoGuns[indexWeapon] + clipSizeGuns[indexWeapon];
            SaveAmmoGuns(indexWeapon);
            SetWeapon();
        } else {
            ShowNotEnoghtCurrency(2);
        }
    }

    public void ShowNotEnoghtCurrency(int timer) {
        notEnoughCurrency.SetActive(true);
        // Invoke calls NotEnoghtFalse by name after timer seconds, so renaming that method breaks
        // the hide.
        Invoke("NotEnoghtFalse", timer);
    }

    void NotEnoghtFalse() {
        notEnoughCurrency.SetActive(false);
    }

    public void SaveAmmoGuns(int num) {
        PlayerPrefs.SetInt("totalAmmoGun" + num, totalAmmoGuns[num]);
    }

    public void SetWeapon() {
        // Flag 1 refreshes the unlock limit without changing the gun being viewed.
        CheckWeapons(1);
        if (indexWeapon == weaponObjs.Length - 1) {
            nextBtnObj.SetActive(false);
        } else if (indexWeapon == 0) {
            prevBtnObj.SetActive(false);
        }
        // Any index above the saved unlock limit is shown as locked, with the equip button hidden.
        if (indexWeapon > PlayerPrefs.GetInt("weapon", 0)) {
            weaponLockObj.SetActive(true);
            EquipBtnObj.SetActive(false);
            SetTextLocked();
        } else {
            weaponLockObj.SetActive(false);
            EquipBtnObj.SetActive(true);
            LockedText.text = "Equip & Start Mission";
        }

        for (int i = 0; i < weaponObjs.Length; i++) {
            weaponObjs[i].SetActive(false);
        }
       
        weaponObjs[indexWeapon].SetActive(true);

        // Image fillAmount is clamped to 0–1, so clip sizes of 10 or more show a full bar.
        weaponsAttributes[0].fillAmount = clipSizeGuns[indexWeapon] / 10f;
        // The other bars grow with the index, e.g. index 2 gives 3/6 = 0.5, 3/7 ≈ 0.43, 3/9 ≈ 0.33
        // and 3/8 = 0.375.
        weaponsAttributes[1].fillAmount = (indexWeapon + 1) / 6f;
        weaponsAttributes[2].fillAmount = (indexWeapon + 1) / 7f;
        weaponsAttributes[3].fillAmount = (indexWeapon + 1) / 9f;
        weaponsAttributes[4].fillAmount = (indexWeapon + 1) / 8f;

        clipsWeaponScreenText.text = clipSizeGuns[indexWeapon].ToString(); 
        // Integer division drops partial clips, e.g. 95 rounds with a 30-round clip shows 3.
        magazinesWeaponScreenText.text = (totalAmmoGuns[indexWeapon]/ clipSizeGuns[indexWeapon]).ToString();        
        ammoPackPriceWeaponScreenText.text =" "+ clipPriceGuns[indexWeapon].ToString();
    }

    public void NextWeapon() {
        if (indexWeapon < weaponObjs.Length - 1) {
            indexWeapon++;
        } else {
            nextBtnObj.SetActive(false);
        }
        // After moving forward there is always a previous gun, so that button comes back.
        // SetWeapon hides next at the last index.
        prevBtnObj.SetActive(true);
        SetWeapon();
    }

    public void PrevWeapon() {
        if (indexWeapon > 0) {
            indexWeapon--;
        } else {
            prevBtnObj.SetActive(false);
        }
        nextBtnObj.SetActive(true);
        SetWeapon();
    }

    public void EquipGun() {
        PlayerPrefs.SetInt("equippedWeapon", indexWeapon);
        LevelLoad();
    }

    void LevelLoad() {

        // Map scenes are numbered from 1, so chapter index 0 loads "Map1".
        Application.LoadLevel("Map" + (MissionsManager.Instance.indexChp + 1).ToString());
    }

    public void SetTextLocked() {
        
        // Only indices 1 to 4 have a message. Other locked indices keep whatever text was last
        // shown.
        if (indexWeapon == 1) {
            LockedText.text = "Complete task # 3 (Chapter # 1) To unlock";
        }else if (indexWeapon == 2) {
            LockedText.text = "Unlock Chapter # 2 To unlock Sniper";
        }else if (indexWeapon == 3) {
            LockedText.text = "Complete task # 3 (Chapter # 2) To unlock";
        } else if (indexWeapon == 4) {
            LockedText.text = "Unlock Chapter # 3 To unlock Sniper";
        }
        
    }
}
