/*
 * Moves the camera in one of three modes set through the static cameraType, which other classes
 * switch. In follow mode it chases a stored offset from TargetPoint and turns toward it, and the
 * right mouse button orbits and the wheel zooms, each rewriting that offset. In observ mode it
 * glides to observPoint, and in lookAtpoint it stays still. Nothing moves while
 * InputManager.isPause is set.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class CameraBehaviour : MonoBehaviour
{
    Transform TR;
    [SerializeField]
    Transform TargetPoint;
    [SerializeField]
    Transform observPoint;
    [SerializeField]
    Transform observLookAtPoint;
    [SerializeField]
    Transform startGamePoint;
    [SerializeField]
    float cameraSpeed;
    [SerializeField]
    float rotationSpeed;

    /// <summary>
    /// CameraFollow chases this offset. Rotation and zoom move the camera directly and then re-read
    /// the offset from its new position.
    /// </summary>
    Vector3 cameraRelativePosition;

    float currentCameraAngle;
    [SerializeField]
    float minAngle;
    [SerializeField]
    float maxAngle;

    float currentCameraDistance;
    [SerializeField]
    float minDistance;
    [SerializeField]
    float maxDistance;

    public static CameraType cameraType;

    void Awake()
    {
        TR = transform;
        
        // The starting offset and distance come from startGamePoint, not from where the camera
        // sits in the scene.
        cameraRelativePosition = startGamePoint.position - TargetPoint.position;
        currentCameraAngle = startGamePoint.eulerAngles.x;
        currentCameraDistance = cameraRelativePosition.magnitude;

        cameraType = CameraType.follow;
    }

    void ResetCameraRelativePosition()
    {
        cameraRelativePosition = TR.position - TargetPoint.position;
    }

    void CameraFollow()
    {
        TR.position = Vector3.MoveTowards(TR.position, TargetPoint.position + cameraRelativePosition, cameraSpeed * Time.deltaTime);
    }

    void CameraAtObservPoint()
    {
        TR.position = Vector3.MoveTowards(TR.position, observPoint.position, cameraSpeed * Time.deltaTime);       
        TR.rotation = Quaternion.RotateTowards(TR.rotation, observPoint.rotation, rotationSpeed * Time.deltaTime);
    }
    void RotateCameraByMouse()
    {
        
        if(Mouse.current.rightButton.isPressed)
        {
            TR.RotateAround(TargetPoint.position, Vector3.up, Mouse.current.delta.ReadValue().x);

            // Vertical mouse motion builds up a clamped pitch, and the camera turns around its
            // right axis by the difference from its current pitch. For example, pitch 30, delta 5
            // and maxAngle 32 give 32, so it turns by 2 degrees.
            currentCameraAngle = Mathf.Clamp(currentCameraAngle + Mouse.current.delta.ReadValue().y, minAngle, maxAngle);
            TR.RotateAround(TargetPoint.position, TR.right, currentCameraAngle - TR.rotation.eulerAngles.x);
            ResetCameraRelativePosition();
        }
    }

    void LookAtCharacter()
    {
        var rotation = Quaternion.LookRotation((TargetPoint.position - TR.position).normalized);

        TR.rotation = Quaternion.RotateTowards(TR.rotation, rotation, rotationSpeed * Time.deltaTime);
    }

    void ZoomCameraByMouseWheel()
    {
        if (Mouse.current.scroll.ReadValue().y != 0)
        {
            currentCameraDistance -= Mouse.current.scroll.ReadValue().y;
            currentCameraDistance = Mathf.Clamp(currentCameraDistance, minDistance, maxDistance);
            // The offset keeps its direction and only its length changes. For example, distance 10
            // and wheel y 2 give 8, unless minDistance is above 8.
            TR.position = TargetPoint.position + cameraRelativePosition.normalized * currentCameraDistance;
            ResetCameraRelativePosition();
        }
    }

    void LateUpdate()
    {
        if (InputManager.isPause)
            return;
        switch (cameraType)
        {
            case CameraType.follow:
                LookAtCharacter();
                CameraFollow();
                RotateCameraByMouse();
                ZoomCameraByMouseWheel();
                break;
            case CameraType.observ:
                CameraAtObservPoint();
                break;
            case CameraType.lookAtpoint:
                break;
            default:
                break;
        }        
    }
}
