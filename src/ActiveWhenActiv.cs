using UnityEngine;

public class ActiveWhenActiv : MonoBehaviour
{
    public GameObject Friend;
    public bool parrent;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // With parrent set, this object goes inactive when Friend does. Without it, this object
        // keeps Friend switched on.
        if (!Friend.activeSelf && parrent)
        {
            gameObject.SetActive(false);
        }

        if (gameObject.activeSelf && ! parrent)
        {
            Friend.gameObject.SetActive(true);
        }
    }
}
