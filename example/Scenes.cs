// Each scene's objects with their inspector values, as the host holds them; the tests use these too.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

    /// <summary>
    /// The new GameObject joins Engine.scene and AddComponent runs T's Awake at once, before parent
    /// is set; Start waits for the next Engine.Frame.
    /// </summary>
    public static T Make<T>(string name, Transform parent = null) where T : Component, new() {
        T component = new GameObject(name).AddComponent<T>();
        component.transform.parent = parent;
        return component;
    }

    public static WeaponManager WeaponScreen(int indexChp) {
        // MissionsManager is made first so its Awake has set the static Instance before the
        // screen's Start runs in the Frame below.
        Make<MissionsManager>("missions").indexChp = indexChp;
        WeaponManager screen = Make<WeaponManager>("weapons");
        screen.weaponObjs = Enumerable.Range(0, 5).Select(i => new GameObject("gun" + i)).ToArray();
        screen.weaponLockObj = new GameObject("lock");
        screen.nextBtnObj = new GameObject("next");
        screen.prevBtnObj = new GameObject("prev");
        screen.EquipBtnObj = new GameObject("equip");
        screen.notEnoughCurrency = new GameObject("notEnoughCurrency");
        screen.LockedText = Make<Text>("locked");
        screen.clipsWeaponScreenText = Make<Text>("clips");
        screen.magazinesWeaponScreenText = Make<Text>("magazines");
        screen.ammoPackPriceWeaponScreenText = Make<Text>("price");
        screen.weaponsAttributes = Enumerable.Range(0, 5).Select(i => Make<Image>("bar" + i)).ToArray();
        // These three arrays are indexed by gun, parallel to weaponObjs; the tests read ammo, clip
        // size and price from them.
        screen.totalAmmoGuns = new[] { 60, 95, 50, 40, 30 };
        screen.clipSizeGuns = new[] { 6, 10, 5, 8, 3 };
        screen.clipPriceGuns = new[] { 100, 150, 200, 250, 300 };
        // Frame(0) runs Start for everything made here without advancing Time.time.
        Engine.Frame(0);
        return screen;
    }

    public static LevelManager GameScene(params float[] damages) {
        LevelManager level = Make<LevelManager>("level");
        level.popUps = Enumerable.Range(0, 4).Select(i => new GameObject("popup" + i)).ToArray();
        // Pop-ups start hidden, so activeSelf later shows which ones were raised.
        foreach (GameObject popUp in level.popUps) popUp.SetActive(false);
        // Order is kept, so Guns[i] has damages[i] and the equipped index picks one of them.
        Make<GunHanddle>("guns").Guns = damages.Select(d => { Gun gun = Make<Gun>("gun"); gun.damage = d; return gun; }).ToArray();
        Engine.Frame(0);
        return level;
    }

    // root (the Target's parentObj) -> outer Target -> inner part, whose own health stays 0.
    public static Target Enemy(float health, out Target part, bool hostage = false) {
        GameObject root = new GameObject("enemy");
        Target outer = Make<Target>("body", root.transform);
        outer.parentObj = root;
        outer.health = health;
        outer.isMainTarget = true;
        // The part's transform hangs under outer, which hangs under root, so removing root from
        // the scene by Destroy also removes both Targets.
        part = Make<Target>("part", outer.transform);
        part.isInner = true;
        part.isHostage = hostage;
        Engine.Frame(0);
        return outer;
    }
}
