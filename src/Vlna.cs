/*
 * Holds one wave's settings as serialized fields with no behavior of its own.
 */
using UnityEngine;

public class Vlna : MonoBehaviour {

	public int Poradi;
	public bool pozemni;

    [SerializeField]
    public GameObject[] Lodicky;

	public float rychlostNepratel = 2;
	public float frekvenceSpawnu = 2; 

	public float DelkaVlny = 20f;
}
