// The start: plays the engine's part for one scene through the Unity stand-in in stubs/.
using System;
using UnityEngine;

Escena.Crear(8f);
for (int frame = 1; frame <= 50; frame++)
{
    GameObject.Frame(0.1f);
    Escena.TocarPinchos();
    if (frame % 5 == 0)
        Console.WriteLine($"t={Time.time:0.0}s soldado x={Escena.soldado.transform.position.x:0.00} " +
            $"corriendo={Escena.soldado.GetComponent<Animator>().GetBool("corriendo")} " +
            $"vida del jugador={Escena.jugador.vidaActual}");
}
