using UnityEngine;

public class elevator_rookie_stealth : MonoBehaviour
{
    private Animator anim;
    private double tmr;


    // Start is called before the first frame update
    void Start()
    {
        tmr = 0;
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
     if (elevator_anim_sc.RookiesAnimGo)
     {
         anim.SetBool("Stealth", true);

         // Inside FixedUpdate, Time.deltaTime returns the fixed step. The reload comes about 4
         // seconds after the flag is set, and Start then clears the flag.
         tmr += Time.deltaTime;
         if(tmr > 4)
          UnityEngine.SceneManagement.SceneManager.LoadScene("MGF_ELEVATOR");
     }  
    }
}
