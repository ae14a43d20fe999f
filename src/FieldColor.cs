/*
 * Sets this mesh to green while the "Kostka"-tagged object found in Start is wider than rodic, and
 * to red otherwise. If no tagged object exists at Start, the material is never changed.
 */
using UnityEngine;

public class FieldColor : MonoBehaviour {

    public GameObject rodic;
    public Material green;
    public Material red;
    GameObject player;    

    void Start()
    {        
        player = GameObject.FindGameObjectWithTag("Kostka");
    }

    void Update()
    {
        if(player != null) { 
        if (player.transform.localScale.x > rodic.transform.localScale.x && player != null)
        {
            this.gameObject.GetComponent<MeshRenderer>().material = green;
        }
        else
        {
            this.gameObject.GetComponent<MeshRenderer>().material = red;
        }
        }
    }
}
