/*
 * Handles one destructible enemy part with a life count. Kill lowers or zeroes the lives, shades
 * the part from white to black by the fraction left, and on the first drop to zero kills all child
 * parts, throws a pooled debris piece, asks the parent's Kill component to award score and
 * destroys itself. A trigger hit from a "GameController" object also takes one player life through
 * Texty, plays clip 1 and shakes the camera before killing the part. ObjectPooler.instance is read
 * in Start, so the pooler's Awake must already have run.
 */
using UnityEngine;
using EZCameraShake;

public class Interakce : MonoBehaviour
{
    public int lives = 1;
    public float fullLives;
    public float procentoZivota;
    private GameObject gui;
    public Material hurtmat;
    public Material hurtmat2;
    public Material hurtmat3;
    ObjectPooler objectPooler;
    private bool useds = false;
    private GameObject kostka;


    void Start()
    {
        objectPooler = ObjectPooler.instance;
        // Stored as a float so lives / fullLives in Kill divides as a fraction, not as integers.
        fullLives = lives;
        kostka = GameObject.FindGameObjectWithTag("Kostka");
        // Start always makes the collider solid and sets the "Shootable" layer and the "EnemyPart"
        // tag, whatever the prefab had.
        GetComponent<BoxCollider>().isTrigger = false;
        gameObject.layer = LayerMask.NameToLayer("Shootable");
        tag = "EnemyPart";
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "GameController")
        {
            gui = GameObject.FindGameObjectWithTag("GUI");
            if (gui)
            {
                Texty txt = (Texty)gui.GetComponent(typeof(Texty));
                    // Player lives are only lowered while above zero.
                    if (txt.getLives() != 0) {
                        txt.setLives(txt.getLives()-1);
                    }
                    AudioPlayer audioP = (AudioPlayer)GameObject.FindGameObjectWithTag("AudioManager").GetComponent(typeof(AudioPlayer));
                    audioP.PlayCurrentClip(1); 
                    CameraShaker.Instance.ShakeOnce(4f, 4f, 1f, 1f);
            }
            this.Kill(1);
        }
    }

    public void Kill(int typ)
    {
        // Type 0 is a single hit; any other value destroys the part outright.
        if (typ == 0)
        {
            lives = lives-1;
        }
        else {
        lives = 0;
        }
        // For example 2 of 4 lives gives 0.5, a mid gray; 0 lives gives black.
        procentoZivota = lives / fullLives;
        Color barva = new Color(procentoZivota, procentoZivota, procentoZivota);
        // Renderer.material returns this renderer's own instance, so the tint does not spread to
        // other objects sharing the material.
        Material material = gameObject.GetComponent<Renderer>().material;
        material.color = barva;
        gameObject.GetComponent<Renderer>().material = material;
        // Destroy only takes effect at the end of the frame, so useds keeps a repeated call in the
        // same frame from running the death effects twice.
        if ((!useds) && (lives == 0))
        {
            // Each child is expected to carry Interakce, and killing it with type 1 cascades the
            // destruction down the hierarchy.
            foreach (Transform dite in transform)
            {
                if (dite != null)
                {
                    Interakce interakce = dite.GetComponent<Interakce>();
                    interakce.Kill(1);
                }
            }
            GameObject odpad = objectPooler.SpawnFromPool("odpad", transform.position, transform.rotation);
            odpad.GetComponent<Rigidbody>().isKinematic = false;
            odpad.GetComponent<Rigidbody>().velocity = Vector3.right * Random.Range(2,10);
            odpad.GetComponent<Rigidbody>().angularVelocity = Vector3.back * Random.Range(2, 30);
            // The parent's Kill.ShowScore still counts this part as a child, so it awards score
            // only when this is its last child.
            Kill LodMaster = transform.parent.gameObject.GetComponent<Kill>();
            if (LodMaster != null)
            {
                LodMaster.ShowScore();
            }
            Destroy(gameObject);
            useds = true;
        }
    }
}
