// Stand-in for the Unity engine: the frame loop. Each frame calls Start once and then Update on the
// enabled MonoBehaviours of active scene objects, resumes coroutines and runs due Invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Motor
    {
        public const float DuracionCuadro = 1f / 60;

        internal static readonly List<GameObject> objetos = new List<GameObject>();
        static readonly List<Rutina> rutinas = new List<Rutina>();
        static readonly List<(MonoBehaviour dueno, string metodo, float hora)> llamadas = new List<(MonoBehaviour, string, float)>();
        static int cuadro;
        static float tiempo;

        /// <summary>True once Application.Quit was called.</summary>
        public static bool terminado;

        class Rutina
        {
            public MonoBehaviour dueno;
            public Stack<IEnumerator> pila = new Stack<IEnumerator>();
            public object espera;
            public int cuadro;
        }

        /// <summary>Empties the scene, as loading a new one does.</summary>
        public static void Reiniciar()
        {
            objetos.Clear();
            rutinas.Clear();
            llamadas.Clear();
            terminado = false;
        }

        public static void Cuadro()
        {
            cuadro++;
            tiempo += DuracionCuadro;
            var scripts = objetos.Where(o => o.activeInHierarchy).SelectMany(o => o.componentes.OfType<MonoBehaviour>()).ToList();
            foreach (var mb in scripts.Where(s => !s.iniciado))
            {
                if (mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    mb.iniciado = true;
                    Llamar(mb, "Start");
                }
            }
            foreach (var mb in scripts)
            {
                if (mb.enabled && mb.iniciado && mb.gameObject.activeInHierarchy)
                {
                    Llamar(mb, "Update");
                }
            }
            // A coroutine is dropped here only when its object is destroyed, not when it is
            // deactivated, as Unity does. Any yielded value other than an IEnumerator or an
            // unfinished WWW resumes on the next frame. Unity would make a wait for seconds last
            // the given time.
            foreach (var rutina in rutinas.ToList())
            {
                if (rutina.dueno.gameObject.destruido)
                {
                    rutinas.Remove(rutina);
                }
                else if (rutina.cuadro < cuadro && !(rutina.espera is WWW www && !www.isDone))
                {
                    Avanzar(rutina);
                }
            }
            // Due Invokes run even when their owner has been destroyed in the meantime; Unity
            // drops the pending Invokes of a destroyed object.
            foreach (var llamada in llamadas.Where(l => l.hora <= tiempo).ToList())
            {
                llamadas.Remove(llamada);
                Llamar(llamada.dueno, llamada.metodo);
            }
        }

        internal static void IniciarRutina(MonoBehaviour dueno, IEnumerator rutina)
        {
            var nueva = new Rutina { dueno = dueno };
            nueva.pila.Push(rutina);
            rutinas.Add(nueva);
            Avanzar(nueva);
        }

        /// <summary>Runs a coroutine up to its next yield; a yielded IEnumerator runs nested.</summary>
        static void Avanzar(Rutina rutina)
        {
            rutina.cuadro = cuadro;
            while (rutina.pila.Count > 0)
            {
                IEnumerator actual = rutina.pila.Peek();
                bool sigue;
                try
                {
                    sigue = actual.MoveNext();
                }
                catch (Exception e)
                {
                    Excepcion(e, rutina.dueno, "coroutine");
                    rutina.pila.Clear();
                    break;
                }
                if (!sigue)
                {
                    rutina.pila.Pop();
                }
                else if (actual.Current is IEnumerator anidada)
                {
                    rutina.pila.Push(anidada);
                }
                else
                {
                    rutina.espera = actual.Current;
                    return;
                }
            }
            rutinas.Remove(rutina);
        }

        internal static void Programar(MonoBehaviour dueno, string metodo, float segundos)
        {
            llamadas.Add((dueno, metodo, tiempo + segundos));
        }

        static void Llamar(MonoBehaviour mb, string metodo)
        {
            MethodInfo m = mb.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                m?.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Excepcion(e.InnerException, mb, metodo);
            }
        }

        /// <summary>As Unity's console: the exception is logged and the frame goes on.</summary>
        static void Excepcion(Exception e, MonoBehaviour mb, string donde)
        {
            Debug.Log(e.GetType().Name + ": " + e.Message + " (" + mb.GetType().Name + "." + donde + " en " + mb.gameObject.name + ")");
        }
    }
}
