/*
 * Keeps this object's position and rotation matched to the editor Scene view camera, in edit mode
 * too, each time that camera renders.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SettingCameraByScene : MonoBehaviour
{
    void OnRenderObject()
    {
        Camera currentCamera = Camera.current;
        if (currentCamera != null && currentCamera.name == "SceneCamera")
        {
            transform.position = currentCamera.transform.position;
            transform.rotation = currentCamera.transform.rotation;
        }
    }
}
