/*
 * Drives the photo camera through its shot cycle. Fire1 spends film, records the subject, saves
 * the picture, scores it and shows the points. The tests also check what a photo does elsewhere in
 * the level: a dragon's lives, level changes and doors. A shot is checked in two stages: film and
 * sound right after the button, and the stored record, file and score only after a short run.
 * FotoExp.FotoAct is static and is cleared by the base constructor, so each test starts counting
 * from zero.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FotoTests : Escena
{
    /// <summary>
    /// Each FotosTomadas entry is a UnityScript array whose item 0 is the saved file name under
    /// ruta and whose item 1 is the subject's name.
    /// </summary>
    static UnityScript.Lang.Array Tomada(FotoExp f, int n) => (UnityScript.Lang.Array)f.FotosTomadas[n];

    [Fact]
    public void PhotoOfAnAnimalTakesFilmScoresShowsPointsAndLocksTheCamera()
    {
        FotoExp f = null;
        Cargar(() =>
        {
            f = Camara(Vector3.zero);
            Caja(Objeto("Leon", new Vector3(0, 0, 11)), Vector3.one * 2);
        });
        Pulsar("Fire1");
        Assert.Equal(4, f.rollos);
        Assert.Equal(1, f.tomados);
        Assert.Single(f.audio.played);
        // The record, file, full-screen-width texture, 80 points and the drawn "+80" and "Leon"
        // only appear after this 0.1 s run.
        Engine.Run(0.1f);
        Assert.Equal(1, FotoExp.FotoAct);
        Assert.Equal("Leon", Tomada(f, 0)[1]);
        Assert.True(File.Exists(f.ruta + Tomada(f, 0)[0]));
        Assert.Equal(Screen.width, f.Tomadas[0].width);
        Assert.Equal(80, f.puntuacion.puntos);
        Assert.True(Dibujado("+80") && Dibujado("Leon"));
        // After SetCamValues, another press uses no film. After 3 s the Point component is gone,
        // and the next press spends film again, leaving 3.
        f.GetComponent<CameraScr>().SetCamValues();
        Pulsar("Fire1");
        Assert.Equal(4, f.rollos);
        Engine.Run(3);
        Assert.Null(f.GetComponent<Point>());
        Pulsar("Fire1");
        Assert.Equal(3, f.rollos);
    }

    [Fact]
    public void ShotsAtStrangersBeyondTheLimitOrWithoutFilmTakeNothing()
    {
        FotoExp f = null;
        GameObject leon = null;
        Cargar(() =>
        {
            f = Camara(Vector3.zero);
            // All three shots take nothing. Roca is not in directorios. The second shot turns to
            // Leon 32 units away, which is out of range. The third has Leon near but no film left,
            // so there is no count and no sound.
            Caja(Objeto("Roca", new Vector3(0, 0, 11)), Vector3.one * 2);
            leon = Caja(Objeto("Leon", new Vector3(32, 0, 0)), Vector3.one * 2);
        });
        Pulsar("Fire1");
        f.transform.rotation = Quaternion.Euler(0, 90, 0);
        Pulsar("Fire1");
        leon.transform.position = new Vector3(11, 0, 0);
        f.rollos = 0;
        Pulsar("Fire1");
        Engine.Run(0.1f);
        Assert.Equal(0, f.tomados);
        Assert.Equal(0, FotoExp.FotoAct);
        Assert.Empty(f.audio.played);
    }

    [Fact]
    public void HudShowsFilmIconAndACrosshairGreenInRangeAndKeysZoom()
    {
        FotoExp f = null;
        GameObject leon = null;
        Cargar(() =>
        {
            f = Camara(Vector3.zero);
            leon = Caja(Objeto("Leon", new Vector3(0, 0, 29)), Vector3.one * 2);
        });
        Engine.Step(0.02f);
        Assert.True(Dibujado("5"));
        Assert.Contains(GUI.drawn, d => d.texture == f.camarita);
        // The crosshair is green with Leon 29 units ahead and red at 31, so the range ends between
        // those two distances. Off the view axis at (9, 0, 0), it is red as well.
        Assert.Equal(Color.green, GUI.drawn.Single(d => d.texture == f.texmira).color);
        leon.transform.position = new Vector3(0, 0, 31);
        Engine.Step(0.02f);
        Assert.Equal(Color.red, GUI.drawn.Single(d => d.texture == f.texmira).color);
        leon.transform.position = new Vector3(9, 0, 0);
        Engine.Step(0.02f);
        Assert.Equal(Color.red, GUI.drawn.Single(d => d.texture == f.texmira).color);
        Tecla(KeyCode.O);
        // O is expected to widen the field of view above 60. With zoom set to 5, P is expected to
        // narrow it again.
        float wide = Camera.main.fieldOfView;
        f.zoom = 5;
        Tecla(KeyCode.P);
        Assert.True(wide > 60 && Camera.main.fieldOfView < wide);
    }

    [Fact]
    public void LevelSevenRefillsFilmEveryLoadResetsPhotosAndTheHundredthLoadsLevelTwo()
    {
        FotoExp f = null;
        Engine.Level(2, "", () => Camara(Vector3.zero));
        Engine.Level(7, "", () => f = Camara(Vector3.zero));
        Cargar(() =>
        {
            f = Camara(Vector3.zero);
            // With 99 taken, this shot is the hundredth. It loads level 2 and clears FotoAct, and
            // loading level 7 afterwards refills film to 10 within one frame.
            f.tomados = 99;
            Caja(Objeto("Leon", new Vector3(0, 0, 5)), Vector3.one * 2);
        });
        FotoExp.FotoAct = 3;
        Pulsar("Fire1");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(0, FotoExp.FotoAct);
        Application.LoadLevel(7);
        Engine.Step(0.02f);
        Assert.Equal(10, f.rollos);
    }

    [Fact]
    public void PhotoOfTheDragonCostsItALife()
    {
        ComportamientoDragon dragon = null;
        Cargar(() =>
        {
            Camara(Vector3.zero);
            Objeto("Jugador", Vector3.zero).tag = "Player";
            var cuerpo = Objeto("Dragon", new Vector3(0, 0, 10), typeof(ComportamientoDragon), typeof(Animation));
            dragon = cuerpo.GetComponent<ComportamientoDragon>();
            // The subject is the grandchild "Dinosaurio" under "Cabeza", and after the shot the
            // dragon's vidas reads 9.
            Caja(Hijo(Hijo(cuerpo, "Cabeza", Vector3.zero), "Dinosaurio", Vector3.zero), Vector3.one * 2);
        });
        Pulsar("Fire1");
        Assert.Equal(9, dragon.vidas);
    }

    [Fact]
    public void PhotoOfATemplePictureSwitchesTheViewAndLoadsItsLevel()
    {
        CameraScr cam = null;
        Cargar(() =>
        {
            cam = Jugador(new Vector3(0, 1, 0)).CPrefab.GetComponent<CameraScr>();
            cam.CamType = CameraType.TP;
            Caja(Objeto("Cuadro", new Vector3(0, 1.5f, 10), typeof(ClicNivel)), Vector3.one * 2).GetComponent<ClicNivel>().nivel = 4;
        }, 3, "Templo");
        Pulsar("Fire1");
        Assert.Equal(CameraType.TP, cam.CamType);
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void DoorsCountPhotosAndOpenAtNecesarias()
    {
        TextMesh restantes = null;
        GameObject puerta = null;
        Cargar(() =>
        {
            Camara(Vector3.zero);
            Caja(Objeto("Leon", new Vector3(0, 0, 5)), Vector3.one * 2);
            restantes = Objeto("Restantes", Vector3.zero, typeof(TextMesh)).GetComponent<TextMesh>();
            puerta = Objeto("Puerta", Vector3.zero, typeof(AbrirPuertas));
            puerta.GetComponent<AbrirPuertas>().necesarias = 1;
        });
        Engine.Step(0.02f);
        Assert.Equal("Fotos: 0/1", restantes.text);
        Pulsar("Fire1");
        Engine.Run(0.1f);
        Assert.Equal("Fotos: 1/1", restantes.text);
        // Destroyed Unity objects compare as false, so this checks that the door was removed once
        // the count reached necesarias.
        Assert.False(puerta);
    }
}
