/*
 * Drives a mouse-look camera: each LateUpdate adds mouse deltas to yaw and pitch, aims the camera
 * at Target, then turns Target by both angles and Player by yaw alone.
 */
using UnityEngine;
public class CameraScript : MonoBehaviour
{
    private float rotationSpeed = 3.5f;
    public Transform Target, Player;
    float mousex, mousey;

    void Start()
    { 
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    void LateUpdate()
    {
        CamControl();
    }

    void CamControl()
    {
        mousex += Input.GetAxis("Mouse X") * rotationSpeed;
        mousey -= Input.GetAxis("Mouse Y") * rotationSpeed;
        mousey = Mathf.Clamp(mousey, -35, 60);

        transform.LookAt(Target);

        Target.rotation = Quaternion.Euler(mousey, mousex, 0);
        Player.rotation = Quaternion.Euler(0, mousex, 0);

    }
}
