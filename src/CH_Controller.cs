/*
 * Drives a rigidbody player character. At start it hooks up a camera object's CameraScr, and each
 * LateUpdate it reads input and moves the body: with physics forces in first-person camera mode,
 * or by turning and translating the transform in other modes. LateUpdate also re-finds the scene's
 * ControlItem and ControlRollo, pauses through Time.timeScale when Escape toggles the menu, and
 * applies its own gravity, since Awake turns the built-in gravity off. Collisions pass tagged
 * pickups to the two spawn controllers, and an "Animal" hit turns input off for two seconds
 * through the disableme coroutine. Level loads move the parent to an entry of posiciones.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class CH_Controller : MonoBehaviour
{
    public Vector3 velocidad;
    /// <summary>
    /// When set and its perdio flag is true, LateUpdate stops calling Movement.
    /// </summary>
    public TiempoControl mip;
    public GameObject CPrefab;
    public bool enAgua;
    public bool pandro;
    private ContactPoint Contact;
    /// <summary>
    /// Set by MovePer, MovePer2 and Mover3, and zeroed when there is no direction input or after an
    /// animal hit.
    /// </summary>
    public Vector3 MoveDirection = Vector3.zero;
    public Vector3 JumpDir = Vector3.zero;
    /// <summary>
    /// Resampled from LeftShift only after more than 0.15 s has built up in tiempo.
    /// </summary>
    public bool IsRunning;
    public float tiempo2;
    /// <summary>
    /// Gates all movement input; an animal hit clears it and disableme sets it again two seconds
    /// later.
    /// </summary>
    public bool enabledc = true;
    public Vector3 antt;
    /// <summary>
    /// Its pisando flag is copied into grounded every LateUpdate.
    /// </summary>
    public EnPiso mipiso;
    public GameObject salto;
    public GameObject golpe;
    private bool Moviendo;
    private int MoveX;
    private int MoveZ;
    private int PosXDestino;
    private int PosZDestino;
    /// <summary>
    /// Holds the last value stored by Mover3 or MovePer2; it starts at -1.
    /// </summary>
    public float ant = -1;
    public UnityScript.Lang.Array mov = new UnityScript.Lang.Array();
    public GameObject Escenario;
    private ControlItem ItemControl;
    private ControlRollo rolloControl;
    /// <summary>
    /// Indexed by scene number when a level loads, and at 7 in OnEnable, so it needs an entry for
    /// every scene that repositions the character.
    /// </summary>
    public Vector3[] posiciones;
    public float tiempo;
    public float previousFrameTime;
    public bool salir;
    public float Speed = 10;
    public float gravity = 10;
    /// <summary>
    /// Limits the x and z velocity change applied per step in first-person movement.
    /// </summary>
    public float maxVelocityChange = 10;
    public bool canJump = true;
    public float jumpHeight = 2;
    /// <summary>
    /// Copied from mipiso before Movement runs, so Movement sees this frame's value.
    /// </summary>
    public bool grounded;
    public bool ccalled;
    public int nivelOmitir;

    public virtual void Awake()
    {
        // Frozen rotation stops contact forces from tipping the character. Built-in gravity is off
        // because LateUpdate adds its own downward impulse.
        rigidbody.freezeRotation = true;
        rigidbody.useGravity = false;
    }

    public virtual void Start()
    {
        // Looked up by the name "Terreno" when not assigned. If it is still missing, LateUpdate
        // keeps searching by the tag "Escenario".
        if (!Escenario)
        {
            Escenario = GameObject.Find("Terreno");
        }
        // Both branches call Initialize with this transform and SetCamValues on CameraScr, and
        // enable CH_Animation; only the order differs. The camera object must also carry FotoExp,
        // which later code reads.
        if (CPrefab != null)
        {
            UnityRuntimeServices.Invoke(CPrefab.GetComponent("CameraScr"), "Initialize", new System.Object[]{transform}, typeof(UnityEngine.MonoBehaviour));
            ((CH_Animation)GetComponent(typeof(CH_Animation))).enabled = true;
            UnityRuntimeServices.Invoke(CPrefab.GetComponent("CameraScr"), "SetCamValues", new System.Object[]{}, typeof(UnityEngine.MonoBehaviour));
        }
        else
        {
            // With no camera assigned, the object tagged MainCamera is used.
            CPrefab = GameObject.FindGameObjectWithTag("MainCamera");
            UnityRuntimeServices.Invoke(CPrefab.GetComponent("CameraScr"), "Initialize", new System.Object[]{transform}, typeof(UnityEngine.MonoBehaviour));
            UnityRuntimeServices.Invoke(CPrefab.GetComponent("CameraScr"), "SetCamValues", new System.Object[]{}, typeof(UnityEngine.MonoBehaviour));
            ((CH_Animation)GetComponent(typeof(CH_Animation))).enabled = true;
        }
        // These need Escenario to have been found; LateUpdate fetches them again while they are
        // null.
        ItemControl = (ControlItem)Escenario.GetComponent(typeof(ControlItem));
        rolloControl = (ControlRollo)Escenario.GetComponent(typeof(ControlRollo));
        iniciar_mov();
    }

    /// <summary>
    /// Fills a 3 by 3 table of yaw angles laid out as row x+1, column z+1 for the signs of the raw
    /// axes, for example x=1, z=1 gives mov[2][2] = 45. These are the same angles Movement passes
    /// to Mover3, except that the centre holds 0.
    /// </summary>
    public virtual void iniciar_mov()
    {
        mov.length = 4;
        mov[0] = new UnityScript.Lang.Array(3);
        mov[1] = new UnityScript.Lang.Array(3);
        mov[2] = new UnityScript.Lang.Array(3);
        // Each call stores the second argument at the index given by the first in the inner array.
        RuntimeServices.SetSlice(mov[0], string.Empty, new System.Object[]{0, 225});
        RuntimeServices.SetSlice(mov[0], string.Empty, new System.Object[]{1, 270});
        RuntimeServices.SetSlice(mov[0], string.Empty, new System.Object[]{2, 315});
        RuntimeServices.SetSlice(mov[1], string.Empty, new System.Object[]{0, 180});
        RuntimeServices.SetSlice(mov[1], string.Empty, new System.Object[]{1, 0});
        RuntimeServices.SetSlice(mov[1], string.Empty, new System.Object[]{2, 360});
        RuntimeServices.SetSlice(mov[2], string.Empty, new System.Object[]{0, 135});
        RuntimeServices.SetSlice(mov[2], string.Empty, new System.Object[]{1, 90});
        RuntimeServices.SetSlice(mov[2], string.Empty, new System.Object[]{2, 45});
    }

    /// <summary>
    /// Reapplies the camera values. The same call is made when Y is pressed, on a loss in first
    /// person, and on an animal hit.
    /// </summary>
    public virtual void SetCam()
    {
        UnityRuntimeServices.Invoke(CPrefab.GetComponent("CameraScr"), "SetCamValues", new System.Object[]{}, typeof(UnityEngine.MonoBehaviour));
    }

    /// <summary>
    /// LateUpdate calls this only while not paused and not lost.
    /// </summary>
    public virtual void Movement()
    {
        if (enabledc && Input.GetButtonDown("Y"))
        {
            UnityRuntimeServices.Invoke(CPrefab.GetComponent("CameraScr"), "SetCamValues", new System.Object[]{}, typeof(UnityEngine.MonoBehaviour));
        }
        // Once tiempo passes 0.15 s, IsRunning takes LeftShift's state and tiempo restarts, so the
        // flag changes at most about every 0.15 s.
        if (!(tiempo <= 0.15f))
        {
            if (Input.GetKey(UnityEngine.KeyCode.LeftShift))
            {
                IsRunning = true;
            }
            else
            {
                IsRunning = false;
            }
            tiempo = 0;
        }
        tiempo += Time.deltaTime;
        Vector3 movimiento = default(Vector3);
        // In the first-person branch this holds the body's current velocity. In the other branch
        // it stays zero, so a jump there sets x and z velocity to zero.
        Vector3 velocidad = default(Vector3);
        if (enabledc)
        {
            // First-person mode moves by physics and only while grounded. Every other CamType
            // turns and walks the transform through Mover3.
            if (((CameraScr)CPrefab.GetComponent(typeof(CameraScr))).CamType == CameraType.Primera)
            {
                if (grounded)
                {
                    movimiento = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
                    movimiento = transform.TransformDirection(movimiento);
                    movimiento *= Speed;
                    velocidad = rigidbody.velocity;
                    // Target minus current velocity. For example, a target x of 10 with current -5
                    // gives 15, which is clamped to 10. Zeroing y leaves gravity and jumps in
                    // charge of vertical motion.
                    Vector3 velocityChange = (movimiento - velocidad);
                    velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
                    velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
                    velocityChange.y = 0;
                    rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);
                    // The casts truncate the axes, so only full deflection (±1) moves here; 0.7
                    // becomes 0. This translation comes on top of the force above.
                    MovePer((int)Input.GetAxis("Horizontal"), (int)Input.GetAxis("Vertical"));
                    if (canJump && Input.GetButton("Jump"))
                    {
                        salto.audio.Play();
                        rigidbody.velocity = new Vector3(velocidad.x, CalculateJumpVerticalSpeed(), velocidad.z);
                    }
                }
            }
            else
            {
                // Only the sign of each raw axis matters. The chain picks a yaw relative to the
                // camera: 360 forward, 90 right, 180 back, 270 left, or the diagonals between
                // them.
                float x = Input.GetAxisRaw("Horizontal");
                float z = Input.GetAxisRaw("Vertical");
                if (z > 0 && x == 0)
                {
                    Mover3(360);
                }
                else
                {
                    if (z > 0 && x > 0)
                    {
                        Mover3(45);
                    }
                    else
                    {
                        if (z > 0 && x < 0)
                        {
                            Mover3(315);
                        }
                        else
                        {
                            if (z < 0 && x == 0)
                            {
                                Mover3(180);
                            }
                            else
                            {
                                if (z < 0 && x > 0)
                                {
                                    Mover3(135);
                                }
                                else
                                {
                                    if (z < 0 && x < 0)
                                    {
                                        Mover3(225);
                                    }
                                    else
                                    {
                                        if (x > 0)
                                        {
                                            Mover3(90);
                                        }
                                        else
                                        {
                                            if (x < 0)
                                            {
                                                Mover3(270);
                                            }
                                            else
                                            {
                                                MoveDirection = Vector3.zero;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                tiempo2 = 0;
                // Unlike the first-person branch, this test checks grounded itself.
                if (canJump && Input.GetButton("Jump") && grounded)
                {
                    salto.audio.Play();
                    rigidbody.velocity = new Vector3(velocidad.x, CalculateJumpVerticalSpeed(), velocidad.z);
                }
                tiempo2 += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// While touching anything, each physics step pushes against the current velocity with twice
    /// its size at the first contact point. Because rotation is frozen, only the linear push has an
    /// effect.
    /// </summary>
    public virtual void OnCollisionStay(Collision Info)
    {
        rigidbody.AddForceAtPosition(-rigidbody.velocity * 2, Info.contacts[0].point);
    }

    /// <summary>
    /// Turns to the camera's yaw plus RotFinal, by rotating through the difference from its current
    /// yaw, then walks forward Speed units per second. For example, camera yaw 30 and RotFinal 90
    /// leave it facing 120. The turn is skipped when ant equals the target.
    /// </summary>
    public virtual void MovePer2(int RotFinal)
    {
        if (ant != RotFinal + CPrefab.transform.eulerAngles.y)
        {
            transform.Rotate(0, RotFinal + CPrefab.transform.eulerAngles.y - transform.eulerAngles.y, 0);
            ant = transform.localRotation.y;
        }
        transform.Translate(0, 0, Time.deltaTime * Speed);
        MoveDirection = new Vector3(0, 0, Time.deltaTime * Speed);
    }

    /// <summary>
    /// Same steps as MovePer2; this is the one Movement calls.
    /// </summary>
    public virtual void Mover3(int RotFinal)
    {
        if (ant != RotFinal + CPrefab.transform.eulerAngles.y)
        {
            transform.Rotate(0, RotFinal + CPrefab.transform.eulerAngles.y - transform.eulerAngles.y, 0);
            ant = transform.localRotation.y;
        }
        transform.Translate(0, 0, Time.deltaTime * Speed);
        MoveDirection = new Vector3(0, 0, Time.deltaTime * Speed);
    }

    public virtual void MovePer(int DeltaX, int DeltaZ)
    {
        // Keeps the existing y component and replaces x and z with the integer input.
        MoveDirection = new Vector3(DeltaX, MoveDirection.y, DeltaZ);
        transform.Translate((float)DeltaX * Time.deltaTime * Speed, (float)0, (float)DeltaZ * Time.deltaTime * Speed);
    }

    public virtual void Reiniciar()
    {
        Application.LoadLevel(0);
    }

    /// <summary>
    /// While salir is set, shows the pause menu. "Continuar" clears salir, and the next LateUpdate
    /// restores a time scale of 1.
    /// </summary>
    public virtual void OnGUI()
    {
        if (salir)
        {
            if (GUI.Button(new Rect(Screen.width / 2 - 50, 100, 100, 50), "Salir al menu"))
            {
                Application.LoadLevel(0);
            }
            if (GUI.Button(new Rect(Screen.width / 2 - 50, 200, 100, 50), "Continuar"))
            {
                salir = false;
            }
        }
    }

    public virtual void LateUpdate()
    {
        if (Escenario)
        {
            if (!ItemControl)
            {
                ItemControl = (ControlItem)Escenario.GetComponent(typeof(ControlItem));
            }
            if (!rolloControl)
            {
                rolloControl = (ControlRollo)Escenario.GetComponent(typeof(ControlRollo));
            }
        }
        else
        {
            Escenario = GameObject.FindGameObjectWithTag("Escenario");
        }
        // The MouseLook component is reached by name, and its enabled state follows the camera's
        // FotoExp every frame.
        RuntimeServices.SetProperty(GetComponent("MouseLook"), "enabled", ((FotoExp)CPrefab.GetComponent(typeof(FotoExp))).enabled);
        grounded = mipiso.pisando;
        if (Input.GetKeyDown(UnityEngine.KeyCode.Escape))
        {
            salir = !salir;
        }
        if (salir)
        {
            // A time scale of 0 makes the test below skip Movement, so input cannot move the
            // character while the menu is open.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
        bool harry;
        harry = default(bool);
        if (mip)
        {
            if (mip.perdio)
            {
                if (((CameraScr)CPrefab.GetComponent(typeof(CameraScr))).CamType == CameraType.Primera)
                {
                    UnityRuntimeServices.Invoke(CPrefab.GetComponent("CameraScr"), "SetCamValues", new System.Object[]{}, typeof(UnityEngine.MonoBehaviour));
                }
                harry = true;
            }
            else
            {
                harry = false;
            }
        }
        else
        {
            harry = false;
        }
        // While playing, holding R slows time to 0.1, and releasing it restores 1.
        if (!harry && !(Time.timeScale <= 0))
        {
            if (Input.GetKey(UnityEngine.KeyCode.R))
            {
                Time.timeScale = 0.1f;
            }
            else
            {
                Time.timeScale = 1;
            }
            float currentFrameTime = Time.realtimeSinceStartup;
            previousFrameTime = currentFrameTime;
            Movement();
        }
        // The impulse is gravity times mass times the frame's time, so the acceleration is gravity
        // (10 by default) whatever the mass or frame rate. This runs even while paused or lost, when
        // a frame's time of 0 adds nothing.
        rigidbody.AddForce(new Vector3(0, -gravity * rigidbody.mass * Time.deltaTime, 0), ForceMode.Impulse);
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so pausing or holding R stretches the two seconds.
    /// </summary>
    public virtual System.Collections.IEnumerator disableme()
    {
        yield return new WaitForSeconds(2);
        enabledc = true;
        ccalled = false;
    }

    public virtual void OnCollisionEnter(Collision Info)
    {
        // A roll is collected only while FotoExp's rollos is below MaxRollos; otherwise it stays
        // where it is.
        if (Info.gameObject.tag == "Rollo" && ((FotoExp)CPrefab.GetComponent(typeof(FotoExp))).rollos < ((FotoExp)CPrefab.GetComponent(typeof(FotoExp))).MaxRollos)
        {
            StartCoroutine(rolloControl.recogido(Info.gameObject));
        }
        if (Info.gameObject.tag == "Item")
        {
            StartCoroutine(ItemControl.recogido(Info.gameObject));
        }
        // An animal hit plays a sound, nudges the animal, turns input off, plays "Montando",
        // stores the position in antt and starts the timer that turns input back on.
        if (Info.gameObject.tag == "Animal")
        {
            golpe.audio.Play();
            Info.gameObject.rigidbody.AddForce(Vector3.one);
            enabledc = false;
            if (((CameraScr)CPrefab.GetComponent(typeof(CameraScr))).CamType == CameraType.Primera)
            {
                UnityRuntimeServices.Invoke(CPrefab.GetComponent("CameraScr"), "SetCamValues", new System.Object[]{}, typeof(UnityEngine.MonoBehaviour));
            }
            MoveDirection = Vector3.zero;
            animation.Play("Montando", PlayMode.StopAll);
            antt = transform.position;
            StartCoroutine(disableme());
        }
    }

    /// <summary>
    /// v = sqrt(2·h·g). With the defaults jumpHeight 2 and gravity 10 this gives sqrt(40) ≈ 6.32,
    /// the launch speed that just reaches h under the gravity LateUpdate applies.
    /// </summary>
    public virtual float CalculateJumpVerticalSpeed()
    {
        return Mathf.Sqrt((float)2 * jumpHeight * gravity);
    }

    /// <summary>
    /// When enabled in scene 7, this repeats the default branch of OnLevelWasLoaded with
    /// posiciones[7]. It needs an object named Terreno and a parent transform.
    /// </summary>
    public virtual void OnEnable()
    {
        if (Application.loadedLevel == 7)
        {
            Escenario = GameObject.Find("Terreno");
            ItemControl = (ControlItem)Escenario.GetComponent(typeof(ControlItem));
            rolloControl = (ControlRollo)Escenario.GetComponent(typeof(ControlRollo));
            transform.localPosition = new Vector3(0, 5, 0);
            transform.parent.position = posiciones[7];
        }
    }

    public virtual void OnLevelWasLoaded(int level)
    {
        // Scenes 8 to 10 fail this test and scenes 0 and 11 hit empty cases, so only scenes 1 to 7
        // and 12 upward reposition the character.
        if (level <= 7 || level >= 11)
        {
            switch(level)
            {
                case 0:
                {
                    break;
                }
                case 11:
                {
                    break;
                }
                default:
                {
                    Escenario = GameObject.Find("Terreno");
                    ItemControl = (ControlItem)Escenario.GetComponent(typeof(ControlItem));
                    rolloControl = (ControlRollo)Escenario.GetComponent(typeof(ControlRollo));
                    // Places the character 5 units above its parent, then moves the parent to that
                    // scene's spawn position.
                    transform.localPosition = new Vector3(0, 5, 0);
                    transform.parent.position = posiciones[level];
                    break;
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
