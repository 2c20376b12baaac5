/*
 * Wandering creature that switches between walking and resting, each for its own timed span. While
 * walking it turns at velocidadRotacion degrees per second and moves forward, and every
 * tiempoCambio seconds it may reverse the turn, with even odds. Main adds one random offset of 0
 * to 2 seconds to the three live timers, while the reset values keep their field defaults.
 */
using UnityEngine;

[System.Serializable]
public class ComportamientoFacil : MonoBehaviour {
	
	public Estados estadoActual;

    public float          velocidadMovimiento = 1.0f;
    public int            velocidadRotacion = 90;
    public float          tiempoDesfase;
    public float          tiempoCambio = 1.0f;
    public float          tiempoMovimiento = 5.0f;
    public float          tiempoTranquilo = 2.0f;
    private int           r_velocidadMovimiento = 1;
    private int           r_velocidadRotacion = 90;
    private float         r_tiempoCambio = 1.0f;
    private float         r_tiempoMovimiento = 5.0f;
    private float         r_tiempoTranquilo = 2.0f;
	

public virtual void  Start (){
	estadoActual = Estados.Moviendo;
	
}

public virtual void  Update (){
	switch( estadoActual ){
		case Estados.Moviendo:
			if(animation != null ){
				animation.CrossFade("Caminando");
			}
			tiempoMovimiento -= Time.deltaTime;
			if(tiempoMovimiento > 0){
				Moverse(Time.deltaTime);
			}
			else{
				// Adding the reset carries the overshoot, so a timer at -0.01 restarts at 4.99
				// with the default of 5.
				tiempoMovimiento += r_tiempoMovimiento;
				estadoActual = Estados.Tranquilo;
			}
			break;
		case Estados.Tranquilo:
			if(animation != null ){
				animation.CrossFade("Descansando");
			}
			tiempoTranquilo -= Time.deltaTime;
			if(tiempoTranquilo <= 0)
			{
				tiempoTranquilo += r_tiempoTranquilo;
				estadoActual = Estados.Moviendo;
			}
			break;
	}
}

public virtual void  Moverse ( float tiempoTranscurrido  ){
	tiempoCambio -= tiempoTranscurrido;
	if(tiempoCambio < 0){
		// With int arguments the upper bound is excluded, so this yields 0 or 1.
		if( Random.Range(0,2) != 0 ){
			velocidadRotacion *= -1;
		}
		tiempoCambio += r_tiempoCambio;
	}
	
	transform.Rotate (0, -velocidadRotacion * Time.deltaTime, 0);
	transform.Translate(Vector3.forward * velocidadMovimiento *Time.deltaTime);
}

public virtual void  Main (){

	tiempoDesfase = Random.Range(0.0f,2.0f);
	tiempoCambio += tiempoDesfase;
	tiempoMovimiento += tiempoDesfase;
	tiempoTranquilo += tiempoDesfase;

}
}
