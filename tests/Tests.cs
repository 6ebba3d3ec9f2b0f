/*
 * Checks the scripts' behaviour against the stub engine, building each scene with Scenes and
 * driving it by Engine.Frame calls and direct method calls. The constructor runs before each test
 * and wipes the scene, pending invokes, time and PlayerPrefs, so one test's saved chapter or
 * currency cannot leak into the next. Each test then reads back fields, active flags, texts and
 * PlayerPrefs to check the outcome.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

// The stand-in's scene, time and PlayerPrefs are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests {

    public Tests() {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void BikeTriggerIsOneForOneFrameOnceTimestepRunsOut() {
        Animationplay bike = Make<Animationplay>("bike");
        bike.anim = bike.gameObject.AddComponent<Animator>();
        bike.timestep = 0.3f;
        string frames = "";
        for (int i = 0; i < 9; i++) {
            Engine.Frame(0.125f);
            frames += bike.anim.GetInteger("Menubikeanim");
        }
        // With 0.125 s frames the 1s fall in frames 4 and 8, when Time.time is 0.5 and 1.0.
        Assert.Equal("000100010", frames);
    }

    [Fact]
    public void RockTurns25DegreesAboutXEachFrameFromStartOn() {
        rockRotate rock = Make<rockRotate>("rock");
        Engine.Frame(0.1f);
        // The first frame, which runs Start and then Update, already gives 50, two steps of 25;
        // the next frame adds one more step.
        Assert.Equal(50, rock.transform.eulerAngles.x);
        Engine.Frame(0.1f);
        Assert.Equal(75, rock.transform.eulerAngles.x);
    }

    [Fact]
    public void LoadingRequestsOneAdThenLoadsLevel1() {
        // The ad stub's counter is a static field that neither Reset nor DeleteAll clears, so it
        // is zeroed here.
        InterstitialAdShow.Instance.requests = 0;
        Make<LoadingHandler>("loading").Invoke("LoadLevel", 1);
        // Invoke queued LoadLevel for time 1; this frame moves Time.time to 1 and runs every entry
        // due at or before it.
        Engine.Frame(1);
        Assert.Equal(1, InterstitialAdShow.Instance.requests);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void BodyHitsThroughAPartKillOnceHealthReachesZero() {
        LevelManager level = GameScene(30);
        Target body = Enemy(50, out Target part);
        // Hits through the inner part with 0 take the gun's 30 off the outer Target: 50 becomes
        // 20.
        part.Hit(0);
        Assert.Equal(20, body.health);
        Assert.Equal(0, level.currKills + level.currMainTask);
        // The second hit takes health to -10; the third must not count a second kill, as kills and
        // main tasks stay 1.
        part.Hit(0);
        part.Hit(0);
        Assert.Equal(1, level.currKills);
        Assert.Equal(1, level.currMainTask);
        Assert.Equal(0, level.currheadShots);
        // The root is still present at 0.25 s and gone by 0.5 s, so its removal is delayed by more
        // than 0.25 s and at most 0.5 s.
        Engine.Frame(0.25f);
        Assert.Contains(body.parentObj, Engine.scene);
        Engine.Frame(0.25f);
        Assert.DoesNotContain(body.parentObj, Engine.scene);
    }

    [Fact]
    public void HeadShotTakesTwiceTheDamage() {
        LevelManager level = GameScene(30);
        Target head = Enemy(100, out Target _);
        // Hit(1) with a 30 damage gun takes 60: 100 becomes 40, and the third hit, reaching -20,
        // raises popUps[2] and counts a head shot.
        head.Hit(1);
        Assert.Equal(40, head.health);
        Assert.False(level.popUps[2].activeSelf);
        head.Hit(1);
        head.Hit(1);
        Assert.True(level.popUps[2].activeSelf);
        Assert.Equal(1, level.currKills);
        Assert.Equal(1, level.currheadShots);
    }

    [Fact]
    public void HostageHitIgnoresLaterHitsAndCutsTheTimer() {
        LevelManager level = GameScene(30);
        Target target = Enemy(100, out Target hostage, true);
        hostage.Hit(0);
        Assert.True(level.popUps[3].activeSelf);
        target.Hit(1);
        Assert.Equal(100, target.health);
        // The timer is set after the hostage hit and is still cut, so the cut happens in a later
        // frame rather than inside Hit.
        level.timerGame = 10;
        Engine.Frame(0.1f);
        Assert.False(target.isMainTarget);
        Assert.Equal(3, level.timerGame);
        level.timerGame = 2;
        Engine.Frame(0.1f);
        Assert.Equal(2, level.timerGame);
    }

    [Fact]
    public void EnergyStartsAt100AndLoses10AHit() {
        energymenager energy = Make<energymenager>("player");
        // Start, run by this first frame, sets energy to 100.
        Engine.Frame(0.1f);
        Assert.Equal(100, energy.playerenergy);
        energy.hit();
        Assert.Equal(90, energy.playerenergy);
    }

    [Fact]
    public void WeaponScreenStartShowsTheHighestUnlockedGun() {
        PlayerPrefs.SetInt("chapter", 1);
        WeaponManager screen = WeaponScreen(1);
        Assert.Equal(2, screen.indexWeapon);
        Assert.Equal(new[] { false, false, true, false, false }, screen.weaponObjs.Select(g => g.activeSelf));
        Assert.False(screen.weaponLockObj.activeSelf);
        Assert.True(screen.EquipBtnObj.activeSelf);
        // Chapter 1 starts on gun 2: clips 5 is clipSizeGuns[2], magazines 10 is 50 ammo over that
        // clip size, and the price text carries a leading space before clipPriceGuns[2].
        Assert.Equal("Equip & Start Mission", screen.LockedText.text);
        Assert.Equal("5", screen.clipsWeaponScreenText.text);
        Assert.Equal("10", screen.magazinesWeaponScreenText.text);
        Assert.Equal(" 200", screen.ammoPackPriceWeaponScreenText.text);
        Assert.Equal(new[] { 0.5f, 3 / 6f, 3 / 7f, 3 / 9f, 3 / 8f }, screen.weaponsAttributes.Select(i => i.fillAmount));
    }

    [Fact]
    public void CheckWeaponsUnlocksByChapterAndLocks() {
        // The screen is made bare, with none of WeaponScreen's objects or arrays, and no frame
        // runs, so CheckWeapons is called before Start.
        WeaponManager screen = Make<WeaponManager>("weapons");
        // Each row is chapter, locks and the expected index, e.g. chapter 0 gives 0 with 3 locks
        // but 1 with 4.
        int[,] cases = { { 0, 3, 0 }, { 0, 4, 1 }, { 1, 3, 2 }, { 1, 4, 3 }, { 2, 1, 4 }, { 2, 4, 4 } };
        for (int i = 0; i < cases.GetLength(0); i++) {
            PlayerPrefs.SetInt("chapter", cases[i, 0]);
            PlayerPrefs.SetInt("locks", cases[i, 1]);
            screen.CheckWeapons(0);
            Assert.Equal(cases[i, 2], screen.indexWeapon);
        }
        PlayerPrefs.SetInt("chapter", 3);
        PlayerPrefs.SetInt("weapon", 1);
        // The same prefs give 4 with argument 1 and 1 with argument 0, so the argument changes
        // which rule picks the index.
        screen.CheckWeapons(1);
        Assert.Equal(4, screen.indexWeapon);
        screen.CheckWeapons(0);
        Assert.Equal(1, screen.indexWeapon);
    }

    [Fact]
    public void NextAndPrevShowLocksAndHideTheArrowAtEachEnd() {
        WeaponManager screen = WeaponScreen(0);
        Assert.False(screen.prevBtnObj.activeSelf);
        screen.NextWeapon();
        Assert.True(screen.weaponLockObj.activeSelf);
        Assert.False(screen.EquipBtnObj.activeSelf);
        // Gun 1 is locked on chapter 0, so the lock shows, equip hides and the text names the task
        // that unlocks it.
        Assert.Equal("Complete task # 3 (Chapter # 1) To unlock", screen.LockedText.text);
        for (int i = 0; i < 3; i++) screen.NextWeapon();
        Assert.Equal(4, screen.indexWeapon);
        Assert.False(screen.nextBtnObj.activeSelf);
        screen.PrevWeapon();
        Assert.Equal(3, screen.indexWeapon);
        Assert.True(screen.nextBtnObj.activeSelf);
    }

    [Fact]
    public void BuyAmmoTakesThePriceOrShowsNotEnoughCurrency() {
        WeaponManager screen = WeaponScreen(0);
        PlayerPrefs.SetInt("currency", 99);
        // 99 is below gun 0's price of 100, so nothing is bought and the warning shows; Frame(2)
        // hides it again.
        screen.BuyAmmo();
        Assert.True(screen.notEnoughCurrency.activeSelf);
        Assert.Equal(60, screen.totalAmmoGuns[0]);
        Assert.Equal(99, PlayerPrefs.GetInt("currency", 0));
        Engine.Frame(2);
        Assert.False(screen.notEnoughCurrency.activeSelf);
        PlayerPrefs.SetInt("currency", 150);
        screen.BuyAmmo();
        // 150 minus the price 100 leaves 50; ammo grows by one clip of 6 to 66, and magazines
        // reads 66 over 6, 11.
        Assert.Equal(50, PlayerPrefs.GetInt("currency", 0));
        Assert.Equal(66, screen.totalAmmoGuns[0]);
        Assert.Equal("11", screen.magazinesWeaponScreenText.text);
        // A fresh screen built without Reset starts at 66, so the bought ammo outlives the object
        // and is read back when the new screen starts.
        Assert.Equal(66, WeaponScreen(0).totalAmmoGuns[0]);
    }

    [Fact]
    public void EquipStartsTheChaptersMapWithThatGun() {
        PlayerPrefs.SetInt("chapter", 1);
        WeaponScreen(1).EquipGun();
        Assert.Equal("Map2", Application.loadedLevelName);
        Engine.Reset();
        GameScene(10, 20, 30);
        Target body = Enemy(100, out Target part);
        part.Hit(0);
        // The part's hit takes 30, Guns[2]'s damage, the index the chapter 1 screen starts on and
        // equips, carried over through PlayerPrefs.
        Assert.Equal(70, body.health);
    }
}
