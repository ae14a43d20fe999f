using UnityEngine;
using UnityEngine.SceneManagement;

public class Matice : MonoBehaviour {

    public GameObject objekt;
    public int sirka;
    public int vyska;
    public int rozestup;
    Vector3 pozice;

    // Use this for initialization
    void Start () {
        //hlavní cyklus pro zobrazení matice
        for (int y = 0; y < vyska; y++)//výška
        {
            // Offsets increase before each placement, so the grid starts at (rozestup, rozestup),
            // not the origin. With sirka 3 and rozestup 2, x takes 2, 4, 6; z stays 0.
            pozice.y += rozestup; //každý řádek zvýší vysku
            pozice.x = 0;
            for (int i = 0; i < sirka; i++)//šířka
            {
                pozice.x += rozestup; //každý sloupec zvýší šířku
                GameObject new_objekt = Instantiate(objekt);//vytvoření objektu
                new_objekt.SetActive(true);//aktivace objektu
                new_objekt.transform.position = pozice;//nastavení pozice
            }
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
