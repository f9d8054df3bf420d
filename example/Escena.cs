using UnityEngine;

/// <summary>The start's scene: the player, tagged "Player", on the spikes at x 0, and the soldier.</summary>
public static class Escena
{
    public static PlayerCombat jugador;
    public static Spikes pinchos;
    public static SoldadoEspanol soldado;

    public static void Crear(float xSoldado)
    {
        GameObject.NewScene();
        GameObject j = new GameObject("Jugador") { tag = "Player" };
        jugador = j.AddComponent<PlayerCombat>();
        j.AddComponent<SpriteRenderer>();
        j.AddComponent<Collider2D>();

        pinchos = new GameObject("Pinchos").AddComponent<Spikes>();
        pinchos.dañoSonido = pinchos.gameObject.AddComponent<AudioSource>();

        GameObject s = new GameObject("Soldado");
        s.transform.position = new Vector3(xSoldado, 0f, 0f);
        s.AddComponent<Rigidbody2D>();
        s.AddComponent<Animator>();
        s.AddComponent<SpriteRenderer>();
        soldado = s.AddComponent<SoldadoEspanol>();
        soldado.audioSource = s.AddComponent<AudioSource>();
        soldado.audioSource.clip = new AudioClip();
        soldado.jugador = j.transform;
    }

    // The contact that the engine's physics reports while the player stands on the spikes.
    public static void TocarPinchos() => pinchos.gameObject.SendMessage("OnTriggerStay2D", jugador.GetComponent<Collider2D>());
}
