/*
 * Creates one copy of the barra prefab when the object starts, placed below and ahead of it,
 * turned, and attached as its child.
 */
using UnityEngine;

public class AcomodarMenu : MonoBehaviour
{
public GameObject barra;

public void Start ()
{
Vector3 yo1 = transform.position;
GameObject nuevaBarra = (GameObject)Instantiate (barra, new Vector3(yo1.x, yo1.y - 5.3f, yo1.z + 17), Quaternion.Euler(90,180,0));
Transform padrax = transform;
// Making the copy a child means it moves along with this object from then on.
nuevaBarra.transform.parent = padrax;
}

public void Update ()
{

}
}
