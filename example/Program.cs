// Plays the host's part: builds each scene (Scenes.cs), runs frames and presses the buttons.
using System;
using System.Linq;
using UnityEngine;
using static Scenes;

static class Program {

    /// <summary>
    /// Prints one line per step; currency is read back from PlayerPrefs with 0 as default, so it
    /// shows 0 until something saves it.
    /// </summary>
    static void Show(string step, WeaponManager w) {
        Console.WriteLine($"{step}: gun {w.indexWeapon}, lock {w.weaponLockObj.activeSelf}, '{w.LockedText.text}', clips {w.clipsWeaponScreenText.text}, "
            + $"magazines {w.magazinesWeaponScreenText.text}, price{w.ammoPackPriceWeaponScreenText.text}, currency {PlayerPrefs.GetInt("currency", 0)}");
    }

    static void Main() {
        Console.WriteLine("== menu");
        Animationplay bike = Make<Animationplay>("bike");
        // anim and timestep are set before the first Engine.Frame, the frame that runs Start; Make
        // itself runs only Awake.
        bike.anim = bike.gameObject.AddComponent<Animator>();
        bike.timestep = 0.3f;
        rockRotate rock = Make<rockRotate>("rock");
        string frames = "";
        for (int i = 1; i <= 10; i++) {
            Engine.Frame(0.125f);
            // Each frame appends that frame's value; with these settings the tests expect 1 in
            // frames 4 and 8 and 0 in the rest of the first nine.
            frames += bike.anim.GetInteger("Menubikeanim");
        }
        Console.WriteLine($"Menubikeanim in frames 1-10: {frames}; rock: {rock.transform.eulerAngles.x} degrees about X");

        // Reset clears objects, pending invokes and time but not PlayerPrefs, so the chapter,
        // currency and equipped gun saved below carry into the later sections.
        Engine.Reset();
        Console.WriteLine("== weapon screen, chapter 1");
        PlayerPrefs.SetInt("chapter", 1);
        WeaponManager screen = WeaponScreen(1);
        Show("start", screen);
        screen.NextWeapon();
        Show("next", screen);
        screen.PrevWeapon();
        // No currency is saved yet, so it reads as 0, below the shown gun 2's price of 200 in
        // Scenes.
        screen.BuyAmmo();
        Show($"prev, buy ammo (not enough currency: {screen.notEnoughCurrency.activeSelf})", screen);
        PlayerPrefs.SetInt("currency", 500);
        screen.BuyAmmo();
        Show("buy ammo with 500", screen);
        // The stub's LoadLevel by name only records loadedLevelName; the test expects Map2 for
        // chapter 1.
        screen.EquipGun();
        Console.WriteLine("equip: loads " + Application.loadedLevelName);

        Engine.Reset();
        Console.WriteLine("== game");
        // GunHanddle.Start picks Guns[equippedWeapon], so the gun equipped above decides which of
        // these damages is used.
        LevelManager level = GameScene(20, 30, 40, 50, 60);
        // The outer Target is hit directly with 1, the head-shot case, and the inner part is
        // discarded; the other enemies are hit through their part with 0.
        Target head = Enemy(100, out Target _);
        head.Hit(1);
        head.Hit(1);
        Enemy(80, out Target body);
        body.Hit(0);
        body.Hit(0);
        Target hostageTarget = Enemy(100, out Target hostage, true);
        hostage.Hit(0);
        hostageTarget.Hit(1);
        level.timerGame = 10;
        Engine.Frame(0.25f);
        Console.WriteLine($"gun damage {GunHanddle.instance.CurrentGun.damage}; kills {level.currKills}, head shots {level.currheadShots}, main tasks {level.currMainTask}, "
            + $"timerGame {level.timerGame}, popups {string.Join(" ", level.popUps.Where(p => p.activeSelf).Select(p => p.name))}");
        // A killed enemy's root leaves the scene after a delay: the tests find it still present at
        // 0.25 s and gone by 0.5 s.
        Console.Write($"hostage's target: health {hostageTarget.health}, isMainTarget {hostageTarget.isMainTarget}; enemies at 0.25 s: {Engine.scene.Count(g => g.name == "enemy")}");
        Engine.Frame(0.25f);
        Console.WriteLine($", at 0.5 s: {Engine.scene.Count(g => g.name == "enemy")}");
        energymenager energy = Make<energymenager>("player");
        // Frame(0) runs energymenager's Start without moving time; the test expects 100 after it.
        Engine.Frame(0);
        energy.hit();
        energy.hit();
        Console.WriteLine("energy after 2 hits: " + energy.playerenergy);

        Engine.Reset();
        Console.WriteLine("== loading");
        // Reset set Time.time to 0, so LoadLevel is queued for time 1 and runs within Frame(1),
        // which reaches exactly that time.
        Make<LoadingHandler>("loading").Invoke("LoadLevel", 1);
        Engine.Frame(1);
        Console.WriteLine($"ad requests {InterstitialAdShow.Instance.requests}, level loaded {Application.loadedLevel}");
    }
}
