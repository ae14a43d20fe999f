/*
 * Heat decays each frame while between 0 and 100; once above 100, the material fades in and a
 * button appears that loads the scene at LevelIndex. OnGUI shows the value and a tinted bar.
 */
using UnityEngine;


public class termo_reakce : MonoBehaviour {
    public float heat;
    public Texture2D tex;
    public Material mat;
    public int LevelIndex; // v buildu
    public bool done;

    // Use this for initialization
    void Start() {
        // Start clears alpha so the material fades in from invisible.
        Color tmp = mat.color;
        tmp.a = 0;
        mat.color = tmp;
    }

    // Update is called once per frame
    void Update() {

        // Heat above 100 never decays, so done stays set.
        if (heat >= 0 && heat < 100) {
            heat -= Time.deltaTime * 16;
        }


        if (heat > 100) {

            Color tmp = mat.color;
            // About ten frames above 100 reach full opacity.
            tmp.a += 0.1f;
            mat.color = tmp;
            done = true;
        }
    }

    void OnGUI() {

        if (done) {
          if (GUI.Button(new Rect(Screen.width - 110, 80, 100, 50), "Next Level")) {
              Application.LoadLevel(LevelIndex);
          }
        }
            
        GUI.Label(new Rect(10, 50, 200, 20), "Reakce: " + heat);

        if (heat < 30) {
            GUI.color = Color.cyan;
        }
        if (heat > 80) {
            GUI.color = Color.magenta;
        }
        // Later checks override earlier ones, so above 99 white replaces magenta.
        if (heat > 99) {
            GUI.color = Color.white;
        }
        // Height is twice heat: heat 50 draws a 100-pixel bar.
        GUI.DrawTexture(new Rect(10, 100, 30, heat * 2), tex);

    }

    public float Heat {
        get { return heat; }
        set { heat = value; }
    }

}
