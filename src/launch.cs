using UnityEngine;

public class launch : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Install tracking starts once, when this object's Start runs.
        Partytrack.start(1, "sample");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
