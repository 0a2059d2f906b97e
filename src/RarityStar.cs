/*
 * Wraps one star's Animation: Initialize shows the star with its child hidden and stores a
 * callback, and Play shows the star and starts the animation.
 */
using System;
using UnityEngine;

public class RarityStar : MonoBehaviour
{
    [SerializeField]
    private Animation animation;

    [SerializeField]
    private GameObject child;

    private Action callback;

    public void Initialize() => Initialize(() => { });


    public void Initialize(Action callback)
    {
        gameObject.SetActive(true);
        child.SetActive(false);
        this.callback = callback;
    }

    public void Play()
    {
        gameObject.SetActive(true);
        animation.Play();
    }

}
