/*
 * Startup gate that asks for Android permissions and then moves on to the cue sheet loader scene.
 * Awake goes straight to that scene if the requests have run before or storage access is already
 * granted. Otherwise it chains three requests: external storage, record audio, then camera. Each
 * request starts half a second after the previous one ends, whether it was granted or denied.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RequestPermission : MonoBehaviour
{
    /// <summary>
    /// Stored in PlayerPrefs, so it persists across app restarts.
    /// </summary>
    private bool IsSetPermission
    {
        get
        {
            return PlayerPrefsUtils.GetBool("IsSetPermission", false);
        }
        set
        {
            PlayerPrefsUtils.SetBool("IsSetPermission", value);
        }
    }

    private void Awake()
    {
        if (IsSetPermission || IsPermissionWriteExternalStorage())
        {
            SceneManager.LoadScene(SceneNameConstants.CUESHEET_LOADER_SCENE);
        }
        else
        {
            // Set before the first request, so a denial or a quit partway through still stops the
            // chain from running on later launches.
            IsSetPermission = true;
            CallPermissionWriteExternalStorage();
        }
    }

    private bool IsPermissionWriteExternalStorage()
    {
        return UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE);
    }


    private float delay = 0.5f;

    private void CallPermissionWriteExternalStorage()
    {
        UniAndroidPermission.RequestPremission(AndroidPermission.WRITE_EXTERNAL_STORAGE,
           () =>
           {
               // Invoke finds the next step by its method name as a string, so renaming that
               // method breaks the chain with no compile error.
               Invoke("CallPermissionWriteRecordAudio", delay);
           },
           () =>
           {
               Invoke("CallPermissionWriteRecordAudio", delay);

           });

    }

    private void CallPermissionWriteRecordAudio()
    {
        UniAndroidPermission.RequestPremission(AndroidPermission.RECORD_AUDIO,
           () =>
           {
               Invoke("CallPermissionCamera", delay);
           },
            () =>
            {
                Invoke("CallPermissionCamera", delay);
            });
    }


    private void CallPermissionCamera()
    {
        UniAndroidPermission.RequestPremission(AndroidPermission.CAMERA,
           () =>
           {
               // Both outcomes load the same scene, so the game continues even if the permission
               // is denied.
               SceneManager.LoadScene(SceneNameConstants.CUESHEET_LOADER_SCENE);
           },
           () =>
           {
               SceneManager.LoadScene(SceneNameConstants.CUESHEET_LOADER_SCENE);
           });
    }

}
