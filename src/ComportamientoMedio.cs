/*
 * Creature that wanders until the player comes within rango. It then plays a warning for a set
 * time and speeds up for a set time before wandering again. Wandering turns at velocidadRotacion
 * degrees per second and may reverse the turn, with even odds, every tiempoCambio seconds. Main
 * finds the player by tag if none is assigned, adds one random offset of 0 to 2 seconds to each
 * timer, and keeps those values for resets.
 */
using UnityEngine;

[System.Serializable]
public class ComportamientoMedio : MonoBehaviour {

    public Transform		jugador;
	public Estados			estadoActual;
	public float   			velocidadMovimiento = 1.0f;
	public int   			velocidadRotacion = 90;
	public float			tiempoDesfase;
	public float			tiempoCambio = 1.0f;
	public float			tiempoAdvertencia = 1.0f;
	public float			tiempoEscape = 5.0f;
	public int				rango = 10;
	private float			r_tiempoCambio;
	private float			r_tiempoAdvertencia;
	private float			r_tiempoEscape;
	private int				r_velocidadMovimiento;
	
public virtual void  Start (){
	estadoActual = Estados.Moviendo;
}

public virtual void  Update (){
	switch( estadoActual ){
		case Estados.Moviendo:
			if( animation != null ){
				animation.CrossFade("Caminando");
			}
			Moverse(Time.deltaTime);
			if( Vector3.Distance(jugador.position, transform.position) < rango){
				estadoActual = Estados.Advertencia;
			}
			break;
		case Estados.Advertencia:
			if( animation != null ){
				animation.CrossFade("Advertiendo");
			}
			tiempoAdvertencia -= Time.deltaTime;
			if(tiempoAdvertencia <= 0 ){
				estadoActual = Estados.Corriendo;
				tiempoAdvertencia += r_tiempoAdvertencia;
			}
			
			break;
		case Estados.Corriendo:
			if( animation != null){
				animation.CrossFade("Corriendo");
			}
			tiempoEscape -= Time.deltaTime;
			
			if(tiempoEscape <= 0){
				estadoActual = Estados.Moviendo;
				tiempoEscape += r_tiempoEscape;
				// Speed goes back to the stored value, which was cut to an int, so a field of 1.0
				// returns as 1; the line below still adds this frame's increase.
				velocidadMovimiento = r_velocidadMovimiento;
			}
			
			
			// While running, speed rises by 2.5 units per second, so 1 becomes 3.5 after one
			// second.
			velocidadMovimiento += Time.deltaTime * 2.5f;
			Moverse(Time.deltaTime);
			break;
	}
}

public virtual void  Moverse ( float transcurrido  ){		
	tiempoCambio -= transcurrido;
	
	if(tiempoCambio < 0){
	    if( Mathf.Round(Random.Range(0,2)) != 0 ){
	        velocidadRotacion *= -1;
	    }
	    tiempoCambio += r_tiempoCambio;
	}
	
	transform.Rotate (0, -velocidadRotacion * Time.deltaTime, 0);
	transform.Translate(Vector3.forward * velocidadMovimiento * Time.deltaTime);
}

public virtual void  Main (){
	if( jugador == null ){
		jugador = GameObject.FindWithTag ("Player").transform;
	}
	tiempoDesfase = Random.Range(0.0f,2.0f);
	tiempoCambio += tiempoDesfase;
	tiempoAdvertencia += tiempoDesfase;
	tiempoEscape += tiempoDesfase;
	r_tiempoCambio = tiempoCambio;
	r_tiempoAdvertencia = tiempoAdvertencia;
	r_tiempoEscape = tiempoEscape;
	r_velocidadMovimiento = (int)velocidadMovimiento;
}
}
