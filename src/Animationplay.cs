using UnityEngine;

public class Animationplay : MonoBehaviour
{
    public Animator anim;
    public float timer;
    public float timestep;

    // Start is called before the first frame update
    void Start()
    {
        // Starting full makes the first trigger wait one interval.
        this.timer = timestep;
        this.anim.SetInteger("Menubikeanim", 0);
        this.anim.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.timer < 0)
        {
            // Stays 1 for just this frame; the next Update sets it back to 0.
            this.anim.SetInteger("Menubikeanim", 1);
            this.timer = timestep;
        }
        else
        {
            this.timer -= Time.deltaTime;
            this.anim.SetInteger("Menubikeanim", 0);
        }
    }
}
