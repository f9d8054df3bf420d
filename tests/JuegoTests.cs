using UnityEngine;
using Xunit;

// One class: the stand-in's scene is static.
public class JuegoTests
{
    PlayerCombat jugador => Escena.jugador;
    SoldadoEspanol soldado => Escena.soldado;
    Animator anim => Escena.soldado.GetComponent<Animator>();

    /// <summary>
    /// Advances in 0.25 s frames, which are exact in binary floats, so 1.75 s is seven frames and
    /// 0.25 s is one.
    /// </summary>
    static void Jugar(float segundos, bool enPinchos = false)
    {
        for (float t = 0f; t < segundos; t += 0.25f)
        {
            GameObject.Frame(0.25f);
            // Touches the spikes once per frame, after that frame has run.
            if (enPinchos) Escena.TocarPinchos();
        }
    }

    [Fact]
    public void PersigueAlJugadorEnSuRango()
    {
        Escena.Crear(10f);
        Jugar(0.25f);
        Assert.Equal(-soldado.velocidad, soldado.GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(anim.GetBool("corriendo"));
        Assert.False(soldado.GetComponent<SpriteRenderer>().flipX);

        soldado.jugador.position = new Vector3(-10f, 0f, 0f);
        Jugar(0.25f);
        Assert.False(anim.GetBool("corriendo"));
    }

    [Fact]
    public void EspadaGolpeaYEsperaEntreAtaques()
    {
        Escena.Crear(1f);
        Jugar(0.25f);
        Assert.True(anim.GetBool("atacar"));
        Assert.Equal(95, jugador.vidaActual);
        // Health must hold for the whole cooldown and drop only on the frame after it.
        Jugar(soldado.tiempoEntreAtaques);
        Assert.Equal(95, jugador.vidaActual);
        Jugar(0.25f);
        Assert.Equal(90, jugador.vidaActual);
    }

    [Fact]
    public void EscudoBloqueaElDañoPeroSuenaElGolpe()
    {
        Escena.Crear(20f);
        Jugar(0.25f);
        soldado.BloquearConEscudo();
        soldado.TakeDamage(50);
        Assert.True(anim.GetBool("bloquear"));
        Assert.Equal(200, soldado.vidaActual);
        Assert.True(soldado.audioSource.isPlaying);
    }

    [Fact]
    public void RecibeDañoYMuereDosSegundosDespues()
    {
        Escena.Crear(2.5f);
        Jugar(0.25f);
        soldado.TakeDamage(50);
        Assert.Equal(150, soldado.vidaActual);
        Assert.True(anim.GetBool("recibirDaño"));

        soldado.TakeDamage(150);
        Assert.True(anim.GetBool("morir"));
        // The soldier is still found after these seven frames and gone after the eighth; the dying
        // soldier must not hurt the player.
        Jugar(1.75f);
        Assert.Equal(100, jugador.vidaActual);
        Assert.NotNull(GameObject.Find("Soldado"));
        Jugar(0.25f);
        Assert.Null(GameObject.Find("Soldado"));
    }

    [Fact]
    public void EmbisteConPocaVidaHastaDosUnidadesMasLejos()
    {
        Escena.Crear(3f);
        soldado.velocidad = 0f;
        Jugar(0.25f);
        soldado.TakeDamage(140);
        Jugar(0.25f);
        Assert.True(anim.GetBool("cargar"));
        Jugar(soldado.tiempoCarga - 0.25f);
        Assert.Equal(100, jugador.vidaActual);
        Jugar(0.25f);
        Assert.Equal(95, jugador.vidaActual);

        soldado.jugador.position = new Vector3(-3f, 0f, 0f);
        Jugar(soldado.tiempoCarga + 1f);
        Assert.Equal(95, jugador.vidaActual);
        soldado.TakeDamage(60);
        soldado.jugador.position = default;
        Jugar(1.5f);
        Assert.Equal(95, jugador.vidaActual);
    }

    [Fact]
    public void PinchosDañanSoloAlJugadorCadaSegundo()
    {
        Escena.Crear(20f);
        // An object without the Player tag must take no spike damage.
        jugador.gameObject.tag = "Untagged";
        Jugar(0.25f, true);
        Assert.Equal(100, jugador.vidaActual);

        jugador.gameObject.tag = "Player";
        Jugar(0.25f, true);
        Assert.Equal(95, jugador.vidaActual);
        Assert.True(Escena.pinchos.dañoSonido.isPlaying);
        Assert.False(jugador.GetComponent<SpriteRenderer>().enabled);
        // Three more frames give no second hit; the fourth, one second after the first hit, does.
        Jugar(0.75f, true);
        Assert.Equal(95, jugador.vidaActual);
        Jugar(0.25f, true);
        Assert.Equal(90, jugador.vidaActual);
        Jugar(2.5f);
        Assert.True(jugador.GetComponent<SpriteRenderer>().enabled);
    }
}
