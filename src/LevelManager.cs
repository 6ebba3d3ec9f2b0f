/*
 * Holds the level's task, kill and head-shot counts, the game timer and its pop-ups; each Awake
 * overwrites the static Instance with the newest object.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

    private static LevelManager instance;

    public static LevelManager Instance {
        get {
            return instance;
        }
    }

    public int currMainTask = 0;
    public int currKills = 0;
    public int currheadShots = 0;
    public float timerGame;

    public GameObject[] popUps;

    void Awake() {
        instance = this;
    }

    public void ShowPopUp(int num) {
        popUps[num].SetActive(true);
    }
}
