/*
 * Enemy that alternates between a calm phase, where it turns to face the player, and a timed
 * offensive phase. In the offensive phase it walks toward the player while farther than rango;
 * inside rango it charges with a speed that grows each frame until it is within 2 units. Main
 * finds the player by tag, adds one random offset of 0 to 2 seconds to every timer, and stores the
 * results as the reset values the state machine restores.
 */
using UnityEngine;

[System.Serializable]
public class ComportamientoDificil : MonoBehaviour {

	
	public Transform       jugador;
	public Estados         estadoActual;
	public float           velocidadMovimiento = 2.5f;
	public int             velocidadRotacion = 90;
	public float           tiempoCambio = 1.0f;
	public float           tiempoAtaque = 5.0f;
	public float           tiempoTranquilo = 5.0f;
	private float          tiempoDesfase;
	public int             rango = 10;
	private float          r_tiempoCambio;
	private float          r_tiempoAtaque;
	private float          r_tiempoTranquilo;
	private int            r_velocidadMovimiento;
	
public virtual void  Start (){
	estadoActual = Estados.Tranquilo;
}

public virtual void  Update (){
	switch( estadoActual ){
		case Estados.Tranquilo:
			if( animation != null ){
				animation.CrossFade("Advertiendo");
			}
			
			transform.LookAt( jugador );
			tiempoTranquilo -= Time.deltaTime;	
			
			if(tiempoTranquilo <= 0){
				// Adding the reset instead of assigning it carries the overshoot: with a reset of
				// 6 and a timer at -0.02, the next calm phase lasts 5.98 seconds.
				tiempoTranquilo += r_tiempoTranquilo;
				estadoActual = Estados.Ofensivo ;
			}
			break;
		case Estados.Ofensivo:
			tiempoAtaque -= Time.deltaTime;
			
			if(tiempoAtaque > 0){
				if(Vector3.Distance(transform.position,jugador.position) > rango){
					if( animation != null ){
						animation.CrossFade("Caminando");
						
					}
					Buscar(Time.deltaTime);
				}
				else{
					if( animation != null ){
						animation.CrossFade("Atacando");
					}
					Atacar(Time.deltaTime);
				}
			}
			else{
				estadoActual = Estados.Tranquilo;
				tiempoAtaque = r_tiempoAtaque;
				// Restores the speed that Atacar raised; the stored value was cut to an int, so
				// 2.5 comes back as 2.
				velocidadMovimiento = r_velocidadMovimiento;
				
			}
			break;
	}
}

public virtual void  Buscar ( float tiempoTranscurrido  ){
	transform.LookAt(jugador);
	transform.Translate(Vector3.forward * velocidadMovimiento * tiempoTranscurrido);

}

public virtual void  Atacar ( float tiempoTranscurrido  ){
	if(Vector3.Distance(transform.position,jugador.position) >= 2){
		// Speed rises by 2 units per second while charging, so 2 becomes 3 after half a second.
		velocidadMovimiento += 2*tiempoTranscurrido;
		transform.Translate(Vector3.forward * velocidadMovimiento * tiempoTranscurrido);
	}
	else{
		velocidadMovimiento = r_velocidadMovimiento;
	}

}

public virtual void  Main (){
	jugador = GameObject.FindWithTag ("Player").transform;
	tiempoDesfase = Random.Range(0.0f,2.0f);
	tiempoCambio += tiempoDesfase;
	tiempoAtaque += tiempoDesfase;
	tiempoTranquilo += tiempoDesfase;
	r_tiempoCambio = tiempoCambio;
	r_tiempoAtaque = tiempoAtaque;
	r_tiempoTranquilo = tiempoTranquilo;
	r_velocidadMovimiento = (int)velocidadMovimiento;
}
}
