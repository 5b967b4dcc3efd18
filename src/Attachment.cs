/*
 * Spawns a copy of the assigned prefab at this object's current position each time
 * AddAttachementOnScene runs.
 */
using UnityEngine;

public class Attachment : MonoBehaviour
{
    public GameObject attachement;

    public void AddAttachementOnScene()
    {
        GameObject attachementObject = Instantiate(attachement);
        attachementObject.transform.position = this.gameObject.transform.position;
    }
}
