/*
 * Drives a flyer that keeps moving forward and speeds up over time, while the player steers
 * between x 0 and 20 and climbs with Space. Each press raises the target height by 5, up to
 * altura. A timer then brings it back to the starting height unless further presses keep
 * restarting the timer. Update switches on the murio, choco and llego flags: it restarts on Jump
 * after death, waits after a hit, or freezes at the goal. OnCollisionEnter sets those flags.
 */
using UnityEngine;

public class ControlAereo : MonoBehaviour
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
/// <summary>
/// Keeps the inspector value of smooth, because flight replaces smooth with 2.
/// </summary>
private float smoothRespaldo;

public int numeroVidas = 3;

private int numeroVidasRespaldo;

private bool choco = false;

public static bool murio = false;

public static bool llego = false;

public float tiempoEspera = 1.0f;

private float tiempoEsperaRespaldo;

public float tiempoElevado = 1.0f;

private float tiempoElevadoRespaldo;

private Vector3 posicionInicial;

public float altura = 30.0f;

public bool arriba;

public void Start ()
{
nuevaAltura = transform.position.y;

tiempoEsperaRespaldo = tiempoEspera;

tiempoElevadoRespaldo = tiempoElevado;

posicionInicial = transform.position;

numeroVidasRespaldo = numeroVidas;

velocidadInicial = velocidadAvance;

smoothRespaldo = smooth;

arriba=false;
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
		animation.CrossFade("Volando");
	
		//despla
		
		var movimiento = Input.GetAxis("Horizontal")*velocidadDesplazamiento*Time.deltaTime;
		
		transform.Translate(Vector3.right*movimiento);
		
		// The sideways range is fixed at 0 to 20 and does not depend on the terrain size.
		if (transform.position.x<0)
		{
		var posix = transform.position;
		
		posix.x = 0;
		
		transform.position = posix;
		}
		
		if ((transform.position.x>20))
		{
		var posic = 20;
		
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
		if (Input.GetKeyDown(KeyCode.Space) && nuevaAltura < altura)
		{
			// Each press raises the target by 5 while it is still below altura; from a start y of
			// 0 with altura 30, six presses reach 30 and later presses are ignored.
			nuevaAltura = nuevaAltura + 5;
			
			// Restarting the timer keeps the flyer up for as long as presses come within
			// tiempoElevado seconds of each other.
			tiempoElevado = tiempoElevadoRespaldo;
			
			arriba = true;
			
			smooth = smoothRespaldo;
		}
		
		if (arriba)
		{
		// While raised, the smoothing factor is 2, which also overrides the value restored by a
		// press in the same frame, so both climbing and falling use this slower rate.
		smooth = 2;
		
		tiempoElevado = tiempoElevado - Time.deltaTime;
		
			if (tiempoElevado <= 0)
			{
				// When the timer runs out, the target drops straight back to the starting height
				// and flight ends; smooth stays at 2 until the next press.
				nuevaAltura = posicionInicial.y;
				tiempoElevado = tiempoElevadoRespaldo;
				if (nuevaAltura <= posicionInicial.y)
				{
					arriba = false;
				}
			}
		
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

// With 3 lives, the first two obstacles start the choco wait and the third sets murio.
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
