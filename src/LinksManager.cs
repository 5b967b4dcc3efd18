/*
 * Opens the studio's social pages and another game's store page through Application.OpenURL.
 */
using UnityEngine;

public class LinksManager
{
    public static void Facebook()
    {
        Application.OpenURL("http://studio.example/facebook");
    }

    public static void Twitter()
    {
        Application.OpenURL("http://studio.example/twitter");
    }

    public static void Game_2()
    {
        Application.OpenURL("market://details?id=com.example.game2");
    }
}
