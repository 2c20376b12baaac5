/*
 * Tests the menu and door scripts that react to the mouse, to Escape or to trigger contact. These
 * are level buttons, textured buttons, pause menus and their placement, level exits, doors and
 * per-level music. The mouse is driven through Input.mouseOver and Input.mousePressed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenusTests : Escena
{
    /// <summary>
    /// Pressing for one frame and releasing for the next lets a script see both edges, and lets a
    /// later Clic count as a fresh press.
    /// </summary>
    static void Clic(GameObject o)
    {
        Input.mouseOver = o;
        Input.mousePressed = true;
        Engine.Step(0.02f);
        Input.mousePressed = false;
        Engine.Step(0.02f);
    }

    [Fact]
    public void JuananinoGrowsUnderTheMouseAndLoadsItsLevelOnClick()
    {
        GameObject b = null;
        Cargar(() => (b = Objeto("Juananino", Vector3.zero, typeof(Juananino))).GetComponent<Juananino>().level = 5);
        Input.mouseOver = b;
        Engine.Step(0.02f);
        // Hovering is expected to scale the button to 150 on each axis, and leaving to restore
        // 100. A click then loads level 5.
        Assert.Equal(Vector3.one * 150, b.transform.localScale);
        Input.mouseOver = null;
        Engine.Step(0.02f);
        Assert.Equal(Vector3.one * 100, b.transform.localScale);
        Clic(b);
        Assert.Equal(5, Application.loadedLevel);
    }

    [Fact]
    public void BotonShowsOverClicAndNormal()
    {
        Boton b = null;
        Cargar(() => b = Objeto("Boton", Vector3.zero, typeof(Renderer), typeof(Boton)).GetComponent<Boton>());
        (b.normal, b.over, b.clic) = (new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1));
        // Sets press and hover for one step and returns the texture shown after it.
        Texture Vista(bool pressed, GameObject over)
        {
            (Input.mousePressed, Input.mouseOver) = (pressed, over);
            Engine.Step(0.02f);
            return b.renderer.material.mainTexture;
        }
        // Hovering shows over, and pressing or holding shows clic. Releasing while still over
        // shows normal for that frame and over on the next. Leaving shows normal.
        Assert.Same(b.over, Vista(false, b.gameObject));
        Assert.Same(b.clic, Vista(true, b.gameObject));
        Assert.Same(b.clic, Vista(true, b.gameObject));
        Assert.Same(b.normal, Vista(false, b.gameObject));
        Assert.Same(b.over, Vista(false, b.gameObject));
        Assert.Same(b.normal, Vista(false, null));
    }

    [Fact]
    public void AcomodarMenuHangsTheBarBelowAndAheadAsAChild()
    {
        GameObject menu = null;
        Cargar(() => (menu = Objeto("Menu", new Vector3(1, 10, 2), typeof(AcomodarMenu))).GetComponent<AcomodarMenu>().barra = Engine.Prefab(new GameObject("Barra")));
        Engine.Step(0.02f);
        // The bar is expected to be the menu's only child, 5.3 lower and 17 further along z, so
        // (1, 10, 2) becomes (1, 4.7, 19).
        var barra = Assert.Single(menu.transform.Cast<Transform>());
        Assert.Equal(new Vector3(1, 4.7f, 19), barra.position);
        // The rotation is compared through its up and forward axes because q and -q describe the
        // same rotation but are unequal quaternions.
        Assert.Equal(Quaternion.Euler(90, 180, 0) * Vector3.up, barra.rotation * Vector3.up);
        Assert.Equal(Quaternion.Euler(90, 180, 0) * Vector3.forward, barra.rotation * Vector3.forward);
    }

    [Fact]
    public void PausaSpawnsItsMenuOnEachEscape()
    {
        Cargar(() => Objeto("Pausa", Vector3.zero, typeof(Pausa)).GetComponent<Pausa>().menu = Engine.Prefab(new GameObject("Menu") { tag = "Menu" }));
        Tecla(KeyCode.Escape);
        Tecla(KeyCode.Escape);
        var menus = GameObject.FindGameObjectsWithTag("Menu");
        // The second Escape adds another menu instead of closing the first, and both menus sit at
        // (50, 44, 50).
        Assert.Equal(2, menus.Length);
        Assert.All(menus, m => Assert.Equal(new Vector3(50, 44, 50), m.transform.position));
    }

    [Fact]
    public void DetenerTodoPausesWithOneMenuAndEscapeOrDespausarResumes()
    {
        GameObject seguir = null;
        Cargar(() =>
        {
            Objeto("Pausa", Vector3.zero, typeof(DetenerTodo), typeof(Mostrar)).GetComponent<Mostrar>().menu = Engine.Prefab(new GameObject("Menu") { tag = "Menu" }).transform;
            seguir = Objeto("Seguir", Vector3.zero, typeof(Despausar));
        });
        Tecla(KeyCode.Escape);
        // Checked one step after the Escape release: time scale is 0 with a single menu. A second
        // Escape resumes and removes the menu, and after pausing again, a click on Despausar does
        // the same.
        Engine.Step(0.02f);
        Assert.Equal(0, Time.timeScale);
        Assert.Single(GameObject.FindGameObjectsWithTag("Menu"));
        Tecla(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Menu"));
        Tecla(KeyCode.Escape);
        Clic(seguir);
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Menu"));
    }

    [Fact]
    public void SiguienteNivelLoadsWhenThePlayerEntersOnly()
    {
        GameObject jugador = null;
        Cargar(() =>
        {
            Caja(Objeto("Salida", new Vector3(0, 0, 5), typeof(SiguienteNivel)), Vector3.one * 2, trigger: true).GetComponent<SiguienteNivel>().nivel = 6;
            // An "Animal" rigidbody inside the exit trigger from the start must not load the
            // level. Only the "Player" object moving in loads nivel 6.
            Caja(Objeto("Perro", new Vector3(0, 0, 5), typeof(Rigidbody)), Vector3.one, "Animal").rigidbody.useGravity = false;
            jugador = Caja(Objeto("Jugador", new Vector3(0, 0, -5), typeof(Rigidbody)), Vector3.one, "Player");
            jugador.rigidbody.useGravity = false;
        });
        Engine.Step(0.02f);
        Assert.Equal(0, Application.loadedLevel);
        jugador.transform.position = new Vector3(0, 0, 5);
        Engine.Step(0.02f);
        Assert.Equal(6, Application.loadedLevel);
    }

    [Fact]
    public void AbrirPushesTheDoorAndQuitarPuertasRemovesIt()
    {
        GameObject puerta = null, reja = null;
        Cargar(() =>
        {
            puerta = Objeto("Puerta", Vector3.zero, typeof(Rigidbody), typeof(Abrir));
            puerta.rigidbody.useGravity = false;
            puerta.transform.rotation = Quaternion.Euler(0, 90, 0);
            // The door is turned 90 degrees, so its forward is +x and fuerza 4 shows as x
            // velocity. The click also turns gravity on.
            puerta.GetComponent<Abrir>().fuerza = 4;
            reja = Objeto("Reja", Vector3.zero, typeof(QuitarPuertas));
            Hijo(reja, "Barrote", Vector3.up);
        });
        Clic(puerta);
        Assert.True(puerta.rigidbody.useGravity);
        Assert.Equal(4, puerta.rigidbody.velocity.x, 3);
        Clic(reja);
        // GameObject.Find returns only active objects, so both nulls show that neither the clicked
        // object nor its child is still active in the scene.
        Assert.Null(GameObject.Find("Reja"));
        Assert.Null(GameObject.Find("Barrote"));
    }

    [Fact]
    public void MusicaPlaysTheSongOfEachLoadedLevel()
    {
        var canciones = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        // Levels 0 and 2 build the same Musica object. After loading level 2, the clip is
        // canciones[2], the entry at the loaded level's index, and it is playing.
        System.Action nivel = () => Objeto("Musica", Vector3.zero, typeof(AudioSource), typeof(musica)).GetComponent<musica>().canciones = canciones;
        Engine.Level(2, "", nivel);
        Cargar(nivel);
        Application.LoadLevel(2);
        Engine.Step(0.02f);
        var audio = GameObject.Find("Musica").audio;
        Assert.Same(canciones[2], audio.clip);
        Assert.True(audio.isPlaying);
    }
}
