// Stand-in for the Unity Logs Viewer asset (Reporter): an in-game log window that shows nothing
using UnityEngine;

public class Reporter : MonoBehaviour { }
