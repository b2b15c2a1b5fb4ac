/*
 * Spins the player around its vertical axis when the user drags the mouse across a collider, as
 * seen through the camera on this object. A press that hits the collider starts a drag and zeroes
 * the speed. While the button is held, horizontal mouse movement sets the speed and direction. The
 * speed then decays each frame until it drops to zero.
 */
using UnityEngine;

public class CustomizationRotation : MonoBehaviour
{
    public Transform player;
    private Transform _transform;
    public float rotationSpeed;
    public float accelerationRate;
    public float deccelerationRate;

    private int rotationDir;

    public Collider inputCollider;

    private Vector2 lastInputPos;
    private Vector3 lastInput3D;
    private Camera cam;

    private bool _rotatingChar;

    // Use this for initialization
    void Start()
    {
        // The camera must be on this same GameObject, because Update uses cam.
        cam = GetComponent<Camera>();
        _transform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        //Mouse Down
        if (Input.GetButtonDown("Fire1"))
        {
            Vector3 input = Input.mousePosition;

            var wayToCheck = cam.ScreenPointToRay(input);
            RaycastHit outHit;

            // Hits farther than 50 units away are ignored.
            if (inputCollider.Raycast(wayToCheck, out outHit, 50.0f))
            {
                lastInput3D = input;

                _rotatingChar = true;
                rotationSpeed = 0;
            }
            //Hold mouse
        }
        else if (Input.GetButton("Fire1") && _rotatingChar)
        {
            Vector3 input = Input.mousePosition;

            var wayToCheck = cam.ScreenPointToRay(input);
            RaycastHit outHit;

            if (inputCollider.Raycast(wayToCheck, out outHit, 50.0f))
            {
                _rotatingChar = true;

                var dif = input - lastInput3D;
                lastInput3D = input;
                // For example, 10 pixels of movement with an accelerationRate of 5 gives 50
                // degrees per second.
                rotationSpeed = Mathf.Clamp(Mathf.Abs(dif.x * accelerationRate), 0, 180);
                if (dif.x > 0.0f)
                {
                    // Dragging right gives a negative spin about Y.
                    rotationDir = -1;
                }
                else
                {
                    rotationDir = 1;
                }

            }

            //Releasing mouse
        }
        else if (Input.GetButtonUp("Fire1"))
        {
            _rotatingChar = false;
        }

        if (rotationSpeed > 0)
        {
            player.Rotate(0, rotationSpeed * Time.deltaTime * rotationDir, 0);
            // The speed may drop slightly below zero, and the check above then stops the rotation.
            rotationSpeed -= deccelerationRate * Time.deltaTime;
        }
    }
}
