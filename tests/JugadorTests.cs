/*
 * Tests the player rig built by Escena.Jugador. It covers ground movement, jumping and falling,
 * heading and animations, the Y view switch that hands control to FotoExp and MouseLook,
 * time-scale and pause keys, the time limit, bumping animals, and film rolls and items on tagged
 * spawn points. It also checks where each level load places the player. Most tests first let the
 * rig settle for 0.1 s so the foot trigger rests on the ground, then set axes, buttons and keys
 * across fixed 0.02 s steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JugadorTests : Escena
{
    /// <summary>
    /// Sets CamType to TP inside the build, before the first frame, then runs 0.1 s so the player
    /// is grounded before the test moves it.
    /// </summary>
    static CH_Controller EnPrimeraPersona()
    {
        CH_Controller c = null;
        Cargar(() =>
        {
            c = Jugador(new Vector3(0, 1, 0));
            c.CPrefab.GetComponent<CameraScr>().CamType = CameraType.TP;
        });
        Engine.Run(0.1f);
        return c;
    }

    [Fact]
    public void FirstPersonWalksOnTheGroundJumpsAndOffTheGroundOnlyFalls()
    {
        var c = EnPrimeraPersona();
        c.maxVelocityChange = 4;
        Assert.True(c.grounded);
        Input.SetAxis("Vertical", 1);
        Engine.Step(0.02f);
        // Moving 0.2 in one 0.02 s step means 10 units/s. On the next step the rigidbody's z
        // velocity reads 4, equal to the maxVelocityChange set above.
        Assert.Equal(0.2f, c.transform.position.z, 3);
        Engine.Step(0.02f);
        Assert.Equal(4, c.rigidbody.velocity.z, 3);
        Input.SetAxis("Vertical", 0);
        Input.SetButton("Jump", true);
        Engine.Step(0.02f);
        Input.SetButton("Jump", false);
        // The take-off speed is sqrt(2 · jumpHeight · gravity), which reaches exactly jumpHeight
        // under that gravity. The jump sound plays once.
        Assert.Equal(Mathf.Sqrt(2 * c.jumpHeight * c.gravity), c.rigidbody.velocity.y, 4);
        Assert.Single(c.salto.audio.played);
        Engine.Run(0.1f);
        Assert.False(c.grounded);
        float x = c.transform.position.x, vy = c.rigidbody.velocity.y;
        Input.SetAxis("Horizontal", 1);
        Engine.Step(0.02f);
        // In the air, the horizontal axis leaves x unchanged. The y velocity drops by 0.2 in one
        // 0.02 s step, a fall rate of 10 units/s².
        Assert.Equal(x, c.transform.position.x, 4);
        Assert.Equal(vy - 0.2f, c.rigidbody.velocity.y, 3);
    }

    [Fact]
    public void ThirdPersonTurnsByTheHeadingTableWalksAndRuns()
    {
        CH_Controller c = null;
        Cargar(() => c = Jugador(new Vector3(0, 1, 0)));
        Engine.Run(0.1f);
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", 1);
        var p = c.transform.position;
        Engine.Step(0.02f);
        // Right plus forward gives the 45-degree heading. One step moves 0.2 along it, so x grows
        // by 0.2/√2 ≈ 0.141.
        Assert.Equal(45, c.transform.eulerAngles.y, 2);
        Assert.Equal(0.2f / Mathf.Sqrt(2), c.transform.position.x - p.x, 3);
        Engine.Run(0.1f);
        Assert.True(c.animation.IsPlaying("Caminando"));
        Input.SetKey(KeyCode.LeftShift, true);
        // Holding LeftShift for 0.3 s is expected to set IsRunning and change the animation from
        // Caminando to Corriendo.
        Engine.Run(0.3f);
        Assert.True(c.IsRunning && c.animation.IsPlaying("Corriendo"));
    }

    [Fact]
    public void YSwitchesTheViewTheCameraFollowsAndMouseLookFollowsFotoExp()
    {
        CH_Controller c = null;
        Cargar(() => c = Jugador(new Vector3(0, 1, 0)));
        var cam = c.CPrefab.GetComponent<CameraScr>();
        Engine.Run(0.1f);
        Assert.Equal(CameraType.TP, cam.CamType);
        // In TP the camera is more than 2 up and more than 1 behind. After Y it sits exactly
        // alturaCabeza above the body, and FotoExp and MouseLook are enabled only in that Primera
        // view.
        Assert.True(cam.transform.position.y > 2 && cam.transform.position.z < -1);
        Pulsar("Y");
        Assert.Equal(CameraType.Primera, cam.CamType);
        Assert.Equal(c.transform.position + Vector3.up * cam.alturaCabeza, cam.transform.position);
        Assert.True(c.CPrefab.GetComponent<FotoExp>().enabled && c.GetComponent<MouseLook>().enabled);
        Pulsar("Y");
        Assert.False(c.CPrefab.GetComponent<FotoExp>().enabled || c.GetComponent<MouseLook>().enabled);
    }

    [Fact]
    public void SlowMotionPauseMenuContinueAndExit()
    {
        // On level 9, holding R sets time scale to 0.1, and Escape pauses at 0 with both menu
        // labels drawn. Continuar restores 1, and Salir al menu loads level 0.
        Cargar(() => Jugador(new Vector3(0, 1, 0)), 9);
        Input.SetKey(KeyCode.R, true);
        Engine.Step(0.02f);
        Assert.Equal(0.1f, Time.timeScale);
        Input.SetKey(KeyCode.R, false);
        Tecla(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Dibujado("Salir al menu") && Dibujado("Continuar"));
        GUI.click = "Continuar";
        Engine.Run(0.04f);
        Assert.Equal(1, Time.timeScale);
        Tecla(KeyCode.Escape);
        GUI.click = "Salir al menu";
        Engine.Step(0.02f);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void WhenTimeRunsOutFirstPersonEndsAndNothingMoves()
    {
        CH_Controller c = null;
        Cargar(() =>
        {
            c = Jugador(new Vector3(0, 1, 0));
            c.CPrefab.GetComponent<CameraScr>().CamType = CameraType.TP;
            c.mip = c.gameObject.AddComponent<TiempoControl>();
            c.mip.tiempo = 0.1f;
        });
        Engine.Run(0.2f);
        // With tiempo at 0.1, a 0.2 s run sets perdio. After that, the Vertical axis and the R key
        // change nothing: z stays 0 and time scale stays 1.
        Assert.True(c.mip.perdio);
        Assert.Equal(CameraType.TP, c.CPrefab.GetComponent<CameraScr>().CamType);
        Input.SetAxis("Vertical", 1);
        Input.SetKey(KeyCode.R, true);
        Engine.Run(0.2f);
        Assert.Equal(0, c.transform.position.z, 4);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void BumpingAnAnimalPushesItAndTakesControlForTwoSeconds()
    {
        CH_Controller c = null;
        GameObject animal = null;
        Cargar(() =>
        {
            c = Jugador(new Vector3(0, 1, 0));
            // The animal's box starts 0.8 ahead and overlaps the player's box from the first
            // frame. Gravity is off, so the animal only moves when pushed.
            animal = Caja(Objeto("Leon", new Vector3(0, 1, 0.8f), typeof(Rigidbody)), Vector3.one, "Animal");
            animal.rigidbody.useGravity = false;
        });
        Engine.Run(0.1f);
        Assert.Single(c.golpe.audio.played);
        Assert.True(animal.rigidbody.velocity.x > 0);
        Assert.False(c.enabledc);
        Assert.True(c.animation.IsPlaying("Montando"));
        // For 2 s after the bump, enabledc is false and Montando plays. After that, control
        // returns and Descansando plays.
        Engine.Run(2);
        Assert.True(c.enabledc);
        Assert.True(c.animation.IsPlaying("Descansando"));
    }

    static GameObject Puntos(int rollos, int items, int cuantos)
    {
        // Terreno is created by Jugador, so a build must create the player before calling this.
        // Roll points lie at z = 5 and item points at z = -5, spaced 5 apart on x starting at x =
        // 5.
        var terreno = GameObject.Find("Terreno");
        for (int i = 0; i < rollos; i++) Objeto("PuntoRollo", new Vector3(5 * i + 5, 1, 5)).tag = "Rollospawn";
        for (int i = 0; i < items; i++) Objeto("PuntoItem", new Vector3(5 * i + 5, 1, -5)).tag = "Itemspawn";
        var r = terreno.AddComponent<ControlRollo>();
        var it = terreno.AddComponent<ControlItem>();
        r.ItemPrefab = Caja(Engine.Prefab(new GameObject("Rollo")), Vector3.one, "Rollo");
        it.ItemPrefab = Caja(Engine.Prefab(new GameObject("Item")), Vector3.one, "Item");
        r.efecto = it.efecto = Engine.Prefab(new GameObject("Efecto"));
        // Both spawners ask for cuantos objects. The returned "Item" object holds the AudioSource
        // whose plays the pickup test counts.
        r.numerodeitems = it.numerodeitems = cuantos;
        return Objeto("Item", Vector3.zero, typeof(AudioSource));
    }

    [Fact]
    public void RollsAndItemsSpawnAtMostOnePerPointAndNoneWithoutPoints()
    {
        Cargar(() => { Jugador(new Vector3(0, 1, 0)); Puntos(2, 0, 3); });
        // Three rolls are requested but only two points exist, so two spawn. With no item points,
        // no items spawn.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Rollo").Length);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Item"));
    }

    [Fact]
    public void TouchingARollAddsFilmBelowTheMaximumAndAnItemOnlyPlays()
    {
        CH_Controller c = null;
        GameObject sonido = null;
        Cargar(() => { c = Jugador(new Vector3(0, 1, 0)); sonido = Puntos(2, 1, 2); });
        var f = c.CPrefab.GetComponent<FotoExp>();
        var rollos = GameObject.FindGameObjectsWithTag("Rollo");
        // At MaxRollos, touching a roll leaves it in place. At 5 it is taken, film goes to 6 and
        // an Efecto clone appears. The item is taken without changing film, and each pickup plays
        // one sound. After 5 s, the taken roll and the item are back.
        f.rollos = f.MaxRollos;
        Engine.Run(0.1f);
        c.transform.position = rollos[0].transform.position;
        Engine.Run(0.1f);
        Assert.True(rollos[0]);
        f.rollos = 5;
        c.transform.position = rollos[1].transform.position;
        Engine.Run(0.1f);
        Assert.False(rollos[1]);
        Assert.Equal(6, f.rollos);
        Assert.NotNull(GameObject.Find("Efecto(Clone)"));
        c.transform.position = GameObject.FindWithTag("Item").transform.position;
        Engine.Run(0.1f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Item"));
        Assert.Equal(6, f.rollos);
        Assert.Equal(2, sonido.audio.played.Count);
        c.transform.position = new Vector3(0, 1, 0);
        Engine.Run(5);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Rollo").Length);
        Assert.Single(GameObject.FindGameObjectsWithTag("Item"));
    }

    [Fact]
    public void LevelLoadsPlaceThePlayerExceptMenusAndLevelSevenPlacesOnEnable()
    {
        // Levels 3 and 9 build the same rig. Level 7 puts the parent at posiciones[7] = (7, 0, 0)
        // with the body 5 above it. Level 3 puts the body at (3, 5, 0), and level 9 leaves it at
        // its built (0, 1, 0).
        foreach (int level in new[] { 3, 9 }) Engine.Level(level, "", () => Jugador(new Vector3(0, 1, 0)));
        Cargar(() => Jugador(new Vector3(0, 1, 0)), 7);
        Transform jugador() => GameObject.FindWithTag("Player").transform;
        Assert.Equal(new Vector3(7, 0, 0), jugador().parent.position);
        Assert.Equal(new Vector3(0, 5, 0), jugador().localPosition);
        Application.LoadLevel(3);
        Engine.Step(0.02f);
        Assert.Equal(new Vector3(3, 5, 0), jugador().position);
        Application.LoadLevel(9);
        Engine.Step(0.02f);
        Assert.Equal(new Vector3(0, 1, 0), jugador().position);
    }
}
