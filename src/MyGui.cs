using UnityEngine;
using UnityEngine.SceneManagement;

public class MyGui : MonoBehaviour {

    public int thisLevelIndex; //aktualni cislo v build seni pro restartování "Try Again" 

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width - 110, 10, 100, 50), "Try again"))
        {
            // The build index is read at click time and replaces the Inspector value, so the
            // active scene restarts.
            thisLevelIndex = SceneManager.GetActiveScene().buildIndex;
            Application.LoadLevel(thisLevelIndex);
        }
    }
}
