/*
 * Points the vehicle camera controller at the current player bus and cycles it through three
 * modes: smooth follow, then fixed with fixedToggle on, then fixed with fixedToggle off. SetCamera
 * reads the driver, front and boarding view transforms from the player's VehicleViewConfig, so it
 * only does anything once GameHud has a player. ResetCamera returns to mode 0.
 */
using UnityEngine;
using EVP;

[System.Serializable]
[RequireComponent(typeof(GameHud))]
public class CameraCycles : MonoBehaviour
{
    public VehicleCameraController cameraController;
    internal int currentCameraMode;

    internal GameObject playerCar
    {
        get { return GameHud.Instance.player; }
    }

    internal void SetCamera()
    {
        if (playerCar != null)
        {
            cameraController.target          = playerCar.transform;
            cameraController.targetFixedPosition = playerCar.GetComponent<VehicleViewConfig>().driverView.transform;
            cameraController.targetFrontView     = playerCar.GetComponent<VehicleViewConfig>().frontView.transform;
            cameraController.boardingPosition    = playerCar.GetComponent<VehicleViewConfig>().boardingView.transform;
        }
    }

    internal void ResetCamera()
    {
        currentCameraMode = 0;
        cameraController.mode = VehicleCameraController.Mode.SmoothFollow;
    }

    /// <summary>
    /// Wraps currentCameraMode through 0, 1 and 2; from 2 it goes back to 0, so three calls
    /// starting from 0 end in smooth follow again.
    /// </summary>
    public void ChangeCamera()
    {
        if (currentCameraMode < 2)
        {
            currentCameraMode++;
        }
        else
        {
            currentCameraMode = 0;
        }

        switch (currentCameraMode)
        {
            case 0:
                cameraController.mode = VehicleCameraController.Mode.SmoothFollow;
                break;
            case 1:
                cameraController.fixedToggle = true;
                cameraController.mode = VehicleCameraController.Mode.Fixed;
                break;
            case 2:
                cameraController.fixedToggle = false;
                cameraController.mode = VehicleCameraController.Mode.Fixed;
                break;
            default:
                break;
        }
    }
}
