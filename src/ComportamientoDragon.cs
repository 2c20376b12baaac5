/*
 * Boss enemy with the same calm and offensive cycle as ComportamientoDificil, plus lives and hits.
 * A click or an OnRayIn message removes one life and sets golpeado, but only when the dragon is
 * not already hit. While golpeado is set, the cycle freezes and the defeat animation plays until
 * tiempoEspera runs out. Once vidas drops below 1, vivo is false, and every later Update plays the
 * defeat animation, spawns the explosion and loads scene 12. Main finds the player and adds one
 * random offset of 0 to 2 seconds to every timer, including the hit wait, then keeps those values
 * for resets.
 */
using UnityEngine;

[System.Serializable]
public class ComportamientoDragon : MonoBehaviour {

	public int             vidas = 10;
	public bool            golpeado = false;
	public bool            vivo = true;
	public Transform       explosion;
	public Transform       jugador;
	public Estados         estadoActual;
	public float           velocidadMovimiento = 2.5f;
	public int             velocidadRotacion = 90;
	public float           tiempoCambio = 1.0f;
	public float           tiempoAtaque = 5.0f;
	public float           tiempoTranquilo = 5.0f;
	public float	       tiempoEspera = 1.0f;
	private float          tiempoDesfase;
	public int             rango = 10;
	private float          r_tiempoCambio;
	private float          r_tiempoAtaque;
	private float          r_tiempoTranquilo;
	private float          r_tiempoEspera;
	private int            r_velocidadMovimiento;

public virtual void  Start (){
	estadoActual = Estados.Tranquilo;
}

public virtual void  Update (){
	if(vivo){
		if(!golpeado){
			switch( estadoActual ){
				case Estados.Tranquilo:
					if( animation != null ){
						animation.CrossFade("Advertiendo");
					}
					
					transform.LookAt( jugador );
					tiempoTranquilo -= Time.deltaTime;	
					
					if(tiempoTranquilo <= 0){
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
						velocidadMovimiento = r_velocidadMovimiento;
						
					}
					break;
			}
		}
		else{
			animation.CrossFade("Derrotado");
			tiempoEspera -= Time.deltaTime;
			// The wait is reset to the stored value rather than adding the overshoot, so each hit
			// freezes the dragon for the full wait.
			if(tiempoEspera <= 0){
				golpeado = false;
				tiempoEspera = r_tiempoEspera;
			}
		}
	}
	else{
		print("muerto");
		animation.CrossFade("Derrotado");
		Instantiate(explosion,transform.position,transform.rotation);
		Application.LoadLevel(12);
	}
	
	
}

public virtual void  OnRayIn (){
	// The golpeado guard ignores hits during the wait. With vidas at 10, the tenth accepted hit
	// leaves 0 and sets vivo to false.
	if( !golpeado ){
			golpeado = true;
			vidas -= 1;
			if( vidas < 1 ){
				vivo = false;
			}
			print(vidas);
	}
}

public virtual void  OnMouseDown (){
	if( !golpeado ){
			golpeado = true;
			vidas -= 1;
			if( vidas < 1 ){
				vivo = false;
			}
			print(vidas);
	}
}

public virtual void  Buscar ( float tiempoTranscurrido  ){
	transform.LookAt(jugador);
	transform.Translate(Vector3.forward * velocidadMovimiento * tiempoTranscurrido);

}

public virtual void  Atacar ( float tiempoTranscurrido  ){
	if(Vector3.Distance(transform.position,jugador.position) >= 2){
		// Charge speed grows by 2 units per second until the dragon is within 2 units of the
		// player, then drops back to the stored speed, which was cut to an int.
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
	tiempoEspera += tiempoDesfase;
	r_tiempoCambio = tiempoCambio;
	r_tiempoAtaque = tiempoAtaque;
	r_tiempoTranquilo = tiempoTranquilo;
	r_tiempoEspera = tiempoEspera;
	r_velocidadMovimiento = (int)velocidadMovimiento;
}
}
