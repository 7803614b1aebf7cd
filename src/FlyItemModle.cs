/*
 * Holds Inspector-set references to an item model and its magnet, gun, gun-effect and big-jump
 * objects.
 */
using UnityEngine;

public class FlyItemModle : MonoBehaviour
{
	public GameObject m_modle;
	public GameObject magnet;

	public GameObject gun1;
	public GameObject gun2;

	public GameObject gun1Efi;
	public GameObject gun2Efi;
	public GameObject bigJump;
}
