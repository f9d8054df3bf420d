/*
 * Drives an enemy soldier that chases and strikes the player and can be hurt. Each frame Update
 * measures the distance to the assigned jugador transform. It runs toward the player inside the
 * detection range, and starts the Atacar coroutine inside the attack range once the cooldown has
 * passed. The estaAtacando and estaCargando flags are shared between Update and the coroutines, so
 * a new attack or charge does not start while one is running. At or below 30% health it keeps
 * running the Embestida charge, and TakeDamage lowers health unless blocking is set.
 */
using System.Collections;
using UnityEngine;

public class SoldadoEspanol : MonoBehaviour
{
    public int vidaMaxima = 200;
    public float rangoDeteccion = 15f;
    public float rangoAtaque = 2f;
    public float tiempoEntreAtaques = 1.5f;
    public float velocidad = 3.5f;
    public float tiempoCarga = 2f;

    public Transform jugador;
    /// <summary>
    /// Set to vidaMaxima in Start; once it reaches zero or less, Update does nothing more.
    /// </summary>
    public int vidaActual;
    /// <summary>
    /// Found by the "Player" tag in Start and used only to deliver damage, while the distance
    /// checks use the separately assigned jugador.
    /// </summary>
    private Transform player;
    public AudioSource audioSource;

    private float tiempoSiguienteAtaque;
    private bool estaBloqueando = false;
    private bool estaCargando = false;
    private bool estaAtacando = false; // Control de ataque continuo

    private Rigidbody2D rb;
    private Animator anim;

    void Start()
    {
        vidaActual = vidaMaxima;
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("Player")?.transform;
    }

    void Update()
    {
        if (vidaActual <= 0) return;
        float distanciaJugador = Vector3.Distance(jugador.position, transform.position);

        // Detección del jugador
        if (distanciaJugador <= rangoDeteccion && !estaAtacando)
        {
            PerseguirJugador();
        }
        else
        {
            // Also reached while an attack is running, so the run animation stops during the
            // strike.
            anim.SetBool("corriendo", false);
        }

        // Ataque si el jugador está en rango y el tiempo de ataque ha pasado
        if (distanciaJugador <= rangoAtaque && Time.time >= tiempoSiguienteAtaque && !estaAtacando && !estaCargando)
        {
            AtaqueEspada();
        }

        // Si la vida es menor al 30%, cargar embestida
        if (vidaActual <= vidaMaxima * 0.3 && !estaCargando)
        {
            // Embestida sets estaCargando before its first yield, so this condition is false on
            // the next frame; with vidaMaxima 200 the charge repeats whenever life is 60 or less.
            StartCoroutine(Embestida());
        }
    }

    void PerseguirJugador()
    {
        if (estaAtacando) return; // No se mueve si está atacando

        Vector3 direccion = (jugador.position - transform.position).normalized;
        // Only the horizontal velocity is replaced; the vertical component is kept so falling and
        // jumping are not cancelled.
        rb.velocity = new Vector2(direccion.x * velocidad, rb.velocity.y);

        anim.SetBool("corriendo", true);

        // Rotación del soldado para mirar al jugador
        if (direccion.x < 0)
        {
            // The unflipped sprite is used when the player is to the left, and the flipped one
            // otherwise.
            GetComponent<SpriteRenderer>().flipX = false;
        }
        else
        {
            GetComponent<SpriteRenderer>().flipX = true;
        }
    }

    void AtaqueEspada()
    {
        StartCoroutine(Atacar());
    }

    IEnumerator Atacar()
    {
        estaAtacando = true; // Marca que está atacando

        rb.velocity = Vector2.zero; // Detiene al soldado para que no siga avanzando
        anim.SetTrigger("atacar");
        // Together with the wait below, this keeps a new strike from starting for
        // tiempoEntreAtaques seconds, 1.5 by default.
        tiempoSiguienteAtaque = Time.time + tiempoEntreAtaques;

        // Raycast al frente del soldado
        RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.right, rangoAtaque);
        if (player != null)
        {
            PlayerCombat combateJugador = player.GetComponent<PlayerCombat>();
            if (combateJugador != null)
            {
                combateJugador.TomarDaño(5, transform.position); // Daño al jugador
            }
        }

        // Esperar el tiempo entre ataques antes de permitir otro ataque
        yield return new WaitForSeconds(tiempoEntreAtaques);

        estaAtacando = false; // Termina el ataque
    }

    public void BloquearConEscudo()
    {
        estaBloqueando = true;
        anim.SetTrigger("bloquear");
    }


    IEnumerator Embestida()
    {
        estaCargando = true;
        anim.SetTrigger("cargar");

        yield return new WaitForSeconds(tiempoCarga);

        // After the wind-up, the charge only strikes if the player is within rangoAtaque plus 2
        // units, which is 4 by default.
        if (vidaActual > 0 && Vector3.Distance(jugador.position, transform.position) <= rangoAtaque + 2)
        {
            AtaqueEspada();
        }

        estaCargando = false;
    }

    public void TakeDamage(int daño)
    {
        // The hit sound plays whether or not the shield blocks the damage.
        audioSource.PlayOneShot(audioSource.clip);
        if (!estaBloqueando)
        {
            vidaActual -= daño;
            
            anim.SetTrigger("recibirDaño");
            if (vidaActual <= 0)
            {
                Morir();
            }
        }
        else
        {
            Debug.Log("Daño bloqueado por el escudo");
        }
    }

    void Morir()
    {
        anim.SetTrigger("morir");
        // The two-second delay leaves time for the death animation before the object is removed.
        Destroy(gameObject, 2f);
    }
}
