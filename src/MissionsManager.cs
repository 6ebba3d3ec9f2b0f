/*
 * Exposes the chosen chapter index through a static Instance that each Awake overwrites with the
 * newest object.
 */
using UnityEngine;

public class MissionsManager : MonoBehaviour {

    private static MissionsManager instance;

    public static MissionsManager Instance {
        get {
            return instance;
        }
    }

    // The chapter chosen to play.
    public int indexChp = 0;

    void Awake() {
        instance = this;
    }
}
