/*
 * Runs a photo camera. When Fire1 is pressed and a ray from mira hits a listed object within
 * limiteCamara, the script captures a picture, and OnGUI draws the viewfinder, roll count and a
 * crosshair coloured by range. Update checks rolls, the camaraAct cooldown and the hit object's
 * name, and notifies a dragon or level component when one applies. It then starts Capturar and
 * limitarCamara. Capturar waits for the Foto capture, fills the FotosTomadas slot at the static
 * FotoAct index, awards points and loads the saved file into Tomadas through ObtenerTex.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FotoExp : MonoBehaviour
{
	public Texture2D texmira;
	public Transform mira;

	public float zoom = 5;
	public int cantFotos = 10;
	
	Foto foto;

	RaycastHit poderfoto;

	/// <summary>
	/// Shared by every instance as the next FotosTomadas slot. It advances only after a capture
	/// finishes and is reset to zero on each level load.
	/// </summary>
	[System.NonSerialized]
	public static int FotoAct;
	
	public GUISkin pe;
	public GUISkin pes;
	public GUIStyle camstyle;
	
	public string[] directorios;
	
	public GameObject camObj;
	
	public Texture2D[] Tomadas;
	
	/// <summary>
	/// Each entry is a two-slot array holding the screenshot filename and then the photographed
	/// object's name.
	/// </summary>
	public UnityScript.Lang.Array FotosTomadas = new UnityScript.Lang.Array();
	public ObtenerTextura TexturA;
	public int cantTex = 0;
	public string ruta;

	public int tomados = 0;
	
	public string nombres = "";
	public string ultimo = "";
	
	public Texture2D textura;
	public Texture2D camarita;
	
	public GameObject target;
	
	public int rollos = 5;
	public int MaxRollos = 10;
	
	public int limiteCamara = 30;
	
	public GameScore puntuacion;
	public bool camaraAct = true;
	
	public virtual void Awake()
	{
		// In the editor, dataPath ends in "Assets"; removing that end leaves the project folder, so
		// screenshot paths resolve beside the project.
		if (Application.isEditor)
		{
			ruta = Application.dataPath;
			ruta = ruta.Substring(0, ruta.Length - "Assets".Length);
		}
		else
			ruta = Application.dataPath + "";
	}
	
	public virtual UnityScript.Lang.Array Datos()
	{
		return FotosTomadas;
	}
	
	/// <summary>
	/// Linear exact-match search over s. An empty array returns false.
	/// </summary>
	public virtual bool obtener(string[] s, string o)
	{
		foreach (string ua in s)
		{
			if (ua == o)
			{
				return true;
			}
		}
		return false;
	}
	
	public virtual void masRollos()
	{
		// Rolls stop increasing at MaxRollos.
		if (rollos < MaxRollos)
			rollos++;
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		
		// The camera is looked up by name until found. Once found, it is turned off on the frame
		// Fire1 is pressed and back on the next frame.
		if (!camObj)
			camObj = GameObject.Find("camObj");
		else
			camObj.camera.enabled = !(Input.GetButtonDown("Fire1"));
		
		if (Input.GetButtonDown("Fire1"))
		{
			if (rollos > 0)
			{
				if (camaraAct)
				{
					// The ray has no length limit, so a distant hit is filtered by the distance
					// check and uses no roll.
					if (Physics.Raycast(mira.transform.position, mira.transform.forward, out poderfoto, Mathf.Infinity))
					{
						if (poderfoto.distance <= limiteCamara)
						{
							Debug.Log(poderfoto.collider.gameObject.name);
							if (obtener(directorios, poderfoto.collider.gameObject.name))
							{
								if (poderfoto.collider.gameObject.name == "Dinosaurio")
								{
									ComportamientoDragon DrAct = (ComportamientoDragon)poderfoto.collider.gameObject.transform.parent.gameObject.GetComponent(typeof(ComportamientoDragon));
									// The dragon behaviour may sit on the collider's parent or on
									// its grandparent.
									if (!DrAct)
										DrAct = (ComportamientoDragon)poderfoto.collider.gameObject.transform.parent.gameObject.transform.parent.gameObject.GetComponent(typeof(ComportamientoDragon));
									DrAct.OnRayIn();
								}
								else if (Application.loadedLevelName == "Templo")
								{
									ClicNivel NivelAct = (ClicNivel)poderfoto.collider.gameObject.GetComponent(typeof(ClicNivel));
									
									//Para desactivar el movimiento mientras se crea la imagen
									target.GetComponent<CH_Controller>().SetCam();
									
									NivelAct.OnRayIn();
								}
								
								// The slot is created before Capturar starts, because Capturar
								// writes into it after its capture yield.
								FotosTomadas[FotoAct] = new UnityScript.Lang.Array(2);
								
								StartCoroutine(Capturar(poderfoto));
								
								tomados++;
								
								nombres += poderfoto.collider.gameObject.name;
								// ultimo keeps only the name of the third photo taken.
								if (tomados == 3)
									ultimo = poderfoto.collider.gameObject.name;
								
								// Blocks further shots for two seconds through camaraAct.
								StartCoroutine(limitarCamara());
								 
								rollos--;
								audio.Play();
							}
							
						}
					}
				}
			}
		}
		
		if (tomados >= 100)
		{
			Application.LoadLevel(2);
		}
		
		if (Input.GetKeyDown("o"))
		{
			// SmoothDamp runs once per key press, so each press moves the field of view only part
			// way toward +10. zoom carries the damping velocity between presses.
			float cam = Mathf.SmoothDamp(Camera.main.fieldOfView, Camera.main.fieldOfView + 10, ref zoom, 0.2f);
			Camera.main.fieldOfView = cam;
		}
		
		if (Input.GetKeyDown("p"))
		{
			float cam = Mathf.SmoothDamp(Camera.main.fieldOfView, Camera.main.fieldOfView - 10, ref zoom, 0.2f);
			Camera.main.fieldOfView = cam;
		}
		
	}
	
	public virtual IEnumerator ObtenerTex(string dir)
	{
		
		// Starts the load and yields TexturA.listo before reading TexturA.tex into the next
		// Tomadas slot.
		StartCoroutine(TexturA.Textura(dir));
		
		yield return TexturA.listo;
		
		Tomadas[cantTex++] = TexturA.tex;
		
	}
	
	// Take a screenshot with a filename included in its creation so we can reference which images are correct in the level completion GUI
	public virtual IEnumerator Capturar(RaycastHit c)
	{
		
		foto = GetComponent("Foto") as Foto;
		
		// Passes 100 minus the rounded distance times five; a hit at 4 units gives "80".
		yield return foto.Capturar(c.collider.gameObject.name, 100 - Mathf.RoundToInt(c.distance * 5) + "");
		
		((UnityScript.Lang.Array)FotosTomadas[FotoAct])[0] = foto.screenshotFilename;
		((UnityScript.Lang.Array)FotosTomadas[FotoAct])[1] = c.collider.gameObject.name;
		FotoAct++;
		
		CameraScr Gui = this.gameObject.GetComponent(typeof (CameraScr)) as CameraScr;
		Gui.SetCamValues();
		Gui.mostrarNombre(c.collider);
		
		Point point = this.gameObject.AddComponent(typeof (Point)) as Point;
		// Points fall by two per unit of distance; a hit at 4 units scores 92.
		puntuacion.masPuntos(100 - Mathf.RoundToInt(Mathf.Abs(c.distance * 2)));
		point.Puntos = 100 - Mathf.RoundToInt(Mathf.Abs(c.distance * 2));
		point.PointSkin = pe;
		point.PointSkinShadow = pes;
		// The floating score component removes itself after three seconds.
		Destroy(point, 3);
		
		StartCoroutine(ObtenerTex(ruta + foto.screenshotFilename));
		
		foto.setFoto(tomados);
	}
	
	public virtual IEnumerator limitarCamara()
	{
		camaraAct = false;
		yield return new WaitForSeconds(2);
		camaraAct = true;
	}
	
	public virtual void OnGUI()
	{
		
		// While Fire1 is held, nothing is drawn, so the overlay hides during the shot.
		if (Input.GetButton("Fire1"))
		{
		}
		else
		{
			if (rollos > 0)
			{
				if (camaraAct)
				{
					GUI.DrawTexture(
						new Rect(
					Screen.width - 70 - camarita.width / 2, 20, 120, 60), camarita);
					GUI.DrawTexture(
						new Rect(
					0, 0, Screen.width, Screen.height), textura, ScaleMode.StretchToFill, true);
					GUI.Label(
						new Rect(
					Screen.width - 60, 30, 100, 50), rollos + "", camstyle);
					
					GUI.color = Color.blue;
					
					// A miss leaves poderfoto without a collider, so the check below shows red.
					if (!Physics.Raycast(mira.transform.position, mira.transform.forward, out poderfoto, Mathf.Infinity))
						GUI.color = Color.red;
					Vector3 threeDPos = camera.WorldToScreenPoint(mira.position);
					
					// Turns the crosshair green only on a hit within one unit less than the capture
					// limit, so edge-of-range shots and misses show red.
					if (poderfoto.collider && poderfoto.distance <= limiteCamara - 1)
					{
						GUI.color = Color.green;
					}
					else
					{
						GUI.color = Color.red;
					}
					
					GUI.DrawTexture(
						new Rect(
					Screen.width / 2 - 50, Screen.height / 2 - 50, 100, 100), texmira, ScaleMode.ScaleToFit, true, 1);
					
					// Leaves GUI.color blue after drawing.
					GUI.color = Color.blue;
				}
			}
		}
		
	}
	
	public virtual void OnLevelWasLoaded(int level)
	{
		// Level 7 sets the roll count to ten, and every load restarts photo slots at zero.
		if (level == 7)
			rollos = 10;
		FotoAct = 0;
		print(FotoAct);
	}
}
