using UnityEngine;

public class energymenager : MonoBehaviour {


	
	public int playerenergy;
		
	int i = 0;

	private static energymenager instance;
	
	public static energymenager Instance {
		get {			
			return instance;
		}
	}
	
	void Awake() {
		instance = this;	
	}

	// Use this for initialization
	void Start () {

		playerenergy = 100;
	}

	void gameover(){
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Energy starts at 100, so ten hits bring it to 0.
	/// </summary>
	public void hit() {
		playerenergy -= 10;	

	}
}
