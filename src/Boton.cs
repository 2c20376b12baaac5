using UnityEngine;

/// <summary>
/// Swaps the material texture between normal, hover and pressed states.
/// </summary>
public class Boton : MonoBehaviour
{
public Texture normal; // normal texture
public Texture over; // mouse over texture
public Texture clic; // clic texture

public bool pulsado = false; //boolean value of button

public void Start() {

}

public void Update() {

}

public void OnMouseOver() {

// While pressed, hovering must not replace the pressed texture.
if(!pulsado) 
{
renderer.material.mainTexture = over; // Render mouse over button
}
}

public void OnMouseExit() {

renderer.material.mainTexture = normal; // Render normal

}

public void OnMouseDrag() {

// OnMouseDrag fires every frame the button is held over the object, keeping the pressed look.
pulsado = true;

renderer.material.mainTexture = clic; // Render Clic texture

}

public void OnMouseUp() {

pulsado = false;

renderer.material.mainTexture = normal; // Render Normal!
}
}
