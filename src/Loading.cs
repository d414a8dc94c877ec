/*
 * Passes a scene name straight to Application.LoadLevel, adding no step of its own.
 */
using UnityEngine;

public class Loading {
    public static void LoadScene(string name)
    {
        Application.LoadLevel(name);
    }
}
