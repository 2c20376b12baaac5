/*
 * Fills the active terrain with obstacle prefabs once at start, one every espacioObstaculos units
 * along z, from ahead of the player to the terrain's far edge. Each obstacle goes at the centre of
 * one of three equal lanes across the terrain width, and its kind is picked by weighted chance.
 */
using UnityEngine;

public class GenerarObstaculos : MonoBehaviour
{
private Vector3 puntoGenerador = Vector3.zero;

private float[] posicionesX;

private int columnaActual;

private int columnaAnterior;

public Transform[] obstaculos;

public int espacioObstaculos = 20;

private int indiceObstaculo;

private int obstaculosSeguidos;

private Transform jugador;

public void Start ()
{

var tamanoTerreno = Terrain.activeTerrain.terrainData.size;

var limiteFinal = tamanoTerreno.z;

posicionesX = new float[3];

for (int i = 0; i < 3; i++)
{

// Each lane centre is the midpoint of one third of the width; a 30-wide terrain gives 5, 15 and
// 25.
posicionesX[i] = (tamanoTerreno.x/3*(i+1) + tamanoTerreno.x/3*(i))/2;
}

puntoGenerador.y = 1;

// jugador must already be set by Main, or this throws. The start is the player's z, plus
// 50 plus one spacing.
for (int posz = (int)(jugador.transform.position.z + 50+ espacioObstaculos); posz < limiteFinal; posz+=espacioObstaculos)
{

if (posz < limiteFinal)
{

// The integer Random.Range excludes its top value, so 0 to 100 gives indices 0 to 3 weights of 51,
// 25, 12 and 13 out of 101.
var probabilidad  = Random.Range(0,101);

if (probabilidad <= 50)
{
indiceObstaculo = 0;
} else if (probabilidad <= 75) {
indiceObstaculo = 1;
} else if (probabilidad <= 87) {
indiceObstaculo = 2;
} else {
indiceObstaculo = 3;
}

columnaActual = (int)posicionesX[Random.Range(0,3)];

if (columnaActual == columnaAnterior)
{
obstaculosSeguidos ++;
}

if (obstaculosSeguidos > 2)
{
// Once the lane has repeated more than twice, lanes are redrawn until one differs from the last.
while (columnaActual == columnaAnterior)
{
columnaActual = (int)posicionesX[Random.Range(0,3)];
}
}
columnaAnterior = columnaActual;

// An index past the array end falls back to the last prefab.
if (indiceObstaculo >= obstaculos.Length)
{
indiceObstaculo = obstaculos.Length-1;
}

// Height comes from the prefab's own y.
puntoGenerador.y = obstaculos[indiceObstaculo].transform.position.y;

puntoGenerador.x = columnaActual;

puntoGenerador.z = posz;

Instantiate(obstaculos[indiceObstaculo],puntoGenerador,obstaculos[indiceObstaculo].rotation);


}
}
}

public void Update () {

}

public void Main ()
{
jugador = GameObject.FindWithTag("Player").transform;
}
}
