using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds an icon reference only. Start and Update are empty.
/// </summary>
public class RecieveTreatureBoxWindow : MonoBehaviour
{
    #pragma warning disable 0414
    [SerializeField] Image icon;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
