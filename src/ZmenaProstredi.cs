/*
 * Switch_prostredi picks one of four scenery objects from the wave number and raises the audio
 * pitch as waves advance.
 */
using UnityEngine;

public class ZmenaProstredi : MonoBehaviour {


    public GameObject jaro;
    public GameObject leto;
    public GameObject podzim;
    public GameObject zima;
   
	// Use this for initialization
	void Start () {
	
	}

    public void Switch_prostredi(int vlna)
    {
        AudioSource audios = (AudioSource)GetComponent(typeof(AudioSource));
        // Pitch grows by 0.023 per wave from a base of 0.6: wave 10 gives 0.83.
        audios.pitch = (vlna*0.023f)+0.6f;

        // The ranges do not overlap, so exactly one object stays active: leto up to 7, podzim 8 to
        // 14, zima 15 to 22, jaro above 22.
        if (vlna<=7)
        {
            leto.SetActive(true);
            podzim.SetActive(false);
            zima.SetActive(false);
            jaro.SetActive(false);
        }
        if ((vlna > 7)&&( vlna<=14))
        {
            leto.SetActive(false);
            podzim.SetActive(true);
            zima.SetActive(false);
            jaro.SetActive(false);
        }
        if ((vlna > 14)&&( vlna<=22))
        {
            leto.SetActive(false);
            podzim.SetActive(false);
            zima.SetActive(true);
            jaro.SetActive(false);
        }
        if (vlna > 22)
        {
            leto.SetActive(false);
            podzim.SetActive(false);
            zima.SetActive(false);
            jaro.SetActive(true);
        }
    }
}
