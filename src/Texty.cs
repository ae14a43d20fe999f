/*
 * Start loads coins and lives through the Main component on the Loader object, finds every gun
 * through the Kanon component on the Target object and equips the last saved gun. The field sh is
 * the equipped Shot that every shop method and RefreshTxt read, so nactiZbrane has to point it at
 * a gun before anything refreshes the texts. Shop buttons take the price from body, change sh and
 * save the new value under the current gun's name. Shot calls RefresMagazine after each round.
 * Update redraws the HUD every frame, toggles the exit window, moves the wave progress bar and
 * runs slow motion.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

/// <summary>
/// In-game UI and shop: holds coins (body) and lives, applies upgrades to the equipped gun and
/// saves each change immediately.
/// </summary>
public class Texty : MonoBehaviour {

    public Text score;    
    public Text Lives;    
    public Text info;
    public GameObject ShopGui;
    public GameObject shop;

    public Text rateBtnText;
    public Text scaleBtnText;
    public Text numberBtnText;

    public Text rateText;
    public Text scaleText;
    public Text numberText;

    public Text txtMagazineCount;
    public Text txtMagazineCountFooter;
    public Text txtMagazinePrice;

    public Text txtLivesCount;
    public Text txtLivesPrice;

    public Text NamerateText;
    public Text NamescaleText;
    public Text NamenumberText;

    public Text EquipText1;
    public Text EquipText2;

    public RectTransform NextWaweInfoBar;

    public GameObject NextLevelWindow;
    public GameObject GameOverWindow;
    public GameObject ExitWindow;
    public GameObject MagazinePanel;

    /// <summary>
    /// Start replaces this with the saved Score, so the initial value only matters before Start
    /// runs.
    /// </summary>
    private int body = 210;
    /// <summary>
    /// Goes up together with the equipped gun's barrel count in UprageMoberBullets but is never
    /// loaded from a save, so it starts at 1 again on each Start.
    /// </summary>
    public int pocetStrel = 1;
    public int livesPrice = 1000;

	public int lives =100;
	public int timeSlow=2;

    private string[] moznezbrane = new string[2] { "Machine-Gun", "Shotgun" };
    public GUISkin skin;                                        // The GUISkin to use.
    /// <summary>
    /// Integer division happens before the float conversion: a screen 1080 high gives 180, and 1000
    /// gives 166.
    /// </summary>
    private float vyska = Screen.height / 6;
    private float sirka = Screen.width / 5;
    public string Thislevel;
    public string NameNextLevel;
    public GameObject bullet;

    private bool slow = false;
    public bool nextLev = false;//jestliže je true, tak se nabízí další level,  "tutoriál", ztvácení... apod. 
    private bool shoping = false;
    private int numberofBuyedGuns=0;
    private float timePom;
    private string retezec;
    private string equped;
    string nameOfCurrentGun = "Kanon";
    int maxWaves;

    /// <summary>
    /// Set only by nactiZbrane, to the gun whose equiped flag is true.
    /// </summary>
    Shot sh;
    GameObject shotobj;
    /// <summary>
    /// Start allocates ten slots, and FindBuyedGuns scans this array by name.
    /// </summary>
    string[] koupeno;
    private Main m;
    private GameObject loader;
    // Use this for initialization
    void Start()
    {

        loader = GameObject.FindGameObjectWithTag("Loader");
        m = loader.GetComponent<Main>();


        // Zero saved lives counts as unsaved and starts at 10, so reaching 0 lives does not carry
        // over into the next load.
        if (m.LoadInt("Lives") != 0)
        {
            lives = m.LoadInt("Lives");
        }
        else
        {
           lives = 10;
        }

        txtLivesPrice.text = livesPrice + string.Empty;

        // Coins are read from the save on every scene start, so each scene sees what the previous
        // one saved.
        body = m.LoadInt("Score");
   
        // Time scale carries over a scene load, and GameOver, NextLevel and the shop leave it at
        // 0, so it is reset here.
        Time.timeScale = 1;

        koupeno = new string[10];

     
      

        // Must run before RefreshTxt, which reads sh for every label it fills.
        nactiZbrane();
        string GunName = m.LoadString("Lastgun");
        // With no saved gun name the inspector's equiped flags decide which gun sh points at.
        if (GunName != string.Empty)
        {
            EquipGun(GunName);
        }

        maxWaves = m.Vlny.Length;

        RefreshTxt();
    }



    /// <summary>
    /// Reloads saved prices, magazine and bought state into every gun, and points sh at the one
    /// marked equiped; if none is equipped sh keeps its old value.
    /// </summary>
    void nactiZbrane()
    {
      
        shotobj = GameObject.FindGameObjectWithTag("Target");
        Kanon pom = shotobj.GetComponent<Kanon>();
        GameObject[] zbrane = pom.Guns;
        // This local hides the field, so the equipped gun is stored through this.sh below.
        Shot sh = null;
        for (int i = 0; i < zbrane.Length; i++)
        {
            sh = zbrane[i].GetComponent<Shot>();


            // Saved prices are applied on top of what Shot.Start loaded, and a stored zero keeps
            // the current price.
            if (m.LoadInt(sh.NameOfGun + "CenaZaFrekvenci") != 0)
            {
                sh.CenaZaFrekvenci = m.LoadInt(sh.NameOfGun + "CenaZaFrekvenci");
            }
            if (m.LoadInt(sh.NameOfGun + "CenaZaPocetstrel") != 0)
            {
                sh.CenaZaPocet = m.LoadInt(sh.NameOfGun + "CenaZaPocetstrel");
            }
            if (m.LoadInt(sh.NameOfGun + "CenaZaBullet") != 0)
            {
                sh.CenaZaVelikost = m.LoadInt(sh.NameOfGun + "CenaZaBullet");
            }
            if (m.LoadInt(sh.NameOfGun + "Magazine") != 0)
            {
                sh.magazine = m.LoadInt(sh.NameOfGun + "Magazine");
            }
            // Here any nonzero saved value marks the gun as bought, while Shot.Start accepts only
            // 1.
            if (m.LoadInt(sh.NameOfGun + "koupeno") != 0)
            {
                sh.koupeno = true;
            }

            // If several guns are flagged equiped, the last one in Guns ends up in sh.
            if (zbrane[i].GetComponent<Shot>().equiped)
            {
                this.sh = zbrane[i].GetComponent<Shot>();
            }


          
        }

    }

    /// <summary>
    /// Deactivates all guns, then activates GunName if bought; otherwise tries to buy it and, on
    /// failure, re-equips the previous gun. An empty name leaves every gun disabled.
    /// </summary>
    public void EquipGun(string GunName)
    {
        shotobj = GameObject.FindGameObjectWithTag("Target");
        Kanon pom = shotobj.GetComponent<Kanon>();
        GameObject[] zbrane = pom.Guns;

        Debug.Log("Aktivuji zbraň " + GunName + " předešlá zbraň " + this.nameOfCurrentGun);

        // Every gun is disabled and unflagged first, so at most one is active when the loop ends.
        for (int i = 0; i < zbrane.Length; i++)
        {
            Shot currShot;
            currShot = zbrane[i].GetComponent<Shot>();
            currShot.equiped = false;
            currShot.podvozek.SetActive(false);
            zbrane[i].gameObject.SetActive(false);

            if ((currShot.NameOfGun == GunName )&& (GunName != string.Empty))
            {
         
                if (currShot.koupeno)
                {

                    currShot.equiped = true;
                    currShot.podvozek.SetActive(true);
                    zbrane[i].gameObject.SetActive(true);
                    nameOfCurrentGun = GunName;
                }
                else
                {

                    // BuyGun calls EquipGun itself on success, so this path returns without saving
                    // Lastgun here.
                    if (BuyGun(currShot))
                    {
                        return;
                    }
                    else
                    {
                        // Falls back to the previous gun name and returns, so guns later in Guns
                        // stay disabled from this pass.
                        this.EquipGun(this.nameOfCurrentGun);
                        return;
                    }

                }
                
                
            }
        }
        
        if (GunName !=string.Empty)
        {
            // Reached only when the loop did not return early, so the saved name is a gun that was
            // already bought.
            m.SaveString("Lastgun", nameOfCurrentGun); 
        }
        // Re-reads the guns so sh moves to the gun just flagged equiped before RefreshTxt shows
        // its stats.
        nactiZbrane();
        RefreshTxt(); 
    }



    void bulletTime()
    {
        // timePom drains by scaled time, so at time scale 0.2 a timePom of 1 lasts about five real
        // seconds.
        if (timePom > 0)
        {
            timePom = timePom - Time.deltaTime;
			Time.timeScale = 0.2f;
        }
        else
        {
            Time.timeScale = 1f;
            slow = false;
        }
        
        // Physics step is scaled with time so slow motion stays smooth: 0.2 time scale gives 0.004
        // s steps.
        Time.fixedDeltaTime = Time.timeScale * 0.02F;
    }


    /// <summary>
    /// Scans all ten slots without stopping early and returns true if any slot equals name.
    /// </summary>
    bool FindBuyedGuns(string name)
    {
        bool pom = false;
        for (int i = 0; i < koupeno.Length; i++)
        {
            if (koupeno[i] == name) pom = true;
        }
        return pom;
    }

    bool BuyGun(Shot gunToBuy)
    {
        // Refuses a gun that is already bought even when there are enough coins, so a gun is never
        // paid for twice.
        if (gunToBuy.PriceOfGun <= body && !gunToBuy.koupeno)
        {
            gunToBuy.koupeno = true;
            body = body - gunToBuy.PriceOfGun;
            m.save("Score", body);
            m.save(gunToBuy.NameOfGun + "koupeno", 1);
            // koupeno is now true, so this re-entry takes the bought branch, activates the gun and
            // saves Lastgun.
            EquipGun(gunToBuy.NameOfGun);
            return true;
        }

        return false;

    }
    public void BuyMagazine()
    {
        // The magazine price never grows, and the new count is saved under the current gun's name.
        if (sh.CenaZaMagazine <= body)
        {
            body = body - sh.CenaZaMagazine;
            // Each purchase adds 100 rounds.
            sh.magazine = sh.magazine + 100;
            m.save("Score", body);
            m.save(this.nameOfCurrentGun + "Magazine", sh.magazine);
            RefreshTxt();
        }

    }
    public void UpgradeLives()
    {
        if (livesPrice <= body)
        {
            body = body - livesPrice;
            m.save("Score", body);
            // setLives saves the new total and checks for game over itself.
            this.setLives(getLives() + 10);
            RefreshTxt();
        }
    }

    public void UprageFireRate()
    {
        string MyString = string.Empty + sh.CenaZaFrekvenci;

        if (sh.getFrekvence() < sh.maxFrekvence)
        {
            MyString = "MAX";
        }

        // Lower frekvence_stelby means faster fire; maxFrekvence is the smallest allowed interval.
        // E.g. 0.2 with step 0.02 drops to 0.18.
        if ((sh.getFrekvence() > sh.maxFrekvence) && (sh.CenaZaFrekvenci <= body))
        {
            sh.setFrekvence(sh.getFrekvence() - sh.FrekvenceKrok);
            body = body - sh.CenaZaFrekvenci;
            m.save("Score", body);
            m.save2(this.nameOfCurrentGun + "Frekvence", sh.getFrekvence());

            // Price multiplier of 1 keeps the price flat; 2 doubles it each upgrade.
            sh.CenaZaFrekvenci = (sh.CenaZaFrekvenci * sh.NasobekCenyFrekvence);
            m.save(this.nameOfCurrentGun + "CenaZaFrekvenci", sh.CenaZaFrekvenci);
        }
        else
        {
            MyString = "MAX";
        }
        RefreshTxt();
    }

    public void UprageMoberBullets()
    {
        string MyString = "5000";

        // The limit of 3 matches the most barrels CheckNumOfGuns can show; going from 2 to 3 costs
        // CenaZaPocet, then the price is multiplied by NasobekCenyPoctu.
        if (body >= sh.CenaZaPocet && sh.PocetStrel < 3)
        {
            sh.pocetStrel = sh.PocetStrel + 1;
            // Barrels are updated at once, so a new barrel appears while the shop is still open.
            sh.CheckNumOfGuns();

            this.pocetStrel = this.pocetStrel + 1;
            body = body - sh.CenaZaPocet;

            sh.CenaZaPocet = sh.CenaZaPocet * sh.NasobekCenyPoctu;
            m.save(this.nameOfCurrentGun + "pocetstrel", sh.PocetStrel);
            m.save(this.nameOfCurrentGun + "CenaZaPocetstrel", sh.CenaZaPocet);
            m.save("Score", body);
        }

        if (sh.PocetStrel == 3)
        {
            MyString = "max";
        }
        RefreshTxt();
    }
    public void UprageScale()
    {
        string MyString = string.Empty;

        // Allows growth up to maxvelikost when the step is positive, or shrinking when the step is
        // negative and the scale is still above the limit.
        if ((sh.VelikostKrok > 0 && sh.bulletScale < sh.maxvelikost) || (sh.VelikostKrok < 0 && sh.bulletScale > sh.maxvelikost))
        {
            if (body >= sh.CenaZaVelikost)
            {
                sh.bulletScale = sh.bulletScale + sh.VelikostKrok;
                body = body - sh.CenaZaVelikost;
                sh.CenaZaVelikost = (sh.CenaZaVelikost * sh.NasobekCenyVelikosti);
                m.saveFloat(this.nameOfCurrentGun + "Bullet", sh.bulletScale);
                m.save(this.nameOfCurrentGun + "CenaZaBullet", sh.CenaZaVelikost);
                m.save("Score", body);
            }
        }
        else
        {
            MyString = "MAX";
        }
        RefreshTxt();
    }

    public void RefresMagazine()
    {
        // Shot calls this after every round, so the magazine count is saved on each shot.
        txtMagazineCountFooter.text = sh.magazine + string.Empty;
        m.save(this.nameOfCurrentGun + "Magazine", sh.magazine);
    }

    void RefreshTxt()
    {
        rateText.text = "rate: " + sh.getFrekvence().ToString("0.00") + " / " + sh.maxFrekvence + " s";
        // Scale is shown as scale times 100 in cm, so 0.25 reads 25.
        scaleText.text = (sh.bulletScale * 100).ToString("0") + "/" + sh.maxvelikost * 100 + " cm";
        numberText.text = sh.pocetStrel + " / 3 bullets ";

        // Uses the same test as UprageScale, so the button shows MAX exactly when a purchase would
        // be refused.
        if ((sh.VelikostKrok > 0 && sh.bulletScale < sh.maxvelikost) || (sh.VelikostKrok < 0 && sh.bulletScale > sh.maxvelikost))
        {
            scaleBtnText.text = sh.CenaZaVelikost.ToString();
        }
        else
        {
            scaleBtnText.text = "MAX";
        }
        // Same boundary as UprageFireRate: a rate equal to maxFrekvence already shows MAX.
        if (sh.getFrekvence() > sh.maxFrekvence)
        {
            rateBtnText.text = sh.CenaZaFrekvenci.ToString();
        }
        else
        {
            rateBtnText.text = "MAX";
        }

        if (sh.pocetStrel < 3)
        {
            numberBtnText.text = sh.CenaZaPocet.ToString();
        }
        else
        {
            numberBtnText.text = "MAX";
        }
        NamerateText.text = sh.vylepseni1;
        NamenumberText.text = sh.vylepseni2;
        NamescaleText.text = sh.vylepseni3;

        // A negative magazine is treated as infinite ammo in the UI.
        if (sh.magazine<0)
        {
            txtMagazineCount.text = "Infinity";
            this.MagazinePanel.SetActive(false);
            txtMagazineCountFooter.text = "Infinity";
           
        }
        else
        {
            MagazinePanel.SetActive(true);
            this.txtMagazineCount.text = sh.magazine + " ";
            this.txtMagazinePrice.text = sh.CenaZaMagazine + " ";

        }

        if (sh.vylepseni3 == "None")
        {
            NamescaleText.enabled = false;
        }
        if (sh.vylepseni2 == "None")
        {
            NamenumberText.enabled = false;
        }
        if (sh.vylepseni1 == "None")
        {
            NamerateText.enabled = false;
        }
        txtLivesCount.text = lives + string.Empty;
        txtLivesPrice.text = livesPrice + string.Empty;

      

    }
    void Shop()
    {
        // Each call toggles the shop, and the guns are reloaded on both opening and closing so the
        // labels match the saved state.
        if (!shoping)
        {
            shoping = true;
            shop.SetActive(true);
            // Time scale 0 pauses gameplay while the shop is open.
            Time.timeScale = 0.0f;//funguje mnohem lépe
        }
        else
        {
            shop.SetActive(false);
            shoping = false;
            Time.timeScale = 1;
        }
        nactiZbrane();
        RefreshTxt();


    }

    void NextLevel()
    {
        Time.timeScale = 0.0f;
        NextLevelWindow.SetActive(true);
        m.save("Score", body);
        // Writes the unlock flag for the next level straight to PlayerPrefs under that level's
        // name, not through Main.
        PlayerPrefs.SetInt(NameNextLevel, 1);
    }

    public void LoadNextLevel()
    {
        Application.LoadLevel(NameNextLevel);
    }

    public void GameOver()
    {

        // Counts deaths; on the third game over an advert is shown and the counter resets.
        int smrt = m.LoadInt("smrt");
        if(smrt>1){
            AdManager addmand = (AdManager) loader.GetComponent(typeof(AdManager));
            addmand.ShowAdd();
            m.save("smrt", 0);
        }else{
            m.save("smrt", smrt+1);
        }

        // Time stays stopped until another scene loads, where Start sets the time scale back to 1.
        Time.timeScale = 0.0f;
        GameOverWindow.SetActive(true);
    }

    public void RestartLevel()
    {

        m.save("Score", body);
        Application.LoadLevel(Thislevel);

    }

    public void PauseBtn()
    {
        Shop();
    }

    public void setBody(int bod)
    {
        this.body = bod;
        m.save("Score", body);
    }

    public int getBody()
    {
        return body;
    }

    public void setLives(int liv)
    {

        // The save happens before the value is assigned and checked, so a total that triggers game
        // over is already stored.
        m.save("Lives", liv);
        lives = liv;
        // Only exactly 0 triggers game over; a jump below zero does not.
        if (lives == 0)
        {
            GameOver();
        }

    }

    public int getLives()
    {
        return lives;
    }
    public void setLevel(bool lev)
    {
        this.nextLev = lev;
        if (nextLev)
        {
            this.NextLevel();
        }
    }

    public void MONEY()
    {
        body = body + 10000;
        m.save("Score", body);
    }

    public void ExitAplication()
    {
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {
        // Toggling the exit window does not change the time scale, so play continues behind it.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ExitWindow.activeSelf)
            {
                ExitWindow.SetActive(false);
            }
            else
            {
                ExitWindow.SetActive(true);
            }
        }

            // The n0 format adds group separators and no decimals; 12345 shows as 12,345 under an
            // English culture.
            score.text = String.Format("{0:n0}", body);
			info.text = "Wave: " +  m.getVlna() + " / " + maxWaves ;
			Lives.text = lives+"";
        
        //Pogress bar
        if (m.waveTime > 0f)
        {
            // Bar offset grows from 6 to 236 as CurrWaveTime approaches waveTime.
            float value = 230f * (m.CurrWaveTime / m.waveTime) + 6;
            value = (float)Math.Round(value, 3);
            // Example: CurrWaveTime 15 of waveTime 30 gives 121, which becomes an offsetMax of
            // -121 on x and a fixed -5 on y.
            Vector2 pom = new Vector2(-value, -5);
            NextWaweInfoBar.offsetMax = pom;
        }
        

            retezec = " Coins " + body  
                              + "\n" + "Lives" + lives;

        // bulletTime runs only while slow is set and clears slow itself once timePom has run out.
        if (slow)
        {
            bulletTime();

        }

    }

}
