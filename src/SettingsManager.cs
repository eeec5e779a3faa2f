/*
 * Holds the date and time sub-screen object, which the host scene assigns.
 */
using UnityEngine;

public class SettingsManager : MonoBehaviour
{
    public GameObject DateTimeSubScreen;
}
