using UnityEngine;

/// <summary>
/// Reports whether this trigger is touching a collider whose tag is one of the allowed ones in
/// puedepisar.
/// </summary>
public class EnPiso : MonoBehaviour
{
public bool pisando = false;

public string[] puedepisar;

private string nombres = ",";
public void Start () {
for (int num = 0; num < puedepisar.Length; num++) {
// The tags are joined into one string, each followed by a comma, such as ",Piso,Agua,".
nombres += puedepisar[num] + ",";
}
}

public void Update () {

}

public void OnTriggerStay (Collider c) {
// Each staying collider overwrites the flag, so with several overlaps the last one reported in the
// frame decides it.
if (nombres.Contains("," + c.gameObject.tag + ",")) {
pisando = true;
} else {
pisando = false;
}
}

public void OnTriggerExit (Collider c) {
 // Any exit clears the flag, even if another allowed collider is still inside.
 pisando = false;
}
}
