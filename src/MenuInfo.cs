/*
 * Main-menu screen. Start hides the loading panel, shows the saved "Score" with thousands
 * separators and no decimals, and shows the wave from "Vlna". StartGame shows the panel and loads
 * "Level1_NEW". PlayerPrefs.GetInt returns 0 for keys that do not exist.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuInfo : MonoBehaviour {

    public Text coins, waves;
    public GameObject loading;

	// Use this for initialization
	void Start () {
        loading.SetActive(false);
        coins.text = string.Format("{0:n0}", PlayerPrefs.GetInt("Score"));
        waves.text = "Current wave: " + (PlayerPrefs.GetInt("Vlna").ToString());
	}

    public void StartGame()
    {
        loading.SetActive(true);
        SceneManager.LoadScene("Level1_NEW");
    }
}
