/*
 * Runs each animal script in a small level that has a Player-tagged object at the origin, then
 * steps engine time and checks which clip the animal plays, where it stands and which way it
 * faces. Nivel builds the level through Cargar, and Animal<T> places one animal, with an Animation
 * unless told otherwise. The dragon tests also fake a click through Input and watch
 * Application.loadedLevel move to 12.
 */
using UnityEngine;
using Xunit;

public class AnimalesTests : Escena
{
    /// <summary>
    /// The object is named after the script type. Passing animado false leaves it without an
    /// Animation, and AnimalsWithoutAnimationStillMove relies on that.
    /// </summary>
    static T Animal<T>(Vector3 position, bool animado = true) where T : MonoBehaviour
    {
        var go = Objeto(typeof(T).Name, position, typeof(T));
        if (animado) go.AddComponent<Animation>();
        return go.GetComponent<T>();
    }

    /// <summary>
    /// Static, so Nivel's callback can set it and the tests can move the player afterwards; every
    /// Nivel call replaces it.
    /// </summary>
    static Transform jugador;

    static void Nivel(System.Action build) => Cargar(() =>
    {
        jugador = Objeto("Jugador", Vector3.zero).transform;
        jugador.tag = "Player";
        build();
    });

    [Fact]
    public void FacilWalksInArcsThenRestsThenWalks()
    {
        ComportamientoFacil a = null;
        Nivel(() => { a = Animal<ComportamientoFacil>(Vector3.zero); a.tiempoMovimiento = a.tiempoTranquilo = 1; });
        // Both times are read after loading, once the callback has set them to 1. Run(0.5) plus
        // Run(mueve - 0.4) reaches 1.1 s, just past the walking time, so the next step must find
        // the animal resting and still.
        float mueve = a.tiempoMovimiento, descansa = a.tiempoTranquilo;
        Engine.Run(0.5f);
        Assert.True(a.animation.IsPlaying("Caminando") && a.transform.position.z != 0 && a.transform.eulerAngles.y != 0);
        Engine.Run(mueve - 0.4f);
        var p = a.transform.position;
        Engine.Step(0.02f);
        Assert.True(a.animation.IsPlaying("Descansando") && a.transform.position == p);
        Engine.Run(descansa);
        Assert.True(a.animation.IsPlaying("Caminando"));
    }

    [Fact]
    public void MedioWarnsWhenThePlayerComesCloseThenFleesFasterThenWanders()
    {
        ComportamientoMedio a = null;
        Nivel(() => a = Animal<ComportamientoMedio>(new Vector3(0, 0, 30)));
        Engine.Run(0.5f);
        Assert.True(a.animation.IsPlaying("Caminando"));
        // The animal starts 30 units from the player; moving the player onto it gives the closest
        // possible approach.
        jugador.position = a.transform.position;
        Engine.Run(0.04f);
        Assert.True(a.animation.IsPlaying("Advertiendo"));
        Engine.Run(a.tiempoAdvertencia + 0.06f);
        Assert.True(a.animation.IsPlaying("Corriendo"));
        float escape = a.tiempoEscape;
        Engine.Run(1);
        Assert.True(a.velocidadMovimiento > 3);
        // Sending the player 1000 units away ends the chase, so once tiempoEscape has passed the
        // speed must be back under 1.1.
        jugador.position = new Vector3(0, 0, 1000);
        Engine.Run(escape);
        Assert.True(a.animation.IsPlaying("Caminando") && a.velocidadMovimiento < 1.1f);
    }

    [Fact]
    public void DificilFacesThePlayerThenWalksUpAndAttacksThenFacesAgain()
    {
        ComportamientoDificil a = null;
        Nivel(() => a = Animal<ComportamientoDificil>(new Vector3(0, 0, 11)));
        float tranquilo = a.tiempoTranquilo, ataque = a.tiempoAtaque;
        Engine.Step(0.02f);
        Assert.True(a.animation.IsPlaying("Advertiendo"));
        // From z 11 the player lies along (0, 0, -11), a heading of 180 degrees; the last argument
        // asks for two decimal places.
        Assert.Equal(180, a.transform.eulerAngles.y, 2);
        Engine.Run(tranquilo + 0.06f);
        Assert.True(a.animation.IsPlaying("Caminando") && a.transform.position.z < 11);
        Engine.Run(1);
        Assert.True(a.animation.IsPlaying("Atacando"));
        Engine.Run(ataque - 0.9f);
        Assert.True(a.animation.IsPlaying("Advertiendo"));
    }

    [Fact]
    public void AnimalsWithoutAnimationStillMove()
    {
        ComportamientoFacil f = null;
        ComportamientoMedio m = null;
        ComportamientoDificil d = null;
        Nivel(() =>
        {
            f = Animal<ComportamientoFacil>(new Vector3(0, 0, 30), false);
            m = Animal<ComportamientoMedio>(new Vector3(30, 0, 30), false);
            d = Animal<ComportamientoDificil>(new Vector3(30, 0, 0), false);
        });
        Engine.Run(0.2f);
        Assert.NotEqual(30, f.transform.position.z);
        Assert.NotEqual(30, m.transform.position.z);
        // The third animal stands at (30, 0, 0), so the player lies along (-30, 0, 0). Atan2(-30,
        // 0) is -90 degrees, which eulerAngles turns into 270.
        Assert.Equal(270, d.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void DragonLosesALifePerHitIgnoresHitsWhileStunnedAndDeadLoadsTheArcade()
    {
        ComportamientoDragon d = null;
        Nivel(() =>
        {
            d = Animal<ComportamientoDragon>(new Vector3(0, 0, 30));
            d.name = "Dinosaurio";
            d.vidas = 2;
            d.explosion = Engine.Prefab(new GameObject("Explosion")).transform;
        });
        float espera = d.tiempoEspera;
        // Hovering over the dragon with the button down counts as one hit, so vidas drops from 2
        // to 1. A direct OnRayIn while it is stunned leaves vidas at 1, and one after tiempoEspera
        // kills it.
        Input.mouseOver = d.gameObject;
        Input.mousePressed = true;
        Engine.Step(0.02f);
        Assert.Equal(1, d.vidas);
        Assert.True(d.animation.IsPlaying("Derrotado"));
        d.OnRayIn();
        Assert.Equal(1, d.vidas);
        Engine.Run(espera);
        d.OnRayIn();
        Assert.False(d.vivo);
        Engine.Step(0.02f);
        Assert.Equal(12, Application.loadedLevel);
    }

    [Fact]
    public void IrArcadeLoadsTheArcadeOnceTheDragonIsDead()
    {
        ComportamientoDragon d = null;
        Nivel(() =>
        {
            d = Animal<ComportamientoDragon>(Vector3.zero);
            d.name = "Dinosaurio";
            // The dragon is disabled so only IrArcade acts: the level stays 0 while vivo is true
            // and becomes 12 once it is false.
            d.enabled = false;
            Objeto("Arcade", Vector3.zero, typeof(IrArcade));
        });
        Engine.Step(0.02f);
        Assert.Equal(0, Application.loadedLevel);
        d.vivo = false;
        Engine.Step(0.02f);
        Assert.Equal(12, Application.loadedLevel);
    }
}
