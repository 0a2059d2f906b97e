/*
 * Scene object with a center position, plus hooks for registering on an AGameInfo scene and
 * unregistering from it.
 */
using UnityEngine;

public interface ISceneObject
{
    Vector3 CenterPosition { get; }

    void OnRegisteredOnScene(AGameInfo i_Scene);
    void OnUnregisteredFromScene();
}
