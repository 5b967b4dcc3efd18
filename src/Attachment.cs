using UnityEngine;

public class Attachment : MonoBehaviour
{
    public GameObject attachement;

    public void AddAttachementOnScene()
    {
        GameObject attachementObject = Instantiate(attachement) as GameObject;
        attachementObject.transform.position = this.gameObject.transform.position;
    }
}
