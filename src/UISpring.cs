using UnityEngine;

/// <summary>
/// Base for the spring effects: subclasses move target by y_offset and reset it to 0.
/// </summary>
public class UISpring : MonoBehaviour {
    
    //arbitrary constants that create my kind of 'spring'
    private static float k = 1;    //spring constant
    private static float m = 2;    //weight
    private static float drag = 0.2f;   //this is an arbitrary damping (artificial drag)
    /// <summary>
    /// Shared by every spring; 20 is the distance added or removed per press or hover.
    /// </summary>
    protected static float y_offset = 20;    //how far the plunger is pulled or pushed
    
    protected float vel;      //speed
    protected float target;   //equilibrium position

    public void OnEnable()
    {
    
    }

    public void Update()
    {
    
    }

}
