using System.Collections;
using UnityEngine;

public class tweenTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Hashtable h = new Hashtable();
        h.Add("x", 500);
        h.Add("time", 15);
        h.Add("easetype", iTween.EaseType.linear);
        h.Add("isanchoredposition", true);
        // The object jumps to x 500 and moves back to its current position over 15 seconds.
        iTween.MoveFrom(gameObject, h);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
