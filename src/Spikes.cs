/*
 * Hurts the player repeatedly while they stay in this trigger. A countdown drops by the frame time
 * on each stay callback. When it reaches zero, the player takes 5 damage, the countdown resets to
 * tiempoEntreDaño, the sound plays and the player's sprite starts flashing.
 */
using System.Collections;
using UnityEngine;

public class Spikes : MonoBehaviour
{
    [SerializeField] private float tiempoEntreDaño = 1f;
    /// <summary>
    /// Starts at zero, so the first stay frame deals damage at once; it is not reset on exit, so
    /// re-entering resumes the remaining countdown.
    /// </summary>
    private float tiempoSiguienteDaño;
    public AudioSource dañoSonido;

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            tiempoSiguienteDaño -= Time.deltaTime;

            if (tiempoSiguienteDaño <= 0f)
            {
                PlayerCombat player = other.GetComponent<PlayerCombat>();

                if (player != null)
                {
                    player.TomarDaño(5, transform.position); // Aplica 5 de daño
                    tiempoSiguienteDaño = tiempoEntreDaño;

                    // Reproducir sonido si está asignado
                    if (dañoSonido != null)
                    {
                        dañoSonido.Play();
                    }

                    // Iniciar efecto de parpadeo
                    StartCoroutine(ParpadearJugador(other.GetComponent<SpriteRenderer>()));
                }
            }
        }
    }

    IEnumerator ParpadearJugador(SpriteRenderer playerSprite)
    {
        // Five cycles of 0.1 seconds off and 0.1 on last one second, matching the default damage
        // interval.
        for (int i = 0; i < 5; i++) // Parpadeo rápido
        {
            playerSprite.enabled = false;
            yield return new WaitForSeconds(0.1f);
            playerSprite.enabled = true;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
