// The start: builds in code the photo level a scene would hold, with the fields the inspector would
// set, then plays it on the stand-in engine with a short scripted input, printing what the player sees.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Program
{
    static GameObject Objeto(string name, string tag, Vector3 position, Transform parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = position;
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Adds a box collider of the given size, a trigger when asked, then component T, and returns T
    /// so the caller can set its fields.
    /// </summary>
    static T Caja<T>(GameObject go, Vector3 size, bool trigger = false) where T : Component
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go.AddComponent<T>();
    }

    static void Main()
    {
        // Set inside the build callback, which runs only when Engine.Load builds level 1, so these
        // stay null until that call.
        CH_Controller jugador = null;
        FotoExp fotos = null;
        Transform leon = null, cebra = null;
        Engine.Level(1, "Safari", () =>
        {
            // A 200 by 1 by 200 box centred at y = -0.5, so its top is at y = 0, where the player
            // lands.
            Objeto("Suelo", "Suelo", new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
            var terreno = Objeto("Terreno", "Escenario", Vector3.zero);
            for (int i = 0; i < 2; i++)
            {
                Objeto("PuntoRollo", "Rollospawn", new Vector3(-20 - 5 * i, 0.5f, 30));
                Objeto("PuntoItem", "Itemspawn", new Vector3(20 + 5 * i, 0.5f, 30));
            }
            var rollos = terreno.AddComponent<ControlRollo>();
            rollos.ItemPrefab = Engine.Prefab(new GameObject("Rollo") { tag = "Rollo" });
            rollos.efecto = Engine.Prefab(new GameObject("Efecto"));
            var items = terreno.AddComponent<ControlItem>();
            items.ItemPrefab = Engine.Prefab(new GameObject("Item") { tag = "Item" });
            items.efecto = rollos.efecto;
            Objeto("Item", "Untagged", Vector3.zero).AddComponent<AudioSource>();

            var padre = Objeto("Jugador", "Untagged", Vector3.zero);
            var cuerpo = Objeto("Personaje", "Player", new Vector3(0, 5, 0), padre.transform);
            cuerpo.AddComponent<Rigidbody>();
            cuerpo.AddComponent<Animation>();
            jugador = Caja<CH_Controller>(cuerpo, new Vector3(1, 2, 1));
            // Added disabled, so the engine sends it neither Start nor Update.
            cuerpo.AddComponent<CH_Animation>().enabled = false;
            cuerpo.AddComponent<MouseLook>();
            // The floor sensor is a thin trigger one unit below the body's origin, and its
            // puedepisar list names only the ground's tag.
            jugador.mipiso = Caja<EnPiso>(Objeto("Piso", "Untagged", new Vector3(0, 4, 0), cuerpo.transform), new Vector3(0.8f, 0.2f, 0.8f), true);
            jugador.mipiso.puedepisar = new[] { "Suelo" };
            jugador.salto = Objeto("Salto", "Untagged", Vector3.zero, cuerpo.transform);
            jugador.salto.AddComponent<AudioSource>();
            jugador.golpe = Objeto("Golpe", "Untagged", Vector3.zero, cuerpo.transform);
            jugador.golpe.AddComponent<AudioSource>();
            jugador.posiciones = new[] { Vector3.zero, Vector3.zero };

            var camara = Objeto("Camara", "MainCamera", new Vector3(0, 3, -6));
            camara.AddComponent<Camera>();
            camara.AddComponent<AudioSource>();
            camara.AddComponent<CameraScr>();
            fotos = camara.AddComponent<FotoExp>();
            camara.AddComponent<Foto>();
            fotos.TexturA = camara.AddComponent<ObtenerTextura>();
            fotos.puntuacion = camara.AddComponent<GameScore>();
            fotos.mira = Objeto("Mira", "Untagged", camara.transform.position, camara.transform).transform;
            fotos.directorios = new[] { "Leon", "Cebra" };
            fotos.texmira = fotos.textura = fotos.camarita = new Texture2D(64, 64);
            fotos.Tomadas = new Texture2D[fotos.cantFotos];
            fotos.target = cuerpo;
            jugador.CPrefab = camara;

            leon = Objeto("Leon", "Animal", new Vector3(0, 1, 25)).transform;
            Caja<ComportamientoFacil>(leon.gameObject, new Vector3(2, 2, 2)).gameObject.AddComponent<Animation>();
            cebra = Objeto("Cebra", "Animal", new Vector3(14, 1, 16)).transform;
            Caja<ComportamientoMedio>(cebra.gameObject, new Vector3(2, 2, 2)).gameObject.AddComponent<Animation>();
        });
        Engine.Load(1);

        // Mostrar prints a label only when its value, as a string, differs from the last one
        // printed for it, so a steady value appears once, at the time it changed.
        var visto = new Dictionary<string, string>();
        void Mostrar(string what, object value)
        {
            if (visto.GetValueOrDefault(what) == value + "") return;
            visto[what] = value + "";
            Console.WriteLine($"{Time.time,6:F2}s  {what}: {value}");
        }

        const float paso = 0.05f;
        var camaraScr = jugador.CPrefab.GetComponent<CameraScr>();
        // MouseLook turns by axis times sensitivityX degrees a frame, so an angle divided by this
        // value gives the axis that turns exactly that far.
        var mira = jugador.GetComponent<MouseLook>().sensitivityX;
        int hechas = 0, puntos = 0;
        for (int frame = 0; frame < 200; frame++)
        {
            float t = frame * paso;
            Input.SetAxis("Vertical", t >= 1 && t < 1.5f ? 1 : 0);
            Input.SetButton("Y", (t >= 2 && t < 2.1f) || (t >= 5 && t < 5.1f) || (t >= 8 && t < 8.1f));
            // Aim at the lion before 4 s and at the zebra after.
            Transform objetivo = t < 4 ? leon : cebra;
            var hacia = objetivo.position - jugador.transform.position;
            // Atan2(x, z) is the bearing to the target in degrees, from +z towards +x; minus the
            // current yaw it is the turn still needed. A target at x = 14, z = 16 seen from the
            // origin lies at about 41 degrees.
            float giro = (float)(Math.Atan2(hacia.x, hacia.z) * 180 / Math.PI) - jugador.transform.eulerAngles.y;
            bool apuntar = (t >= 2.5f && t < 2.6f) || (t >= 5.5f && t < 5.6f);
            // The raw turn lies between -540 and 180, so adding 540 keeps the operand of %
            // positive, and the result is wrapped into -180 to 180: a turn of 350 gives 890 % 360
            // - 180 = -10.
            Input.SetAxis("Mouse X", apuntar ? ((giro + 540) % 360 - 180) / mira : 0);
            Input.SetButton("Fire1", (t >= 3 && t < 3.1f) || (t >= 6 && t < 6.1f));
            Engine.Step(paso);

            Mostrar("film left", fotos.rollos);
            // FotoAct counts the photos taken so far; this loop catches up on those taken since
            // the last frame and, after each one, records the score so the next photo shows only
            // the points gained since.
            for (; hechas < FotoExp.FotoAct; hechas++, puntos = fotos.puntuacion.puntos)
            {
                var foto = (UnityScript.Lang.Array)fotos.FotosTomadas[hechas];
                Mostrar($"photo {hechas + 1}", $"{foto[1]}, file {foto[0]}, {fotos.puntuacion.puntos - puntos} points");
            }
            Mostrar("score", fotos.puntuacion.puntos);
            Mostrar("view", camaraScr.CamType);
            var p = jugador.transform.position;
            // Adding 0f turns the -0 that rounding a small negative yields into 0, so such a
            // coordinate prints as 0.
            Mostrar("player at", new Vector3(MathF.Round(p.x) + 0f, MathF.Round(p.y) + 0f, MathF.Round(p.z) + 0f));
        }
    }
}
