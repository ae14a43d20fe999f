/*
 * Raises a win flag once this object's x scale passes velikost, then shows a centred "You win"
 * button that loads build index level. The flag is never cleared.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    public float velikost;
    public int level;
    bool konec;

    void Start () {
        
	}
	
	void Update () {
	    if(transform.localScale.x > velikost)
        {
            konec = true;
        }
	}

    void OnGUI()
    {
        if(konec == true && GUI.Button(new Rect(Screen.width / 2 - 50, Screen.height / 2 - 25, 100, 50), "You win"))
        {
            Application.LoadLevel(level);
        }
    }
}
