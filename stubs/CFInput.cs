// Stand-in for the Control Freak touch-input asset, which no package registry serves: a button is
// down while the host holds it.
using System.Collections.Generic;

public static class CFInput
{
    internal static readonly HashSet<string> held = new HashSet<string>();

    public static bool GetButton(string buttonName)
    {
        return held.Contains(buttonName);
    }

    public static void Hold(string buttonName)
    {
        held.Add(buttonName);
    }

    public static void Release(string buttonName)
    {
        held.Remove(buttonName);
    }
}
