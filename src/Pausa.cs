/*
 * Each Escape press spawns another copy of the menu prefab at a fixed world position.
 */
using UnityEngine;

public class Pausa : MonoBehaviour
{
public GameObject menu;

public void Start ()
{
}

public void Update () {

if (Input.GetKeyDown("escape")) {
Instantiate (menu, (new Vector3 (50, 44, 50)),Quaternion.identity);
}

}
}
