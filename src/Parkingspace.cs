/*
 * Holds the parking spot's time scale and the level loaded next.
 */
using UnityEngine;

public class Parkingspace : MonoBehaviour
{
	public float timeScale = 1;
	public string nextLevelName;
}
