using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Component with no behaviour: both Unity callbacks have empty bodies.
/// </summary>
public class EVTAVAN_AnimationSpriteSheet : MonoBehaviour {

	void Start ()
	{

	}

	void Update ()
	{
	}
}
