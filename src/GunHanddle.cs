using UnityEngine;

public class GunHanddle : MonoBehaviour {

    public static GunHanddle instance;

    public Gun[] Guns;
    public Gun CurrentGun;

    void Awake() {
        instance = this;
    }

    // Use this for initialization
    void Start() {
        // The weapon screen saves the gun it equips as "equippedWeapon".
        CurrentGun = Guns[PlayerPrefs.GetInt("equippedWeapon", 0)];
    }
}
