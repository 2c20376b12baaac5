/*
 * Builds the scenes that the game tests run in. Each test class derives from Escena, whose
 * constructor clears the engine and the static game flags; a test then passes a build callback to
 * Cargar, which registers it as a level and loads it. The helpers create objects with components,
 * children, tagged box colliders, and the camera and player rigs as the levels lay them out.
 * Pulsar and Tecla hold an input for one frame and release it for the next. Tests share the static
 * engine, so the assembly attribute stops them from running in parallel.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty engine and builds its level in code, as a scene would hold it.</summary>
public abstract class Escena
{
    protected Escena()
    {
        // xUnit builds a new instance for each test, so this runs before every test. Without it,
        // the statics below would keep the previous test's photo count and its loss and arrival
        // flags.
        Engine.Reset();
        FotoExp.FotoAct = 0;
        Letrero.perdio = Letrero.encendido = false;
        ControlTerrestre.murio = ControlTerrestre.llego = false;
        ControlAcuatico.murio = ControlAcuatico.llego = false;
        ControlAereo.murio = ControlAereo.llego = false;
    }

    /// <summary>Registers the level and starts the game there.</summary>
    protected static void Cargar(Action build, int level = 0, string name = "")
    {
        // Registering comes first because loading runs the build callback. Tests that load other
        // levels later register those levels themselves with Engine.Level.
        Engine.Level(level, name, build);
        Engine.Load(level);
    }

    protected static GameObject Objeto(string name, Vector3 position, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    protected static GameObject Hijo(GameObject parent, string name, Vector3 offset, params Type[] components)
    {
        var go = Objeto(name, parent.transform.position + offset, components);
        go.transform.parent = parent.transform;
        return go;
    }

    protected static GameObject Caja(GameObject go, Vector3 size, string tag = "Untagged", bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        go.tag = tag;
        return go;
    }

    /// <summary>Holds a button for one frame, then releases it for one.</summary>
    protected static void Pulsar(string button)
    {
        Input.SetButton(button, true);
        Engine.Step(0.02f);
        // The release frame lets a following press register as a new press instead of a held
        // button.
        Input.SetButton(button, false);
        Engine.Step(0.02f);
    }

    protected static void Tecla(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.Step(0.02f);
        Input.SetKey(key, false);
        Engine.Step(0.02f);
    }

    protected static bool Dibujado(string text) => GUI.drawn.Any(d => d.text == text);

    /// <summary>The main camera as the photo levels hold it, looking along +z.</summary>
    protected static FotoExp Camara(Vector3 position)
    {
        var cam = Objeto("Camara", position, typeof(Camera), typeof(AudioSource), typeof(CameraScr), typeof(Foto));
        cam.tag = "MainCamera";
        var f = cam.AddComponent<FotoExp>();
        f.TexturA = cam.AddComponent<ObtenerTextura>();
        f.puntuacion = cam.AddComponent<GameScore>();
        f.mira = Hijo(cam, "Mira", Vector3.zero).transform;
        // Only subjects named here count, and the tests photograph "Leon", a child "Dinosaurio"
        // and a "Cuadro".
        f.directorios = new[] { "Leon", "Dinosaurio", "Cuadro" };
        f.texmira = new Texture2D(8, 8);
        f.textura = new Texture2D(8, 8);
        f.camarita = new Texture2D(8, 8);
        f.Tomadas = new Texture2D[f.cantFotos];
        return f;
    }

    /// <summary>The player under its parent, standing on the ground, with its camera and "Terreno".</summary>
    protected static CH_Controller Jugador(Vector3 position)
    {
        // The ground carries the tag "Suelo", the only tag listed in puedepisar, which the tests
        // rely on for grounded to become true.
        Caja(Objeto("Suelo", new Vector3(0, -0.5f, 0)), new Vector3(200, 1, 200), "Suelo");
        Objeto("Terreno", Vector3.zero).tag = "Escenario";
        var body = Hijo(Objeto("Jugador", Vector3.zero), "Personaje", position, typeof(Rigidbody), typeof(Animation), typeof(CH_Animation), typeof(MouseLook));
        var c = Caja(body, new Vector3(1, 2, 1), "Player").AddComponent<CH_Controller>();
        c.mipiso = Caja(Hijo(body, "Piso", new Vector3(0, -1, 0)), new Vector3(0.8f, 0.2f, 0.8f), trigger: true).AddComponent<EnPiso>();
        c.mipiso.puedepisar = new[] { "Suelo" };
        c.salto = Objeto("Salto", Vector3.zero, typeof(AudioSource));
        c.golpe = Objeto("Golpe", Vector3.zero, typeof(AudioSource));
        // Thirteen placement entries, with entry i at (i, 0, 0). The level-load test expects the
        // player's parent at the entry for the loaded level, for example (7, 0, 0) on level 7.
        c.posiciones = Enumerable.Range(0, 13).Select(i => new Vector3(i, 0, 0)).ToArray();
        var f = Camara(Vector3.zero);
        f.target = body;
        // The controller reaches its camera rig through CPrefab, and the rig's FotoExp gets the
        // body as target.
        c.CPrefab = f.gameObject;
        return c;
    }
}
