/*
 * Holds references to one stage card's UI parts, so StageMenu can switch them per stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stage : MonoBehaviour {
	
	public Text Header;
	public Text countOfStars;
	public GameObject plateStars;
	public GameObject locker;
	public GameObject comingSoon;
	public GameObject comics;
	public GameObject buttonShop;
}
