/*
 * Declares a UnityEvent type whose listeners receive two Scene arguments.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class OnActiveSceneChangedEvent : UnityEvent<Scene, Scene>
{
}
