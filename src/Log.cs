/*
 * Sends error messages to Unity's error log.
 */
using UnityEngine;

public static class Log
{
    public static void Error(string message)
    {
        Debug.LogError(message);
    }
}
