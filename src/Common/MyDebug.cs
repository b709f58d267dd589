/*
 * Forwards each log call unchanged to Unity's Debug at the matching info, warning or error level,
 * so the plug-in's messages pass through one place.
 */
using UnityEngine;

namespace GalvaNor.Common
{
    /// <summary>
    /// The plug-in's logs, through Unity's console.
    /// </summary>
    public static class MyDebug
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }

        public static void LogWarning(string message)
        {
            Debug.LogWarning(message);
        }

        public static void LogError(string message)
        {
            Debug.LogError(message);
        }
    }
}
