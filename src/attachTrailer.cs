/*
 * Flag telling whether the trailer is hooked; hints vanish once set.
 */
using UnityEngine;

public class attachTrailer : MonoBehaviour
{
	public bool isAttached;
}
