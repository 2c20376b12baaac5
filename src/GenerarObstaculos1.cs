/*
 * Places obstacles once at start along the terrain's length, one every espacioObstaculos units
 * from ahead of the player to the far edge. Each goes in one of three lanes across the terrain
 * width and is raised 10 or 20 units above the prefab's own height. Repeats of the same lane and
 * of the same height are counted, and a long run is broken by forcing the other choice.
 */
using UnityEngine;

public class GenerarObstaculos1 : MonoBehaviour
{
private Vector3 puntoGenerador = Vector3.zero;

private float[] posicionesX;

private int columnaActual;

private int columnaAnterior;

public Transform[] obstaculos;

public int espacioObstaculos = 20;

private int indiceObstaculo;

private int obstaculosSeguidos;

private int ultimaAltura;

private int alturaseguida;

private Transform jugador;

public void Start ()
{

var tamanoTerreno = Terrain.activeTerrain.terrainData.size;

var limiteFinal = tamanoTerreno.z;

posicionesX = new float[3];

for (int i = 0; i < 3; i++)
{

posicionesX[i] = (tamanoTerreno.x/3*(i+1) + tamanoTerreno.x/3*(i))/2;
}

for (int posz = (int)(jugador.transform.position.z + 50+ espacioObstaculos); posz < limiteFinal; posz+=espacioObstaculos)
{

if (posz < limiteFinal)
{

var probabilidad  = Random.Range(0,101);

// Draws from 0 to 50 (51 of 101) split evenly between prefabs 0 and 1; the other 50 draws pick
// prefab 2.
if (probabilidad <= 50)
{
var izquiero = Random.Range(0,2);
if (izquiero != 0)
{
indiceObstaculo = 0;
} else {
indiceObstaculo = 1;
}
} else {
indiceObstaculo = 2;
}

if (indiceObstaculo >= obstaculos.Length)
{
indiceObstaculo = obstaculos.Length-1;
}

columnaActual = (int)posicionesX[Random.Range(0,3)];

if (columnaActual == columnaAnterior)
{
obstaculosSeguidos ++;
}

// After more than two lane repeats, a different lane is forced and the count starts over.
if (obstaculosSeguidos > 2)
{
while (columnaActual == columnaAnterior)
{
columnaActual = (int)posicionesX[Random.Range(0,3)];
}
obstaculosSeguidos = 0;
}
columnaAnterior = columnaActual;

var izquierda = 0.0f;

// Each obstacle is lifted 10 or 20 units with even odds.
var arriba = Random.Range(0,2);
if (arriba != 0)
{
izquierda = 10;
} else {
izquierda = 20;
}

if (izquierda == ultimaAltura)
{
alturaseguida++;
}

// Once the same lift has repeated more than three times, the other lift is used and the count
// resets.
if (alturaseguida > 3)
{
if (izquierda == 10)
{
izquierda = 20;
} else {
izquierda = 10;
}
alturaseguida = 0;
}

ultimaAltura = (int)izquierda;

// The lift is added on top of the prefab's own height.
puntoGenerador.y = obstaculos[indiceObstaculo].transform.position.y+izquierda;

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
