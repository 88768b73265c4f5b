/*
 * Runs an elevator cutscene. Start hides the codec and the four rookie objects and clears the
 * shared static flags. Each frame, CodecCall2 shows the codec on a timer and later hides it again.
 * Once another script sets the static RookiesAnimGo, Update activates all four rookies.
 */
using UnityEngine;

public class elevator_anim_sc : MonoBehaviour
{
	public GameObject codec;
    
    public static bool Codec1On;
    public static bool Codec2On;
    public static bool Codec3On;
    public static bool Codec4On;
    private float tmrForElevatorCodec1;
    private float tmrForElevatorCodec2;
    public static bool elevatorStop;
    public static bool cantMove;

	public static bool RookiesAnimGo;
	public GameObject rook1;
	public GameObject rook2;
	public GameObject rook3;
	public GameObject rook4;

    public static bool OnPause = false;

    private double tmrCodec;


    // Start is called before the first frame update
    void Start()
    {	
    	codec.SetActive(false);

        // Static flags keep their values when the scene is reloaded, so they are reset here each
        // time the scene starts.
        Codec1On = false;
        Codec2On = false;
        Codec3On = false;
        Codec4On = false;

        tmrForElevatorCodec1 = 0f;
        tmrForElevatorCodec2 = 0f;

		RookiesAnimGo = false;
		
		rook1.SetActive(false);
		rook2.SetActive(false);
		rook3.SetActive(false);
		rook4.SetActive(false);

        tmrCodec = 0;

        anim = GetComponent<Animator>();


        HeroBehaviorMGF.Codec2On = false;
        HeroBehaviorMGF.Codec1On = false;
        HeroBehaviorMGF.Codec4On = false;
    }

    // Update is called once per frame
    void Update()
    {
        
        CodecCall2();

		if (RookiesAnimGo)
		{
			rook1.SetActive(true);
			rook2.SetActive(true);
			rook3.SetActive(true);
			rook4.SetActive(true);
		}
        

        
    }
    
    private void CodecCall2()
    {
        tmrForElevatorCodec1 += Time.deltaTime;
        // tmrCodec only counts after 2 s. So the codec appears at about 3 s of scene time, and
        // Codec3On is set at about 5 s.
        if(tmrForElevatorCodec1 > 2f)
        {
            tmrCodec += Time.deltaTime;
            if(tmrCodec > 1 && tmrCodec < 10)
            {
                codec.SetActive(true);
                    if (tmrCodec > 3)
                    {
                        Codec3On = true;
                    }
             }
        }

        // This runs after the SetActive(true) above in the same frame, so the codec stays hidden
        // once Codec3On is set.
        if(Codec3On)
        {
            codec.SetActive(false);
        }
    }

    private Animator anim;


}
