/*
 * Each frame, moves the camera to follow the car along x and z while keeping its own height
 * unchanged.
 */
using UnityEngine;

public class cameraController : MonoBehaviour
{
    public Transform car;
    private Vector3 rotationVector;
    public float distance = 6.4f;
    public float height = 1.4f;
    public float rotationDamping = 3.0f;
    public float heightDamping = 2.0f;
    public float zoomRatio = 0.5f;
    public float defaultFOV = 60f;
    public float zPayi = -5.5f;
    // Update is called once per frame
    void Update()
    {
       // With the car at z 100, the camera sits at z 94.5.
       transform.position = new Vector3(car.transform.position.x, transform.position.y, car.transform.position.z + zPayi);
    }
}
