/*
 * Teleports Monster, Monocle, Junior and Jenny objects that enter its trigger to nextPortal's
 * position and plays a portal sound. Each moved object gets isTeleporting set, and the flag is
 * cleared 0.5 s later, so triggers fired during that window do not move it again.
 */
using UnityEngine;
using System.Collections;

public class Portal : MonoBehaviour {

	public GameObject nextPortal;

	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		DoTeleport (coll);
	}

	void DoTeleport(Collider2D coll)
	{
		// An object already marked isTeleporting is left where it is; this keeps a trigger at the
		// destination from moving it again at once.
		if(coll.gameObject.GetComponent<Monster> () && !coll.gameObject.GetComponent<Monster>().isTeleporting)
		{
			SoundManager.instance.PlayFX ("portal", SoundManager.SoundFXChannel.First, false);
			
			coll.transform.position = nextPortal.transform.position;
			
			coll.gameObject.GetComponent<Monster>().isTeleporting = true;
			
			// The reset runs on this portal's coroutine and uses the collider that was passed in.
			StartCoroutine(CancelTeleporting(coll));
		}
		
		if(coll.gameObject.GetComponent<Monocle> () && !coll.gameObject.GetComponent<Monocle>().isTeleporting)
		{

			SoundManager.instance.PlayFX ("portal", SoundManager.SoundFXChannel.First, false);
			
			coll.transform.position = nextPortal.transform.position;
			
			coll.gameObject.GetComponent<Monocle>().isTeleporting = true;
			
			StartCoroutine(CancelTeleporting(coll));
		}
		
		if(coll.gameObject.GetComponent<Junior> () && !coll.gameObject.GetComponent<Junior>().isTeleporting)
		{
			SoundManager.instance.PlayFX ("portal", SoundManager.SoundFXChannel.First, false);
			
			coll.transform.position = nextPortal.transform.position;
			
			coll.gameObject.GetComponent<Junior>().isTeleporting = true;
			
			StartCoroutine(CancelTeleporting(coll));
		}
		
		if(coll.gameObject.GetComponent<Jenny> () && !coll.gameObject.GetComponent<Jenny>().isTeleporting)
		{
			SoundManager.instance.PlayFX ("portal", SoundManager.SoundFXChannel.First, false);
			
			coll.transform.position = nextPortal.transform.position;
			
			coll.gameObject.GetComponent<Jenny>().isTeleporting = true;
			
			StartCoroutine(CancelTeleporting(coll));
		}
	}

	IEnumerator CancelTeleporting(Collider2D coll)
	{
		// After 0.5 s the flag is cleared on whichever of the four components the object has.
		yield return new WaitForSeconds (0.5f);
		
		if(coll.gameObject.GetComponent<Monster> ())
		{
			coll.gameObject.GetComponent<Monster>().isTeleporting = false;
		}
		
		if(coll.gameObject.GetComponent<Monocle> ())
		{
			coll.gameObject.GetComponent<Monocle>().isTeleporting = false;
		}
		
		if(coll.gameObject.GetComponent<Junior> ())
		{
			coll.gameObject.GetComponent<Junior>().isTeleporting = false;
		}
		
		if(coll.gameObject.GetComponent<Jenny> ())
		{
			coll.gameObject.GetComponent<Jenny>().isTeleporting = false;
		}
	}
}
