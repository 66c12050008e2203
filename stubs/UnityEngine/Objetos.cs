// Stand-in for the Unity engine: scene objects, components, prefabs, Instantiate and Destroy.
// Not the engine; only what the app's scripts call and what a scene built in code needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destruido;

        /// <summary>
        /// Copies the object with its children and components into the scene; references that
        /// point inside the copied hierarchy are pointed at the copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var mapa = new Dictionary<object, object>();
            GameObject copia = CopiarArbol(original, null, mapa);
            foreach (var componente in mapa.Values.OfType<Component>())
            {
                Reenlazar(componente, mapa);
            }
            return copia;
        }

        static GameObject CopiarArbol(GameObject original, Transform padre, Dictionary<object, object> mapa)
        {
            var copia = new GameObject(padre == null ? original.name + "(Clone)" : original.name);
            copia.tag = original.tag;
            copia.activo = original.activo;
            // Only the scale is copied from the transform; Unity also copies position and
            // rotation.
            copia.transform.localScale = original.transform.localScale;
            copia.transform.parent = padre;
            mapa[original] = copia;
            mapa[original.transform] = copia.transform;
            foreach (var componente in original.componentes.Where(c => !(c is Transform)))
            {
                var nuevo = (Component)componente.MemberwiseClone();
                nuevo.gameObject = copia;
                if (nuevo is MonoBehaviour mb)
                {
                    mb.iniciado = false;
                }
                copia.componentes.Add(nuevo);
                mapa[componente] = nuevo;
            }
            foreach (var hijo in original.transform.hijos.ToList())
            {
                CopiarArbol(hijo.gameObject, copia.transform, mapa);
            }
            return copia;
        }

        static void Reenlazar(Component componente, Dictionary<object, object> mapa)
        {
            for (Type t = componente.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var campo in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object valor = campo.GetValue(componente);
                    if (valor is Array arreglo)
                    {
                        var nuevo = (Array)arreglo.Clone();
                        for (int i = 0; i < nuevo.Length; i++)
                        {
                            if (nuevo.GetValue(i) is Object o && mapa.TryGetValue(o, out var copia))
                            {
                                nuevo.SetValue(copia, i);
                            }
                        }
                        campo.SetValue(componente, nuevo);
                    }
                    else if (valor is Object o && mapa.TryGetValue(o, out var copia))
                    {
                        campo.SetValue(componente, copia);
                    }
                }
            }
        }

        /// <summary>
        /// Destruction happens at once here, and anything but a GameObject is ignored. Unity
        /// destroys at the end of the frame and removes a component when given one.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.parent = null;
                go.Destruir();
            }
        }

        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> componentes = new List<Component>();
        internal bool activo = true;
        internal bool prefab;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            componentes.Add(transform);
            Motor.objetos.Add(this);
        }

        /// <summary>
        /// An object kept out of the scene, as a prefab asset: no Start or Update, not found by
        /// tag, copied into the scene by Instantiate.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { prefab = true };
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => activo;
        public bool activeInHierarchy => activo && (transform.parent == null ? EnEscena : transform.parent.gameObject.activeInHierarchy);

        internal bool EnEscena => !destruido && (transform.parent == null ? !prefab : transform.parent.gameObject.EnEscena);

        /// <summary>
        /// Unity also calls OnEnable or OnDisable on the scripts; here only the flag changes.
        /// </summary>
        public void SetActive(bool value)
        {
            activo = value;
        }

        /// <summary>
        /// Unity runs Awake and OnEnable of the new component at once; here nothing runs until
        /// Motor calls Start in a later frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var componente = new T();
            componente.gameObject = this;
            componentes.Add(componente);
            return componente;
        }

        public T GetComponent<T>()
        {
            return componentes.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return componentes.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T propio = GetComponent<T>();
            if (propio != null)
            {
                return propio;
            }
            foreach (var hijo in transform.hijos.Where(h => h.gameObject.activo))
            {
                T encontrado = hijo.gameObject.GetComponentInChildren<T>();
                if (encontrado != null)
                {
                    return encontrado;
                }
            }
            return default;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Motor.objetos.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        internal void Destruir()
        {
            destruido = true;
            Motor.objetos.Remove(this);
            foreach (var hijo in transform.hijos.ToList())
            {
                hijo.gameObject.Destruir();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Position in the hierarchy; enumerating it gives its children, as in Unity.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> hijos = new List<Transform>();
        Transform padre;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => padre;
            // Unity keeps the world scale when reparenting by adjusting localScale; this setter
            // leaves localScale as it was.
            set
            {
                padre?.hijos.Remove(this);
                padre = value;
                padre?.hijos.Add(this);
            }
        }

        public IEnumerator GetEnumerator() => hijos.ToList().GetEnumerator();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool iniciado;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Motor.IniciarRutina(this, routine);
            return new Coroutine();
        }

        public void Invoke(string methodName, float time)
        {
            Motor.Programar(this, methodName, time);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
