/*
 * Handles bullet hits on a target's inner and outer parts and turns depleted health into kill,
 * headshot and main-task counts on LevelManager. An inner part forwards damage to the Target on
 * its parent transform and calls the parent's Hit once its own health is spent. A hostage inner
 * part instead flags the parent, which makes every later Hit on that parent do nothing. Each
 * frame, a flagged Target stops counting as a main target and cuts the game timer to at most 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class Target : MonoBehaviour {

    public bool isMainTarget = false;
    public bool isHeadHit = false;
    public bool isBodyHit = false;
    public GameObject parentObj;
    public float health;
    public bool isHostage = false;
    public bool isInner = false;

    public bool hostageHit = false;
    public bool isDead = false;

	// Use this for initialization
	void Start () {
        hostageHit = false;
	}


    public void Hit(int num) {
        // Once a hostage has been hit, this object ignores all further hits.
        if (!hostageHit) {
            // Inner parts expect their parent transform to carry a Target, which receives the
            // damage and counters.
            Target objParent = transform.parent.gameObject.GetComponent<Target>();
            if (isInner) {
                if (isHostage) {
                    objParent.hostageHit = true;
                    LevelManager.Instance.ShowPopUp(3);
                } else {
                    if (objParent.health > 0) {
                        objParent.health = objParent.health - GunHanddle.instance.CurrentGun.damage;
                    }
                    // This checks this part's own health, not the parent's, before passing Hit(0)
                    // to the parent.
                    if (health <= 0) {
                        objParent.isBodyHit = true;
                        objParent.Hit(0);
                    }
                }
            } else {
                // A num of 1 deals double gun damage, e.g. damage 50 on health 100 leaves 0 and
                // counts as a headshot.
                if (num == 1) {
                    if (health > 0) {
                        health = health - GunHanddle.instance.CurrentGun.damage * 2;
                    }
                    if (health <= 0) {
                        isHeadHit = true;
                        isBodyHit = true;
                        LevelManager.Instance.ShowPopUp(2);
                    }
                }
                // isDead makes the counters rise only once per target, even if Hit keeps arriving
                // during the 0.5 second destroy delay.
                if (health <= 0 && !isDead) {
                    isDead = true;
                    if (isMainTarget) {
                        LevelManager.Instance.currMainTask = LevelManager.Instance.currMainTask + 1;
                    }
                    if (isBodyHit) {                 
                        LevelManager.Instance.currKills = LevelManager.Instance.currKills + 1;
                    }
                    if (isHeadHit) {
                        LevelManager.Instance.currheadShots = LevelManager.Instance.currheadShots + 1;
                    }                    
                    Destroy(parentObj, 0.5f);
                }
            }
        }       
    }
    
	// Update is called once per frame
	void Update () {
        if (hostageHit) {
            isMainTarget = false;
            if (LevelManager.Instance.timerGame > 3) {
                LevelManager.Instance.timerGame = 3;
            }
        }       
    }
}
