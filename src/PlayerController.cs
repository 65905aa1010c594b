/*
 * Drives the object straight through its transform, not through physics forces. Awake builds the
 * PlayerControls and hooks Move, Rotate and Elevate so a performed event stores the latest value
 * and a cancel zeroes it. FixedUpdate reads those fields each physics step to slide on the world
 * XZ plane, turn about world Y and rise or sink.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerController: MonoBehaviour {
    public PlayerControls controls;

    public float speed;

    private Rigidbody rb;

    private float movementX;
    private float movementY;

    private Vector2 move;
    private float rotate;
    private float elevate;
    private float expand;

    void Start() {
        rb = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Unity runs Awake before OnEnable, so controls already exists when its Player map is enabled
    /// here.
    /// </summary>
    void OnEnable() {
        controls.Player.Enable();
    }

    void OnDisable() {
        controls.Player.Disable();
    }

    private void Awake() {
        controls = new PlayerControls();
        controls.Player.Move.performed += ctx => {
            move = ctx.ReadValue<Vector2>();
        };
        controls.Player.Move.canceled += ctx => {
            move = Vector2.zero;
        };
        controls.Player.Rotate.performed += ctx => {
            rotate = ctx.ReadValue<float>();
        };
        controls.Player.Rotate.canceled += ctx => {
            rotate = 0;
        };
        controls.Player.Elevate.performed += ctx => {
            elevate = ctx.ReadValue<float>();
        };
        controls.Player.Elevate.canceled += ctx => {
            elevate = 0;
        };
    }

    void OnMove(InputValue movementValue) {
        Vector2 movementVector = movementValue.Get<Vector2>();

        movementX = movementVector.x;
        movementY = movementVector.y;
    }

    private void FixedUpdate() {
        Vector3 movement = new Vector3(move.x, 0, move.y) * speed * Time.deltaTime;
        transform.Translate(movement, Space.World);

        // The turn is rotate times 5 degrees per fixed step with no time scaling, so an input of
        // 0.5 turns 2.5 degrees a step.
        transform.Rotate(0, rotate * 5, 0, Space.World);

        movement = new Vector3(0, elevate, 0) * speed * Time.deltaTime;
        transform.Translate(movement, Space.World);
    }
}
