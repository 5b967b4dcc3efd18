using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The backgrounds behind the menus: index 0 for the main menus, then one per stage.
/// </summary>
public class Background : MonoBehaviour
{
    public static Background instance = null;

    public List<GameObject> backgrounds = new List<GameObject>();

    void Awake()
    {
        instance = this;
    }

    public static void Set(int stage)
    {
        for (int i = 0; i < instance.backgrounds.Count; i++)
        {
            instance.backgrounds[i].SetActive(i == stage);
        }
    }
}
