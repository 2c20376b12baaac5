/*
 * Checks the runner controls, the obstacle generators, the sign, the collision sound and the timed
 * self-destroy scripts. Each test builds a scene through Cargar, drives input with Input.SetAxis,
 * Pulsar and Tecla, and steps engine time. Carrera<T> makes a 2000-long, 60-wide track and a
 * one-unit box runner at x 30 tagged Player, with gravity off, then adds T and gives it a clip and
 * a spark prefab before the test's own changes. The asserts read positions, speeds, played clips,
 * tag counts and the scripts' static flags.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CarrerasTests : Escena
{
    /// <summary>
    /// A 2-unit box tagged Obstaculo, the tag that the generator test counts and that SonidoChoque
    /// is given.
    /// </summary>
    static GameObject Obstaculo(Vector3 position) => Caja(Objeto("Roca", position), Vector3.one * 2, "Obstaculo");

    static void Pista(float largo) =>
        new GameObject("Pista").AddComponent<Terrain>().terrainData = new TerrainData { size = new Vector3(60, 0, largo) };

    /// <summary>The runner on a 60-wide track, with its clip and particles, and what the test adds.</summary>
    static T Carrera<T>(Action<T> ajustar) where T : MonoBehaviour
    {
        T c = null;
        Cargar(() =>
        {
            Pista(2000);
            var go = Caja(Objeto("Corredor", new Vector3(30, 1, 0), typeof(Rigidbody), typeof(Animation), typeof(AudioSource)), Vector3.one, "Player");
            go.rigidbody.useGravity = false;
            // With dynamic, any control type can take sonido and particulas without a shared base
            // class; a type that lacks either field throws a RuntimeBinderException at run time.
            dynamic d = c = go.AddComponent<T>();
            d.sonido = new AudioClip();
            d.particulas = Engine.Prefab(new GameObject("Chispas")).transform;
            ajustar(c);
        });
        return c;
    }

    [Fact]
    public void TerrestreRunsAcceleratesSteersWithinTheTrackJumpsAndStopsAtTheGoal()
    {
        var c = Carrera<ControlTerrestre>(c =>
        {
            c.aceleracion = 10;
            c.velocidadMaxima = 52;
            Caja(Objeto("Meta", new Vector3(30, 1, 400)), new Vector3(60, 2, 2), "Meta");
        });
        // A z of 5 after 0.1 s means the runner moved at 50 per second during the step. Its speed
        // then reads 51, which is aceleracion 10 × 0.1 higher, and by 0.6 s the speed sits at
        // velocidadMaxima 52.
        Engine.Step(0.1f);
        Assert.Equal(5, c.transform.position.z, 3);
        Assert.Equal(51, c.velocidadAvance, 3);
        Engine.Run(0.5f);
        Assert.Equal(52, c.velocidadAvance, 3);
        Input.SetAxis("Horizontal", 1);
        Engine.Run(3.5f);
        // After 3.5 s of full right steer from x 30 the runner ends at x 58, still on the 60-wide
        // track.
        Assert.Equal(58, c.transform.position.x, 3);
        Input.SetAxis("Horizontal", 0);
        Pulsar("Jump");
        float top = 0;
        // The loop samples the height and then steps, fifty times over one second; the peak must
        // be 3.8 to 4 above the start height of 1.
        for (int i = 0; i < 50; i++, Engine.Step(0.02f)) top = Math.Max(top, c.transform.position.y);
        Assert.InRange(top, 4.8f, 5);
        Engine.Run(3);
        Assert.Equal(1, c.transform.position.y, 1);
        // The Meta box at z 400 spans the whole track width, so the runner must have reached it;
        // after that, z stays fixed.
        Assert.True(ControlTerrestre.llego);
        float z = c.transform.position.z;
        Engine.Run(0.5f);
        Assert.Equal(z, c.transform.position.z);
    }

    [Fact]
    public void TerrestreLosesALifePerObstacleFreezesDiesAndJumpRestarts()
    {
        var c = Carrera<ControlTerrestre>(c =>
        {
            c.numeroVidas = 2;
            c.velocidadAvance = 10;
            // At speed 10 the runner meets the first box when the two centres are 1.5 apart (half
            // sizes 0.5 + 1). That happens about 0.35 s in, inside the first Run(0.5), and the hit
            // costs one life, plays one clip, spawns sparks and removes that obstacle.
            Obstaculo(new Vector3(30, 1, 5));
            Obstaculo(new Vector3(30, 1, 15));
        });
        Engine.Run(0.5f);
        Assert.Equal(1, c.numeroVidas);
        Assert.Equal(10, c.velocidadAvance);
        Assert.Single(c.audio.played);
        Assert.NotNull(GameObject.Find("Chispas(Clone)"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Obstaculo"));
        float z = c.transform.position.z;
        Engine.Run(0.5f);
        Assert.Equal(z, c.transform.position.z);
        Engine.Run(2);
        Assert.True(ControlTerrestre.murio && Letrero.perdio);
        Pulsar("Jump");
        Assert.False(ControlTerrestre.murio);
        Assert.NotSame(c.gameObject, GameObject.FindWithTag("Player"));
    }

    [Fact]
    public void AcuaticoSpaceTogglesBetweenTheStartHeightAndAltura()
    {
        var c = Carrera<ControlAcuatico>(c => c.altura = 11);
        Tecla(KeyCode.Space);
        Engine.Run(2);
        Assert.Equal(11, c.transform.position.y, 1);
        Tecla(KeyCode.Space);
        Engine.Run(2);
        Assert.Equal(1, c.transform.position.y, 1);
        Assert.True(c.transform.position.z > 200);
    }

    [Fact]
    public void AereoKeepsXWithinTwentyClimbsFiveAPressUpToAlturaAndFallsBack()
    {
        var c = Carrera<ControlAereo>(c => { c.altura = 11; c.tiempoElevado = 1; });
        Engine.Step(0.02f);
        Assert.Equal(20, c.transform.position.x);
        // At five a press, three presses would climb 15 above the start height of 1, past altura
        // 11, so the peak must stay at or below 11.
        for (int i = 0; i < 3; i++) Tecla(KeyCode.Space);
        float top = 0;
        for (int i = 0; i < 50; i++, Engine.Step(0.02f)) top = Math.Max(top, c.transform.position.y);
        Assert.InRange(top, 7, 11);
        Engine.Run(4);
        Assert.Equal(1, c.transform.position.y, 1);
    }

    [Fact]
    public void GeneratorsFillTheTrackAheadOfTheRunnerInThreeLanesAtTheirHeights()
    {
        // Each case gives the allowed lanes (x), the allowed heights (y) and the expected count.
        // With the runner at z 500 and espacioObstaculos 100, obstacles are expected at 650, 750,
        // 850 and 950, or only at the first two.
        var casos = new (Type tipo, float[] carriles, float[] alturas, int cuantos)[]
        {
            (typeof(GenerarObstaculos), new float[] { 10, 30, 50 }, new float[] { 2 }, 4),
            (typeof(GenerarObstaculos1), new float[] { 10, 30, 50 }, new float[] { 12, 22 }, 4),
            (typeof(GenerarObstaculos2), new float[] { 5, 15, 25 }, new float[] { 22, 32 }, 2),
        };
        foreach (var caso in casos)
        {
            Engine.Reset();
            Cargar(() =>
            {
                Pista(1000);
                Objeto("Corredor", new Vector3(30, 1, 500)).tag = "Player";
                dynamic g = Objeto("Generador", Vector3.zero, caso.tipo).GetComponent(caso.tipo);
                g.obstaculos = new[] { Engine.Prefab(Obstaculo(new Vector3(0, 2, 0))).transform };
                g.espacioObstaculos = 100;
                if (g is GenerarObstaculos2) { g.ancho = 30; g.largo = 800; }
            });
            Engine.Step(0.02f);
            var obstaculos = GameObject.FindGameObjectsWithTag("Obstaculo").Select(o => o.transform.position).ToList();
            // Assert.Equal compares sequences in order, so the tag search must return the
            // obstacles sorted by increasing z.
            Assert.Equal(Enumerable.Range(0, caso.cuantos).Select(i => 650f + 100 * i), obstaculos.Select(p => p.z));
            Assert.All(obstaculos, p => Assert.Contains(p.x, caso.carriles));
            Assert.All(obstaculos, p => Assert.Contains(p.y, caso.alturas));
        }
    }

    [Fact]
    public void LetreroShowsOneSignWhileLostAndJumpDismissesIt()
    {
        Cargar(() => Objeto("Letrero", new Vector3(0, 0, 10), typeof(Letrero)).GetComponent<Letrero>().letrero =
            Engine.Prefab(Caja(Objeto("Cartel", Vector3.zero, typeof(Desaparecer)), Vector3.one, "Cartel")).transform);
        Letrero.perdio = true;
        Engine.Run(0.04f);
        // Exactly one sign must exist, at z 18, which is 8 beyond the Letrero at z 10.
        Assert.Equal(18, Assert.Single(GameObject.FindGameObjectsWithTag("Cartel")).transform.position.z);
        Pulsar("Jump");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Cartel"));
        Assert.False(Letrero.perdio);
        Letrero.perdio = true;
        Engine.Run(0.04f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Cartel"));
    }

    [Fact]
    public void SonidoChoqueSoundsOnlyForItsTag()
    {
        var clip = new AudioClip();
        GameObject bote = null;
        Cargar(() =>
        {
            bote = Caja(Objeto("Bote", Vector3.zero, typeof(Rigidbody), typeof(AudioSource), typeof(SonidoChoque)), Vector3.one);
            bote.rigidbody.useGravity = false;
            bote.GetComponent<SonidoChoque>().sonido = clip;
            bote.GetComponent<SonidoChoque>().tagChoque = "Obstaculo";
            Obstaculo(new Vector3(1.2f, 0, 0));
            // The obstacle at x 1.2 overlaps the one-unit boat (reach 1.5), and so does the tree
            // at x -0.7 (reach 1). Only the Obstaculo contact may play the clip.
            Caja(Objeto("Arbol", new Vector3(-0.7f, 0, 0)), Vector3.one, "Arbol");
        });
        Engine.Step(0.02f);
        Assert.Equal(new[] { clip }, bote.audio.played);
    }

    [Fact]
    public void ChispasAndMorirDestroyTheirObjectsInTime()
    {
        Cargar(() =>
        {
            Objeto("Chispa", Vector3.zero, typeof(chispas)).GetComponent<chispas>().vida = 0.5f;
            Objeto("Resto", Vector3.zero, typeof(Morir));
        });
        // Elapsed time adds up to 0.4, 0.6, 4.8 and 5.1 s. With vida 0.5 the spark must vanish
        // between 0.4 and 0.6 s, and Morir's object between 4.8 and 5.1 s.
        Engine.Run(0.4f);
        Assert.NotNull(GameObject.Find("Chispa"));
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("Chispa"));
        Engine.Run(4.2f);
        Assert.NotNull(GameObject.Find("Resto"));
        Engine.Run(0.3f);
        Assert.Null(GameObject.Find("Resto"));
    }
}
