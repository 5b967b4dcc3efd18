using System;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class RemoteConfig
{


    public string typeOfDelay;
    public int count;
    public int time;

    public RemoteConfig()
    {

    }


}

public class AdsGiftMap : ScriptableObject
{

    [System.Serializable]
    public class AdsGiftEntry //Item of array to hold AdsGiftMap object
    {
        public string Name; //The name of entry to find wich func to invoke based in this name.
        public UnityEvent giftEvent; //Unity event to fire to get gift. Loaded from inspector.
    }

}
