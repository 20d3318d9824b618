// Stand-in for CrossPlatformInput of Unity's Standard Assets: not Unity's. It asks Unity's Input.
using UnityEngine;

public static class CrossPlatformInput
{
    public static bool GetButtonDown(string name) { return Input.GetButtonDown(name); }
}
