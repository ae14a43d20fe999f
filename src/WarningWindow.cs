/*
 * Shows and hides a window object; closing it also sets the time scale back to 1.
 */
using UnityEngine;

public class WarningWindow : MonoBehaviour {

    public GameObject window;

  public  void OpenWindow()
    {
      window.SetActive(true);
       
    }

    public void CloseWindow()
    {
        window.SetActive(false);
        Time.timeScale = 1;
    }
}
