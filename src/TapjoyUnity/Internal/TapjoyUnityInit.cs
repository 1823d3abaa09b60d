/*
 * Connects Unity's SceneManager to UnityDependency the first time any instance wakes. It installs
 * the Android API binding, forwards scene change, load and unload events as SceneCompat snapshots,
 * and supplies delegates for scene count, scene lookup and JSON serialization.
 */
using UnityEngine;
using TapjoyUnity.Internal;
using TapjoyUnity.Internal.UnityCompat;
using UnityEngine.SceneManagement;

namespace TapjoyUnity.Internal
{
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        /// <summary>
        /// The flag is static, so every instance shares it and it survives scene loads, and later
        /// Awake calls skip registration so event handlers are not added twice.
        /// </summary>
        static bool initialized;

        void Awake()
        {
            if (!initialized)
            {
                initialized = true;

                ApiBindingAndroid.Install();
                
                SceneManager.activeSceneChanged += (oldScene, newScene) => {
                    UnityDependency.OnActiveSceneChanged(Wrap(oldScene), Wrap(newScene));
                };
                SceneManager.sceneLoaded += (scene, mode) => {
                    // The LoadSceneMode is passed on as its integer value.
                    UnityDependency.OnSceneLoaded(Wrap(scene), (int) mode);
                };
                SceneManager.sceneUnloaded += (scene) => {
                    UnityDependency.OnSceneUnloaded(Wrap(scene));
                };
                UnityDependency.sceneCount = () => SceneManager.sceneCount;
                UnityDependency.GetActiveScene = () => Wrap(SceneManager.GetActiveScene());
                UnityDependency.GetSceneAt = (index) => Wrap(SceneManager.GetSceneAt(index));
                UnityDependency.ToJson = JsonUtility.ToJson;
            }
        }

        private static SceneCompat Wrap(Scene scene)
        {
            // Copies validity, build index, name and path into a SceneCompat, so UnityDependency
            // gets these values instead of the Scene struct.
            return new SceneCompat(scene, scene.IsValid(), scene.buildIndex, scene.name, scene.path);
        }
    }
}
