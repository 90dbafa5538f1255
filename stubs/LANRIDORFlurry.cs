// Stand-in for the analytics service, which can't be had here: each event goes to the log.
using UnityEngine;

public class LANRIDORFlurry
{
    public static readonly LANRIDORFlurry Instance = new LANRIDORFlurry();

    public void pSetEventStr(string name)
    {
        Debug.Log("analytics: " + name);
    }

    public void pSetEventKeyVal(string name, string value)
    {
        Debug.Log("analytics: " + name + " = " + value);
    }
}
