using UnityEngine;

public class FirstPersonController : MonoBehaviour
{
    public float speed = 5f;
    public float mouseSensitivity = 3f;
    public float slopeForce = 5f;

    private CharacterController controller;
    private Camera cam;
    private float pitch;
    private bool isGrounded;
    private float fallSpeed;

    void Start()
    {
        controller = GetComponent<CharacterController>();
        cam = GetComponentInChildren<Camera>();
        Cursor.lockState = CursorLockMode.Locked;
    }

    void Update()
    {
        // Movement
        float z = Input.GetAxis("Vertical") * speed * Time.deltaTime;
        float x = Input.GetAxis("Horizontal") * speed * Time.deltaTime;

        // Camera
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity;

        // Camera pitch change
        pitch -= mouseY;
        // Clamping stops the camera from flipping past straight up or down.
        pitch = Mathf.Clamp(pitch, -90f, 90f);
        // Pitch goes on the camera only, and yaw on the body below, so movement stays level.
        cam.transform.localRotation = Quaternion.Euler(pitch, 0f, 0f);

        // Camera yaw change
        transform.Rotate(Vector3.up * mouseX);

        // Movement by Input
        Vector3 move = transform.forward * z + transform.right * x;

        // Apply Slope Force

        isGrounded = controller.isGrounded;
        // Reaches from the center to just below the capsule bottom, half the height plus the
        // radius.
        if (isGrounded && Physics.Raycast(transform.position, Vector3.down, out RaycastHit hit, controller.height / 2f + controller.radius))
        {
            float slopeAngle = Vector3.Angle(hit.normal, Vector3.up);

            // Only slopes at or above the controller's slope limit get the extra push.
            if (slopeAngle >= controller.slopeLimit)          // Checks if we're on a slope
            {
                // Projects the move onto the plane
                move = Vector3.ProjectOnPlane(move, hit.normal).normalized * move.magnitude;
                // Adds some additional downward force
                move -= hit.normal * slopeForce * Time.deltaTime;
            }
        }

        // Gravity: the fall speed builds while the body is off the ground.
        fallSpeed = isGrounded ? 0f : fallSpeed - 9.81f * Time.deltaTime;
        move.y += fallSpeed * Time.deltaTime;
        controller.Move(move);
    }
}
