// Stand-in for the Wwise sound engine, which can't be had here. It plays nothing: each call adds
// a line to Calls and prints it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AkSoundEngine
{
    public static readonly List<string> Calls = new List<string>();

    public static void SetState(string stateGroup, string state)
    {
        Log("SetState " + stateGroup + " " + state);
    }

    public static void PostEvent(string eventName, GameObject gameObject)
    {
        Log("PostEvent " + eventName + " " + gameObject.name);
    }

    static void Log(string line)
    {
        Calls.Add(line);
        Console.WriteLine(line);
    }
}
