using UnityEngine;

/// <summary>
/// Both callbacks are empty, so attaching this adds no behaviour.
/// </summary>
public class Music : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
