/*
 * Moves the local character with a CharacterController relative to the current camera, applies
 * gravity and jumping, and drives animator flags from keyboard input. The object survives scene
 * loads, and each load re-finds the main camera. A SceneChanger's SpawnEvent records a spawn
 * point, which the next Update applies by teleporting. Return raises DeskEvent or HackatronEvent
 * when other code has set the matching flag. Movement state is passed on to the connection's
 * Player for network animation.
 */
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ThirdPersonMovement : MonoBehaviour
{
    Animator _animator;
    public CharacterController controller;
    public float speed = 2f;
    public float turnSmoothTime = 0.1f;
    float turnSmoothVelocity;
    public float jumpHeight = 0.5f;
    private float gravityValue = -9.81f;
    /// <summary>
    /// While grounded, this replaces the accumulated downward speed, so each Move still presses
    /// slightly into the ground instead of building up gravity.
    /// </summary>
    private float collisionFixForce = -0.5f;

    public Transform cam;
    public bool playerMoving = false;

    private Vector3 playerVelocity;
    public bool groundedPlayer;

    public bool isAtKeyboard = false;
    public bool isAtHackatron = false;

    public static ThirdPersonMovement Instance;

    public event System.Action DeskEvent;
    public event System.Action HackatronEvent;

    public SceneChanger sceneChanger;
    public bool PlayerSpawned;
    public Vector3 SpawnPoint;

    public GameObject playerText;
    public GameObject VirtualCamera;

    private float verticalVelocity;

    void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);

        GameObject sceneChangerGameObject = GameObject.FindWithTag("SceneChanger");
        if (sceneChangerGameObject != null)
        {
            sceneChanger = sceneChangerGameObject.GetComponent<SceneChanger>();
            // SetSpawnPoint only records the point; the actual move waits for the next Update.
            sceneChanger.SpawnEvent += SetSpawnPoint;
        }

        PlayerSpawned = false;
    }

    private void OnEnable()
    {
        SceneManager.sceneLoaded += PlayerOnSceneLoaded;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= PlayerOnSceneLoaded;
    }

    void PlayerOnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Debug.Log(SceneManager.GetActiveScene().name + " Player Scene Loaded");

        GameObject mainCam = GameObject.FindWithTag("MainCamera");
        if (mainCam != null)
        {
            cam = mainCam.transform;
        }
    }

    public void SetSpawnPoint(Vector3 spawnPoint)
    {
        PlayerSpawned = true;
        SpawnPoint = spawnPoint;
    }

    void Update()
    {
        // A pending spawn teleports the object and skips the rest of this frame, so no movement or
        // gravity is applied on that frame.
        if (PlayerSpawned)
        {
            Debug.Log(this.gameObject.GetInstanceID() + " LateUpdate SetSpawnPoint" + this.gameObject.transform.position + " " + SpawnPoint);
            gameObject.transform.position = SpawnPoint;
            PlayerSpawned = false;
            return;
        }

        playerMoving = false;
        if (controller != null)
        {
            groundedPlayer = controller.isGrounded;
        }

        if (groundedPlayer && playerVelocity.y < 0)
        {
            playerVelocity.y = collisionFixForce;
        }

        float horizontal = Input.GetAxisRaw("Horizontal");
        float vertical = Input.GetAxisRaw("Vertical");
        Vector3 direction = new Vector3(horizontal, 0f, vertical).normalized;

        if (cam != null)
        {
            if (direction.magnitude >= 0.1f)
            {
                playerMoving = true;
                // Adding the camera yaw makes input camera-relative; for example, pressing right
                // (x 1, z 0) gives 90 degrees, and with a camera yaw of 30 the target is 120.
                float targetAngle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg + cam.eulerAngles.y;
                // SmoothDampAngle eases the facing over about turnSmoothTime seconds and takes the
                // short way round at 360.
                float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, targetAngle, ref turnSmoothVelocity, turnSmoothTime);
                transform.rotation = Quaternion.Euler(0f, angle, 0f);

                Vector3 moveDir = Quaternion.Euler(0f, targetAngle, 0f) * Vector3.forward;
                if (controller != null)
                {
                    controller.Move(moveDir.normalized * speed * Time.deltaTime);
                }    
            }

            // Points the name text's forward axis away from the camera, so it faces the viewer
            // from any angle.
            playerText.transform.rotation = Quaternion.LookRotation(playerText.transform.position - cam.transform.position);
        }

        _animator.SetBool("IsPlayerMoving", playerMoving);

        if (NetworkClient.connection != null && NetworkClient.connection.identity != null)
        {
            Player player = NetworkClient.connection.identity.GetComponent<Player>();
            if (player != null)
            {
                player.UpdateAnimWave();
            }
        }
      

        if (Input.GetKeyUp(KeyCode.C))
        {
            _animator.SetTrigger("PlayerPickup");
        }

        if (Input.GetKeyDown(KeyCode.Z))
        {
            _animator.SetTrigger("PlayerWave");
        }

        if (isAtKeyboard && Input.GetKeyDown(KeyCode.Return))
        {
            _animator.SetTrigger("PlayerType");

            if (DeskEvent != null)
            {
                DeskEvent();
            }
        }

        if (isAtHackatron && Input.GetKeyDown(KeyCode.Return))
        {
            _animator.SetTrigger("PlayerType");

            if (HackatronEvent != null)
            {
                HackatronEvent();
            }
        }

        if (Input.GetButtonDown("Jump") && groundedPlayer)
        {
            // With jumpHeight 0.5 and gravity -9.81 this adds sqrt(14.715), about 3.84, on top of
            // the grounded value of -0.5.
            playerVelocity.y += Mathf.Sqrt(jumpHeight * -3.0f * gravityValue);
        }

        // Gravity is added every frame, including while grounded, and the grounded reset above
        // keeps it from growing there.
        playerVelocity.y += gravityValue * Time.deltaTime;
        if (controller != null)
        {
            controller.Move(playerVelocity * Time.deltaTime);
        }

        // Only the local player's animation state is sent, while UpdateAnimWave above is called
        // for any Player on the connection.
        if (NetworkClient.connection != null && NetworkClient.connection.identity != null)
        {
            Player player = NetworkClient.connection.identity.GetComponent<Player>();
            if (player != null && player.isLocalPlayer)
            {
                player.UpdateAnim(playerMoving);
            }
        }
    }
}
