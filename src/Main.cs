/*
 * Drives the wave sequence and wraps PlayerPrefs with optional logging. Start restores the saved
 * wave, numbers the Vlny entries by array order and loads the current wave. GetNewWave copies
 * speed, spawn frequency, duration and ship list from the matching entry, replaces the next-wave
 * banner, saves the wave and switches the environment. Each frame Waves counts wave time; once it
 * has run out and no "Enemy" objects remain, it moves to the next wave or, on the last one, marks
 * the level complete. Other scripts read the current values through the getters.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Main : MonoBehaviour
{
    private GameObject gui;

    public int vlna = 1;
    public bool JsemBuh = false;
    public Vlna[] Vlny;
    public float rychlost = 1;
    public float frekvence = 5;
    public float GameTime;
    public float waveTime;
    public float CurrWaveTime = 0;
    public string tagOfEnemy = "Enemy1";
    public int MaxWaves;
    private bool setWave = false;
    public GameObject NextWaveText;
    GameObject NexWaveInstance;
    public Vlna currentWave;
    public Texty txt;
    GameObject[] lodicky;

    bool levelComplete = false;

    public bool loging = true;

    // Use this for initialization
    void Start()
    {
        gui = GameObject.FindGameObjectWithTag("GUI");
        txt = (Texty)gui.GetComponent(typeof(Texty));
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run keeps vlna at 1.
        if (LoadInt("Vlna") > 1)
        {
            vlna = LoadInt("Vlna");
        }
        for (int x = 0; x < Vlny.Length; x++)
        {
            // Poradi is overwritten by array position, so the inspector order of Vlny sets the
            // wave order: Vlny[0] is wave 1.
            Vlny[x].Poradi = x + 1;
        }
        GetNewWave();
    }

    public void save(string jmeno, int body, string gun = "") {
        PlayerPrefs.SetInt(jmeno, body);
        if (loging) {
            Debug.Log("Saving int, key: "+jmeno+" - value: "+body);
        }
        // A non-empty gun name is stored as its own key with the value 1.
        if (gun != string.Empty) {
            PlayerPrefs.SetInt(gun, 1);
            if (loging)
            {
                Debug.Log("Saving, key: " + gun + " - value: " + 1);
            }
        }
    }
    public void SaveString(string jmeno, string hodnota)
    {
        if (loging)
        {
            Debug.Log("Ukládám string, key: " + jmeno + " - value: " + hodnota);
        }
        PlayerPrefs.SetString(jmeno, hodnota);
        
    }
    public string LoadString(string jmeno)
    {
        string nazev = PlayerPrefs.GetString(jmeno);
        if (loging)
        {
            Debug.Log("Načítám string, key: " + jmeno + " - value: " + nazev);
        }
        return nazev;

    }
    public void save2(string jmeno, float body, string gun = "") {
        PlayerPrefs.SetFloat(jmeno, body);
        if (loging) {
            Debug.Log("Saving float, key: " + jmeno + " - value: " + body);
        }
        if (gun != string.Empty) {
            PlayerPrefs.SetInt(gun, 1);
            if (loging) {
                Debug.Log("Saving, key: " + gun + " - value: " + 1);
            }
        }
    }
    public void saveFloat(string klic, float cislo) {
        PlayerPrefs.SetFloat(klic, cislo);
        if (loging) {
            Debug.Log("Saving float, key: " + klic + " - value: " + cislo);
        }
    }
    public float LoadFloat(string klic) {
        if (loging) {
            Debug.Log("Loading float, key: " + klic + " - value: " + PlayerPrefs.GetFloat(klic));
        }
        return PlayerPrefs.GetFloat(klic);
    }
    /// <summary>
    /// Wipes every stored key, including Vlna and VlnaMax, then reloads the scene so Start begins
    /// again from wave 1.
    /// </summary>
    public void Reset() {
        PlayerPrefs.DeleteAll();
        if (loging) {
            Debug.Log("Deleting all");
        }
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public int LoadInt(string jmeno) {
        if (loging) {
            Debug.Log("Loading Int, key: " + jmeno + " - value: " + PlayerPrefs.GetInt(jmeno));
        }
        return PlayerPrefs.GetInt(jmeno);
    }
    public int LoadGun(string gun) {
        if (loging) {
            Debug.Log("Loading Gun, key: " + gun + " - value: " + PlayerPrefs.GetInt(gun));
        }
        return PlayerPrefs.GetInt(gun);
    }
    private void GetNewWave(int FastSwitch = 0)
    {
        // Zeroed first, so a vlna with no matching entry leaves speed, frequency and duration at
        // 0.
        rychlost = 0;
        frekvence = 0;
        waveTime = 0;

        // The ad shows on even waves above 4 (6, 8, 10...) and only when the wave was reached by
        // play; NextWave and PreviousWave pass 1 to skip it.
        if (vlna % 2 == 0 && vlna > 4 && FastSwitch == 0){
            AdManager ad = (AdManager)GetComponent(typeof(AdManager));
            ad.ShowAdd();
        }

        for (int x = 0; x < Vlny.Length; x++)
        {
            if (Vlny[x].Poradi == vlna)
            {
                rychlost = Vlny[x].rychlostNepratel;
                frekvence = Vlny[x].frekvenceSpawnu;
                waveTime = Vlny[x].DelkaVlny;
                lodicky = Vlny[x].Lodicky;
                currentWave = Vlny[x];
            }
        }
        // Any existing banner is removed before a new one is made, so banners do not stack.
        Destroy(GameObject.FindGameObjectWithTag("Next wave"));
        Instantiate(NextWaveText);

        // Saving here makes a reload start at this wave.
        save("Vlna", vlna, string.Empty);

        ZmenaProstredi zpro = (ZmenaProstredi)gameObject.GetComponent(typeof(ZmenaProstredi));
        zpro.Switch_prostredi(vlna);
    }

    public void NextWave()
    {
        // Manual skipping stops at the highest wave reached: with VlnaMax 5, vlna can go 4 to 5
        // but not past 5, unless JsemBuh is set.
        if (LoadInt("VlnaMax") > vlna || JsemBuh)
        {
            vlna++;
            CurrWaveTime = 0;
            GetNewWave(1);
        }

    }
    public void PreviousWave()
    {
        if (vlna > 1)
        {
            vlna--;
            CurrWaveTime = 0;
            GetNewWave(1);
        }
    }

    private void Waves()
    {
        GameTime = GameTime + Time.deltaTime;
        // Time counts until it passes waveTime; after that the wave ends only when no
        // "Enemy"-tagged objects remain.
        if (CurrWaveTime <= waveTime)
        {
            CurrWaveTime = CurrWaveTime + Time.deltaTime;
        }
        else if ((GameObject.FindGameObjectsWithTag("Enemy").Length == 0 ) && vlna < Vlny.Length)
        {
            vlna++;
            // Saving the highest wave reached unlocks NextWave up to it.
            save("VlnaMax", Mathf.Max(vlna, LoadInt("VlnaMax")), string.Empty);


            CurrWaveTime = 0;
            GetNewWave();
        }
        else if ((GameObject.FindGameObjectsWithTag("Enemy").Length == 0 ) && vlna == Vlny.Length && txt.getLives() > 0)
        {
            // Setting levelComplete stops Update from calling Waves, so this branch runs once, and
            // only while the player still has lives.
            levelComplete = true;
            txt.setLevel(true);
        }
        else
        {
            // While the expired wave waits for its last enemies, GetEnemy returns null.
            lodicky = null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!levelComplete)
        {
            Waves();
        }
    }
    public void SetRchlost(float rychl)
    {
        this.rychlost = rychl;
    }
    public float GetRychlost()
    {
        return rychlost;
    }
    public void SetFrekvence(float frekven)
    {
        this.frekvence = frekven;
    }
    public float GetFrekvence()
    {
        return frekvence;
    }

    public void SetEnemy(string enem)
    {
        this.tagOfEnemy = enem;
    }
    public GameObject[] GetEnemy()
    {
        return lodicky;
    }
    public int getVlna()
    {
        return vlna;
    }
}
