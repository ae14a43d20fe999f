/*
 * Sets a shop button's label for one gun to "Equiped", "Equip" or its price. The bought flag is
 * read from saved data through the Main component on the object tagged "Loader".
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipButton : MonoBehaviour
{

    public Main m;
    public GameObject Gun;
    public Text BtnText;
    bool koupeno;

    // Start is called before the first frame update
    void Start()
    {
        GameObject data = GameObject.FindGameObjectWithTag("Loader");
        m = data.GetComponent<Main>();

        Shot s = Gun.GetComponent<Shot>();

        // A saved value other than zero under the gun name plus "koupeno" marks the gun as bought.
        // The flag is set on this button and on the gun.
        if (m.LoadInt(s.NameOfGun + "koupeno") != 0)
        {
            koupeno = true;
            s.koupeno = true;
        }

        CheckEquip();
    }

    /// <summary>
    /// The order of checks matters: equipped comes before bought, and bought before the price.
    /// </summary>
    public void CheckEquip()
    {
        Text Textic = gameObject.GetComponent<Text>();
        Shot s = Gun.GetComponent<Shot>();

        if (s.equiped)
        {
            Textic.text = "Equiped";
        }
        else if (s.koupeno || koupeno)
        {
            Textic.text = "Equip";
        }
        else
        {
            Textic.text = s.PriceOfGun + " C";
        }
    }


}
