/*
 * Checks the small scenery scripts one at a time. Each test builds a level holding only the
 * objects a script touches, steps the engine, and reads back positions, rotations, textures, fog
 * flags or active state.
 */
using UnityEngine;
using Xunit;

public class EscenarioTests : Escena
{
    [Fact]
    public void AdelanteMovesForwardByVelocidadTimesElapsedTime()
    {
        Adelante adelante = null;
        Cargar(() =>
        {
            adelante = Objeto("Nube", Vector3.zero, typeof(Adelante)).GetComponent<Adelante>();
            adelante.velocidad = 3;
            // A yaw of 90 degrees turns forward from +z to +x. At 3 units/s over 2 s, that gives x
            // = 6 with z unchanged.
            adelante.transform.rotation = Quaternion.Euler(0, 90, 0);
        });
        Engine.Run(2);
        Assert.Equal(6, adelante.transform.position.x, 3);
        Assert.Equal(0, adelante.transform.position.z, 3);
    }
}

public class DecoradoTests : Escena
{
    [Fact]
    public void NombrarNamesChildrenAndElegirTexturaDressesThemWithOneTextureOrNone()
    {
        var tex = new Texture2D(1, 1);
        GameObject arbol = null, hoja = null, roca = null;
        Cargar(() =>
        {
            arbol = Objeto("Arbol", Vector3.zero, typeof(Renderer), typeof(Nombrar), typeof(ElegirTextura));
            arbol.GetComponent<ElegirTextura>().listaTexturas = new Texture[] { tex };
            hoja = Hijo(arbol, "Hoja", Vector3.up, typeof(Renderer));
            roca = Objeto("Roca", Vector3.zero, typeof(Renderer), typeof(ElegirTextura));
            roca.GetComponent<ElegirTextura>().listaTexturas = new Texture[0];
        });
        Engine.Step(0.02f);
        Assert.Equal("Arbol", hoja.name);
        // With a single texture in the list, the pick is fixed. The parent and the renamed child
        // Hoja both carry it, while Roca's empty list leaves its material without any texture.
        Assert.Same(tex, arbol.renderer.material.mainTexture);
        Assert.Same(tex, hoja.renderer.material.mainTexture);
        Assert.Null(roca.renderer.material.mainTexture);
    }

    [Fact]
    public void FogLayerTurnsFogOnForItsCameraOnly()
    {
        Camera niebla = null, clara = null;
        Cargar(() =>
        {
            niebla = Objeto("Niebla", Vector3.zero, typeof(Camera), typeof(FogLayerScript)).camera;
            clara = Objeto("Clara", Vector3.zero, typeof(Camera)).camera;
        });
        Engine.Step(0.02f);
        Assert.True(niebla.renderedWithFog);
        // The camera with the script is expected to render with fog, while the other camera and
        // the global RenderSettings.fog both stay off afterwards.
        Assert.False(clara.renderedWithFog || RenderSettings.fog);
    }

    [Fact]
    public void AnimacionShowsTheTileOfTheCurrentFrame()
    {
        GameObject agua = null;
        Cargar(() => agua = Objeto("Agua", Vector3.zero, typeof(Renderer), typeof(Animacion)));
        Engine.Step(3.05f);
        var material = agua.renderer.material;
        Assert.Equal(new Vector2(0.25f, 0), material.GetTextureOffset("_MainTex"));
        Assert.Equal(new Vector2(1 / 24f, 1), material.GetTextureScale("_MainTex"));
    }

    [Fact]
    public void QuedateKeepsXAndControlMovesAndTurnsWithTheArrows()
    {
        GameObject nube = null, coche = null;
        Cargar(() =>
        {
            nube = Objeto("Nube", new Vector3(5, 0, 0), typeof(Quedate));
            coche = Objeto("Coche", Vector3.zero, typeof(Control));
        });
        Input.SetKey(KeyCode.UpArrow, true);
        Input.SetKey(KeyCode.RightArrow, true);
        Engine.Step(0.02f);
        // Moving the cloud after the first frame checks that later frames put x back to its
        // starting 5 and keep the new y and z.
        nube.transform.position = new Vector3(9, 3, 4);
        Engine.Run(0.98f);
        Assert.Equal(new Vector3(5, 3, 4), nube.transform.position);
        // Up and right are held for 1 s in total (0.02 + 0.98 s). The test expects a 50-degree
        // turn, and a straight-line distance between 9.5 and 10 because the car travels along a
        // turning heading.
        Assert.Equal(50, coche.transform.eulerAngles.y, 2);
        Assert.InRange(coche.transform.position.magnitude, 9.5f, 10);
    }

    [Fact]
    public void VivirJuanitoActivatesJuanito()
    {
        Cargar(() =>
        {
            // GameObject.Find skips inactive objects, so finding Juanito at all also shows it was
            // activated.
            Objeto("Juanito", Vector3.zero).SetActive(false);
            Objeto("Vida", Vector3.zero, typeof(VivirJuanito));
        });
        Engine.Step(0.02f);
        Assert.True(GameObject.Find("Juanito").activeSelf);
    }
}
