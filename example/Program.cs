// The start: builds the app's scene (Escena) and does Unity's part. It runs about 60 frames a
// second and takes, one a line on standard input, the commands that stand for the touch screen and
// the device (README lists them).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Escena.Construir();
        // A background thread reads standard input so that ReadLine's blocking never stalls the
        // frames. CompleteAdding at end of input lets the loop below tell an empty queue from
        // finished input.
        var lineas = new BlockingCollection<string>();
        new Thread(() =>
        {
            string linea;
            while ((linea = Console.ReadLine()) != null)
            {
                lineas.Add(linea);
            }
            lineas.CompleteAdding();
        }) { IsBackground = true }.Start();

        var reloj = Stopwatch.StartNew();
        long cuadros = 0;
        double esperarHasta = 0;
        while (!Motor.terminado)
        {
            Motor.Cuadro();
            cuadros++;
            // Frame k should end at k*1000/60 ms in integer arithmetic: frame 1 at 16 ms, frame 60
            // at 1000 ms. If 980 ms have passed at frame 60, the loop sleeps 20 ms. When behind
            // schedule the value goes negative, becomes 0, and no sleep happens.
            int dormir = (int)(cuadros * 1000 / 60 - reloj.ElapsedMilliseconds);
            Thread.Sleep(Math.Max(dormir, 0));
            // While a wait is pending, frames keep running but no command is taken.
            if (reloj.Elapsed.TotalSeconds < esperarHasta)
            {
                continue;
            }
            // At most one command is taken per frame. The loop ends on quit or once input has
            // ended and the queue is drained.
            if (lineas.TryTake(out var comando))
            {
                esperarHasta = reloj.Elapsed.TotalSeconds + Ejecutar(comando.Trim());
            }
            else if (lineas.IsCompleted)
            {
                break;
            }
        }
        PlayerPrefs.Save();
    }

    /// <summary>Runs one command; gives the seconds to let frames run before the next.</summary>
    static double Ejecutar(string comando)
    {
        // Splits into at most three parts, so the rest keeps its spaces. For example, "type nombre
        // Ana Maria" gives type, nombre and "Ana Maria". The object is looked up among active
        // objects only, before the switch runs.
        var partes = comando.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string resto = partes.Length > 2 ? partes[2] : "";
        GameObject objeto = partes.Length > 1 ? Escena.Buscar(partes[1], true) : null;
        switch (partes.FirstOrDefault())
        {
            case null:
                return 0;
            case "quit":
                Motor.terminado = true;
                return 0;
            case "wait" when partes.Length > 1:
                // Read with the invariant culture, so "wait 1.5" means 1.5 seconds. The Main loop
                // adds this to the clock to set esperarHasta.
                return double.Parse(partes[1], System.Globalization.CultureInfo.InvariantCulture);
            case "show":
                foreach (var raiz in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
                {
                    Mostrar(raiz, "");
                }
                return 0;
            case "file" when partes.Length > 1:
                // Takes everything after the first space, so a path containing spaces stays whole.
                // It is stored under the PlayerPrefs key "ruta".
                PlayerPrefs.SetString("ruta", comando.Substring(comando.IndexOf(' ') + 1).Trim());
                return 0;
            // This case comes before the per-command cases, so a name that matches no active
            // object is reported before type, pick or tap runs.
            case "tap" or "type" or "pick" when partes.Length > 1 && objeto == null:
                Console.WriteLine("no hay un objeto activo llamado " + partes[1]);
                return 0;
            case "type":
                objeto.GetComponent<InputField>().text = resto;
                return 0;
            case "pick" when partes.Length > 2:
                objeto.GetComponent<Dropdown>().value = int.Parse(resto);
                return 0;
            case "tap" when partes.Length > 2:
                Tocar(objeto, resto.Split(' ', 2));
                return 0;
        }
        // Reached by unknown commands and by wait, file, pick or tap given too few parts.
        Console.WriteLine("comandos: tap OBJETO METODO [ARG] | type OBJETO TEXTO | pick OBJETO N | file RUTA | wait SEGUNDOS | show | quit");
        return 0;
    }

    /// <summary>A button's OnClick: the public method of the object's component that has it.</summary>
    static void Tocar(GameObject objeto, string[] metodoYArg)
    {
        // Only a Button that is present and not interactable blocks the tap. Objects without a
        // Button can still be tapped.
        if (objeto.GetComponent<Button>() is Button boton && !boton.interactable)
        {
            Console.WriteLine("el boton " + objeto.name + " esta desactivado");
            return;
        }
        // Either 0 or 1 argument, because the caller splits the rest into at most two parts.
        int argumentos = metodoYArg.Length - 1;
        foreach (var componente in objeto.GetComponents<MonoBehaviour>())
        {
            // Takes the first component, in GetComponents order, that has a public instance method
            // with this name and parameter count. Only that component's method is invoked.
            MethodInfo metodo = componente.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == metodoYArg[0] && m.GetParameters().Length == argumentos);
            if (metodo == null)
            {
                continue;
            }
            try
            {
                // The single argument is converted to the first parameter's type. For example,
                // "tap obj Metodo 3" passes the integer 3 to an int parameter. An exception thrown
                // inside the method is printed rather than ending the run.
                metodo.Invoke(componente, metodoYArg.Skip(1).Select(a => Convert.ChangeType(a, metodo.GetParameters()[0].ParameterType)).ToArray());
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return;
        }
        Console.WriteLine(objeto.name + " no tiene un metodo publico " + metodoYArg[0] + " con " + argumentos + " argumentos");
    }

    static void Mostrar(GameObject go, string sangria)
    {
        // An object that is inactive in itself is skipped together with its whole subtree.
        if (!go.activeSelf)
        {
            return;
        }
        // Each object prints on one line, followed by one token per component other than
        // Transform. Each level of depth adds two spaces of indent.
        var partes = go.GetComponents<Component>().Where(c => !(c is Transform)).Select(Describir);
        Console.WriteLine(sangria + go.name + " " + string.Join(" ", partes));
        foreach (Transform hijo in go.transform)
        {
            Mostrar(hijo.gameObject, sangria + "  ");
        }
    }

    static string Describir(Component c)
    {
        switch (c)
        {
            case Text t:
                // Newlines are escaped so a multi-line Text, such as the mail template, still fits
                // on its object's line.
                return "\"" + t.text.Replace("\n", "\\n") + "\"";
            case InputField f:
                return "[" + f.text + "]";
            case Image i:
                return i.sprite == null ? "(sin imagen)" : "(imagen " + i.sprite.texture.width + "x" + i.sprite.texture.height + ")";
            case Button b:
                return b.interactable ? "(boton)" : "(boton desactivado)";
            case Dropdown d:
                return "(opcion " + d.value + ")";
            case Renderer r:
                var textura = r.material.mainTexture;
                string contenido = textura is WebCamTexture w ? (w.isPlaying ? "camara en vivo" : "camara detenida") : textura == null ? "sin textura" : "textura " + textura.width + "x" + textura.height;
                // A disabled Renderer is marked "oculto" before its texture description.
                return "(" + (r.enabled ? "" : "oculto, ") + contenido + ")";
            default:
                return "{" + c.GetType().Name + "}";
        }
    }
}
