/*
 * Drives a ground runner that keeps moving forward and speeds up over time. The player steers
 * sideways within the terrain and jumps with Jump, 4 units above the starting height. Update
 * switches on the murio, choco and llego flags: on death it waits for Jump to reload the scene,
 * after a hit it pauses for tiempoEspera, and at the goal it freezes. OnCollisionEnter takes a
 * life for each obstacle and sets llego at the goal. Start saves the values Reiniciar restores.
 */
using UnityEngine;

public class ControlTerrestre : MonoBehaviour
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

public static bool murio = false;

public float tiempoEspera = 1.0f;

private float tiempoEsperaRespaldo;

private Vector3 posicionInicial;

public static bool llego = false;

public void Start ()
{
nuevaAltura = transform.position.y;

tiempoEsperaRespaldo = tiempoEspera;

posicionInicial = transform.position;

numeroVidasRespaldo = numeroVidas;

velocidadInicial = velocidadAvance;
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
		
		// Holds x at least 2 units inside each side edge of the active terrain.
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
		
		if (velocidadAvance<velocidadMaxima)		//acelera
		
		{
		velocidadAvance=velocidadAvance+aceleracion*Time.deltaTime;
		}
		
		//altura
		
		var alturaInicial = posicionInicial.y;
		
		var alturaMaxima = posicionInicial.y + 4.0f;
		
		if (Input.GetButtonDown("Jump"))
		{
			// A jump starts only when the player is within 1 unit of the starting height, so it
			// cannot be repeated in mid-air.
			if (transform.position.y < posicionInicial.y+1)
		{
		nuevaAltura = alturaMaxima;
		}
		}
		
		// Lerp never quite reaches its target, so the peak counts as reached 0.2 below it; from a
		// start y of 0, the target returns to 0 once y passes 3.8.
		if (transform.position.y > alturaMaxima-0.2f)
		{
		nuevaAltura = alturaInicial;
		}
		
		//smooth
		
		var nuevaAltura2 = Mathf.Lerp(transform.position.y,nuevaAltura ,Time.deltaTime * smooth);
		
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
		tiempoEspera = tiempoEsperaRespaldo;
		}
	}

} else {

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
// Writes the tag of every collider hit to the console.
print(collision.collider.tag);

if (collision.collider.tag == ("Obstaculo"))
{

animation.CrossFade("Golpeado");

audio.PlayOneShot(sonido);

Instantiate(particulas,transform.position,transform.rotation);

velocidadAvance = velocidadInicial;

numeroVidas = numeroVidas-1;

// With 3 lives, the third obstacle sets murio and the earlier ones start the choco wait.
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
