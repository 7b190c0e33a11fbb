/*
 * A static helper that exposes Application.isMobilePlatform under its own name.
 */
using UnityEngine;

public static class GameManager
{
    public static bool isMobilePlatform { get { return Application.isMobilePlatform; } }
}
