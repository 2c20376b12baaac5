/*
 * Places obstacles once at start along a strip ancho wide and largo long, one every
 * espacioObstaculos units from ahead of the player. Each goes in one of three lanes and is lifted
 * 20 or 30 units above the prefab's own height. Repeats of the same lane or the same lift are
 * counted, and a long run is broken by forcing the other choice.
 */
using UnityEngine;

public class GenerarObstaculos2 : MonoBehaviour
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

public int ancho = 20;

public int largo = 2000;

public void Start ()
{

var tamanoTerreno = Terrain.activeTerrain.terrainData.size;

posicionesX = new float[3];

for (int i = 0; i < 3; i++)
{

// ancho is an int, so the thirds use integer division: with ancho 20 each third is 6 and the lane
// centres come out as 3, 9 and 15.
posicionesX[i] = (ancho/3*(i+1) + ancho/3*(i))/2;
}

for (int posz = (int)(jugador.transform.position.z + 50+ espacioObstaculos); posz < largo; posz+=espacioObstaculos)
{

if (posz < largo)
{

var probabilidad  = Random.Range(0,101);

// Draws from 0 to 50 split evenly between prefabs 0 and 1; higher draws pick prefab 2.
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

// After more than two lane repeats, a different lane is forced and the count restarts.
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

// Lifts are 20 or 30 with even odds; after more than three repeats the lift is switched and the
// count reset.
var arriba = Random.Range(0,2);
if (arriba != 0)
{
izquierda = 20;
} else {
izquierda = 30;
}

if (izquierda == ultimaAltura)
{
alturaseguida++;
}

if (alturaseguida > 3)
{
if (izquierda == 20)
{
izquierda = 30;
} else {
izquierda = 20;
}
alturaseguida = 0;
}

// Logs each chosen lift and the current repeat count to the console.
print(("altura: "+izquierda) + " altura seguida: "+alturaseguida);

ultimaAltura = (int)izquierda;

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
