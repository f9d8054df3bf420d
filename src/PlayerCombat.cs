using UnityEngine;

/// <summary>
/// The player's health, lowered by the soldier's sword and by the spikes.
/// </summary>
public class PlayerCombat : MonoBehaviour
{
    public int vidaMaxima = 100;
    public int vidaActual;

    void Start()
    {
        vidaActual = vidaMaxima;
    }

    public void TomarDaño(int daño, Vector3 posicion)
    {
        vidaActual -= daño;
    }
}
