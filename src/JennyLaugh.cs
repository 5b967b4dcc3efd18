/*
 * Finds the Jenny object on Awake and forwards laugh requests to its Jenny component, ignoring
 * them when Jenny is absent.
 */
using UnityEngine;

public class JennyLaugh : MonoBehaviour 
{
    private GameObject jenny;

	private void Awake()
	{
		jenny = GameObject.Find("Jenny");
	}

    public void MakeJennyLaugh()
    {
		if(jenny != null)
		{
			jenny.GetComponent<Jenny>().MakeJennyLaugh ();
		}
    }
}
