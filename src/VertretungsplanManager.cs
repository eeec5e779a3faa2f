/*
 * Keeps one static loaded flag that the appearance code reads and clears.
 */
using UnityEngine;

public class VertretungsplanManager : MonoBehaviour
{
    public static bool vertretungsplanIsLoaded;
}
