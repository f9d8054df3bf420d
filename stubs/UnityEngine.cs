// Stand-in for the Unity engine, which cannot run here: only the engine members that the scripts call,
// plus GameObject.NewScene and GameObject.Frame, with which the example and the tests play its loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeFieldAttribute : Attribute { }

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public Vector3 normalized { get { float m = Distance(this, default); return m > 0f ? new Vector3(x / m, y / m, z / m) : default; } }
    public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => default;
}

public struct RaycastHit2D { }

public static class Physics2D
{
    // No physics world here: nothing is hit.
    public static RaycastHit2D Raycast(Vector3 origen, Vector3 direccion, float distancia) => default;
}

public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
}

public static class Debug { public static void Log(object mensaje) => Console.WriteLine(mensaje); }

public class Object
{
    public static void Destroy(GameObject obj, float t) => obj.tiempoDestruccion = Time.time + t;
}

public class GameObject : Object
{
    static List<GameObject> escena = new();
    static List<(GameObject dueño, IEnumerator rutina, float reanudar)> rutinas = new();
    List<Component> componentes = new();
    internal float? tiempoDestruccion;
    bool iniciado;
    public string name, tag;
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        escena.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T componente = new T { gameObject = this };
        componentes.Add(componente);
        return componente;
    }

    public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => escena.Find(g => g.name == name);
    public static GameObject FindGameObjectWithTag(string tag) => escena.Find(g => g.tag == tag);

    /// <summary>
    /// A method that no component has is skipped silently here; Unity's default options log an
    /// error when nothing receives the message.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (Component c in componentes.ToList())
        {
            MethodInfo metodo = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            metodo?.Invoke(c, metodo.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    // Runs the routine to its next yield; a WaitForSeconds resumes it that many seconds later.
    internal static void Avanzar(GameObject dueño, IEnumerator rutina)
    {
        if (rutina.MoveNext())
            rutinas.Add((dueño, rutina, Time.time + ((rutina.Current as WaitForSeconds)?.segundos ?? 0f)));
    }

    public static void NewScene()
    {
        escena.Clear();
        rutinas.Clear();
    }

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        foreach (GameObject g in escena.Where(g => !g.iniciado).ToList())
        {
            g.iniciado = true;
            g.SendMessage("Start");
        }
        foreach (GameObject g in escena.ToList())
            g.SendMessage("Update");
        foreach (Rigidbody2D rb in escena.Select(g => g.GetComponent<Rigidbody2D>()).Where(rb => rb != null))
        {
            rb.transform.position.x += rb.velocity.x * deltaTime;
            rb.transform.position.y += rb.velocity.y * deltaTime;
        }
        foreach (var r in rutinas.Where(r => r.reanudar <= Time.time).ToList())
        {
            rutinas.Remove(r);
            Avanzar(r.dueño, r.rutina);
        }
        escena.RemoveAll(g => g.tiempoDestruccion <= Time.time);
        rutinas.RemoveAll(r => !escena.Contains(r.dueño));
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class Transform : Component
{
    public Vector3 position;
    /// <summary>
    /// Always the world x axis here; in Unity it turns with the object's rotation.
    /// </summary>
    public Vector3 right => new Vector3(1f, 0f, 0f);
}

public class WaitForSeconds
{
    internal readonly float segundos;
    public WaitForSeconds(float seconds) { segundos = seconds; }
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => GameObject.Avanzar(gameObject, routine);
}

public class Rigidbody2D : Component { public Vector2 velocity; }

public class Collider2D : Component { }

public class SpriteRenderer : Component { public bool flipX, enabled = true; }

public class Animator : Component
{
    Dictionary<string, bool> parametros = new();
    public void SetBool(string name, bool value) => parametros[name] = value;
    /// <summary>
    /// A trigger stays true here until SetBool clears it; Unity resets a trigger once a transition
    /// uses it.
    /// </summary>
    public void SetTrigger(string name) => parametros[name] = true;
    public bool GetBool(string name) => parametros.GetValueOrDefault(name);
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    public AudioClip clip;
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public void PlayOneShot(AudioClip clip) => isPlaying = true;
}
