// Stand-in for the Unity engine: the UI fields (UnityEngine.UI), UnityEvent (UnityEngine.Events),
// the active scene's roots (UnityEngine.SceneManagement) and an empty UnityEngine.Networking.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    /// <summary>
    /// Unity's Button also carries an onClick event; this stub keeps only interactable, so pressing
    /// it can call no listeners.
    /// </summary>
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Dropdown : MonoBehaviour
    {
        public int value;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> acciones = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            acciones.Add(call);
        }

        public void Invoke()
        {
            foreach (var accion in acciones.ToList())
            {
                accion();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public GameObject[] GetRootGameObjects()
        {
            return Motor.objetos.Where(o => o.transform.parent == null && o.EnEscena).ToArray();
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene();
    }
}

namespace UnityEngine.Networking
{
    /// <summary>Empty: src names this namespace but calls nothing in it.</summary>
    public class UnityWebRequest
    {
    }
}
