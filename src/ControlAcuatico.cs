/*
 * Drives a runner that keeps moving forward and speeds up over time, while the player steers
 * sideways and toggles between two heights with Space. Update works as a state machine over three
 * flags. When murio is set, control stops and Jump reloads the scene. When choco is set, the
 * runner pauses for tiempoEspera seconds after a hit, and llego freezes all movement.
 * OnCollisionEnter sets those flags: an obstacle costs a life and a goal sets llego. Start saves
 * the starting values that Reiniciar restores.
 */
using UnityEngine;

public class ControlAcuatico : MonoBehaviour
{
public AudioClip sonido;

public Transform particulas;

public float velocidadDesplazamiento = 10.0f;

public float velocidadAvance = 50.0f;

private float velocidadInicial;

public float velocidadMaxima = 100.0f;

public float aceleracion = 2.0f;

private float nuevaAltura;

public float smooth = 5.0f;

public int numeroVidas = 3;

private int numeroVidasRespaldo;

private bool choco = false;

/// <summary>
/// Static, so one value is shared by every instance of this class and is not reset by loading a
/// scene.
/// </summary>
public static bool murio = false;

public static bool llego = false;

public float tiempoEspera = 1.0f;

private float tiempoEsperaRespaldo;

private Vector3 posicionInicial;

public float altura = 20.0f;

private bool arriba;

public void Start ()
{
nuevaAltura = transform.position.y;

tiempoEsperaRespaldo = tiempoEspera;

posicionInicial = transform.position;

numeroVidasRespaldo = numeroVidas;

velocidadInicial = velocidadAvance;

arriba = false;
}

public void Reiniciar ()
{
transform.position = posicionInicial;

choco = false;

murio = false;

numeroVidas = numeroVidasRespaldo;

velocidadAvance = velocidadInicial;
}

public void Update ()
{

if (!murio)
{

	if (!choco)
	{
	

	
		if (!llego)
		{
		animation.CrossFade("Caminando");
	
		//despla
		
		var movimiento = Input.GetAxis("Horizontal")*velocidadDesplazamiento*Time.deltaTime;
		
		transform.Translate(Vector3.right*movimiento);
		
		// Keeps the player at least 2 units inside each side edge of the active terrain; on a
		// 30-wide terrain x stays between 2 and 28.
		if (transform.position.x<2)
		{
		var posix = transform.position;
		
		posix.x = 2;
		
		transform.position = posix;
		}
		
		if ((transform.position.x>Terrain.activeTerrain.terrainData.size.x-2))
		{
		var posic = Terrain.activeTerrain.terrainData.size.x-2;
		
		var posibe = transform.position;
		
		posibe.x = posic;
		
		transform.position = posibe;
		}
		

		
		
		//avanza
		
		transform.Translate(Vector3.forward*velocidadAvance*Time.deltaTime);
		
		// Speed grows by aceleracion per second until it passes velocidadMaxima; from 50 at 2 per
		// second that takes about 25 seconds.
		if (velocidadAvance<velocidadMaxima)		//acelera
		
		{
		velocidadAvance=velocidadAvance+aceleracion*Time.deltaTime;
		}
		
		//altura
		
		var alturaInicial = posicionInicial.y;
		
		var alturaMaxima = altura;
		
		// Each Space press flips the target between the starting height and altura, which is an
		// absolute y rather than an offset.
		if (Input.GetKeyDown(KeyCode.Space))
		{
		arriba = !arriba;
		}
		

		
		if (arriba)
		{
		nuevaAltura = alturaMaxima;
		} else {
		nuevaAltura = alturaInicial;
		}
		
		//smooth
		
		var nuevaAltura2 = Mathf.Lerp(transform.position.y,nuevaAltura ,Time.deltaTime * smooth);
		
		// The height computed above closes a share of deltaTime times smooth of the remaining gap
		// each frame, about 8% per frame at 60 frames per second with smooth 5, so the target is
		// approached but not exactly reached.
		var posi = transform.position;
		
		posi.y = nuevaAltura2;
		
		transform.position = posi;
		
		}
	
	} else {
	
		//espera
		
		tiempoEspera = tiempoEspera - Time.deltaTime;
		
		if (tiempoEspera<=0)
		{
		choco = false;
		// The timer is refilled from its saved value so the next hit waits just as long.
		tiempoEspera = tiempoEsperaRespaldo;
		}
	}

} else {

Letrero.perdio = true;

Letrero.perdio = true;

if (Input.GetButtonDown("Jump"))
{

Application.LoadLevel(Application.loadedLevel);

Reiniciar();

}

}
}

public void OnCollisionEnter (Collision collision)
{
if (collision.collider.tag == ("Obstaculo"))
{

animation.CrossFade("Golpeado");

audio.PlayOneShot(sonido);

Instantiate(particulas,transform.position,transform.rotation);

velocidadAvance = velocidadInicial;

numeroVidas = numeroVidas-1;

// Lives are checked for exactly zero after the decrement; with 3 lives the first two hits only
// pause and the third sets murio.
if (numeroVidas == 0)
{
murio = true;
} else {
choco = true;
}

Destroy(collision.gameObject);

}

if (collision.collider.tag == "Meta")
{
llego = true;
}
}
}
