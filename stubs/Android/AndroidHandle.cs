// Stand-in for the Android native bridge: logs each call instead of calling into Java.
using UnityEngine;

public static class AndroidHandle
{
    public static void Call(string method, params object[] args)
    {
        Debug.Log("AndroidHandle.Call " + method + "(" + string.Join(", ", args) + ")");
    }
}
