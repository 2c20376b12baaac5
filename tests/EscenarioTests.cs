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
            adelante.transform.rotation = Quaternion.Euler(0, 90, 0);
        });
        Engine.Run(2);
        Assert.Equal(6, adelante.transform.position.x, 3);
        Assert.Equal(0, adelante.transform.position.z, 3);
    }
}
