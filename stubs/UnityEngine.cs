// Stand-in for the Unity engine (UnityEngine, its UI, events and scene manager): a plain
// replacement, not the engine. It holds only the members the game's scripts call, plus Motor,
// the part of the engine the start drives: scenes, the frame loop and coroutines.
// Nothing renders and nothing sounds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object FindObjectOfType(Type tipo)
        {
            // Searches every object, inactive ones included, and returns the first match in
            // creation order, unlike Unity, which skips inactive objects.
            return Motor.objetos.SelectMany(go => go.componentes).FirstOrDefault(tipo.IsInstanceOfType);
        }

        public static void DontDestroyOnLoad(GameObject alvo)
        {
            alvo.persistente = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        // A child is active in the hierarchy only while its parent is.
        public Transform parent;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> componentes = new List<Component>();
        internal bool persistente, destruido;

        public GameObject(string nome = "GameObject")
        {
            name = nome;
            transform = AddComponent<Transform>();
            Motor.objetos.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool Persiste => persistente || (transform.parent != null && transform.parent.gameObject.Persiste);

        public void SetActive(bool valor)
        {
            // Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable on the
            // object's scripts.
            activeSelf = valor;
        }

        public T GetComponent<T>() where T : Component
        {
            return componentes.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Awake runs at once even on an inactive object, unlike Unity, which waits until the
        /// object is first active.
        /// </summary>
        public Component AddComponent(Type tipo)
        {
            var componente = (Component)Activator.CreateInstance(tipo);
            componente.gameObject = this;
            componente.name = name;
            componentes.Add(componente);
            (componente as MonoBehaviour)?.Chamar("Awake");
            return componente;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool iniciado;

        internal object Chamar(string metodo)
        {
            var m = GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        // Runs the named IEnumerator method up to its first yield, then once a frame.
        public void StartCoroutine(string metodo)
        {
            Motor.Avancar(new Motor.Corrotina { dono = this, passos = (IEnumerator)Chamar(metodo) });
        }

        public static void print(object mensagem)
        {
            Console.WriteLine(mensagem);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);
        public static Color clear => new Color(0, 0, 0, 0);
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1;
        double fim;

        // True until every clip started here has run its length in game time.
        public bool isPlaying => Motor.tempo < fim;

        public void PlayOneShot(AudioClip som)
        {
            fim = Math.Max(fim, Motor.tempo + som.length);
        }

        public void Play()
        {
            if (clip != null) PlayOneShot(clip);
        }

        public void Stop()
        {
            fim = 0;
        }
    }

    // Kept in a small file in the working folder, so a restart keeps the progress.
    public static class PlayerPrefs
    {
        const string arquivo = "PlayerPrefs.txt";
        static Dictionary<string, string> valores;

        static Dictionary<string, string> Valores
        {
            get
            {
                if (valores == null)
                {
                    valores = new Dictionary<string, string>();
                    if (File.Exists(arquivo))
                    {
                        foreach (var linha in File.ReadAllLines(arquivo))
                        {
                            var partes = linha.Split('\t', 2);
                            valores[partes[0]] = partes[1];
                        }
                    }
                }
                return valores;
            }
        }

        public static int GetInt(string chave)
        {
            int.TryParse(GetString(chave), NumberStyles.Integer, CultureInfo.InvariantCulture, out int valor);
            return valor;
        }

        public static float GetFloat(string chave)
        {
            float.TryParse(GetString(chave), NumberStyles.Float, CultureInfo.InvariantCulture, out float valor);
            return valor;
        }

        public static string GetString(string chave)
        {
            return Valores.TryGetValue(chave, out var valor) ? valor : "";
        }

        public static void SetInt(string chave, int valor)
        {
            SetString(chave, valor.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string chave, float valor)
        {
            SetString(chave, valor.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Every set writes the whole file at once, unlike Unity, which writes to disk on
        /// PlayerPrefs.Save or on quitting.
        /// </summary>
        public static void SetString(string chave, string valor)
        {
            Valores[chave] = valor;
            Salvar();
        }

        public static void DeleteAll()
        {
            Valores.Clear();
            Salvar();
        }

        static void Salvar()
        {
            File.WriteAllLines(arquivo, Valores.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Random
    {
        static readonly System.Random gerador = new System.Random();

        // The upper bound is left out.
        public static int Range(int min, int max)
        {
            return gerador.Next(min, max);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float segundos;

        public WaitForSeconds(float segundos)
        {
            this.segundos = segundos;
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Motor.encerrado = true;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string cabecalho) { }
    }

    // The engine's own part: the scenes by name, the live objects, the frame loop.
    public static class Motor
    {
        internal class Corrotina
        {
            public MonoBehaviour dono;
            public IEnumerator passos;
            public double ate;
            public int frame;
        }

        internal static readonly List<GameObject> objetos = new List<GameObject>();
        internal static readonly Dictionary<string, Action> cenas = new Dictionary<string, Action>();
        static readonly List<Corrotina> corrotinas = new List<Corrotina>();
        internal static string proximaCena;
        internal static double tempo;
        static int frame;

        public static string cenaAtual { get; private set; }
        public static bool encerrado { get; internal set; }
        public static IEnumerable<GameObject> Objetos => objetos;

        public static void RegistrarCena(string nome, Action construir)
        {
            cenas[nome] = construir;
        }

        // A fresh start: no objects, no coroutines, no scene, time running.
        public static void Limpar()
        {
            objetos.Clear();
            corrotinas.Clear();
            proximaCena = cenaAtual = null;
            tempo = 0;
            Time.timeScale = 1;
            encerrado = false;
        }

        // Runs one frame; true when a scene was loaded at its end.
        public static bool RodarFrame(float duracao)
        {
            frame++;
            Time.deltaTime = duracao * Time.timeScale;
            tempo += Time.deltaTime;

            var ativos = objetos.Where(go => go.activeInHierarchy).SelectMany(go => go.componentes.OfType<MonoBehaviour>()).ToList();
            foreach (var mb in ativos.Where(mb => !mb.iniciado))
            {
                mb.iniciado = true;
                mb.Chamar("Start");
            }
            foreach (var mb in ativos.Where(mb => mb.gameObject.activeInHierarchy))
            {
                mb.Chamar("Update");
            }
            foreach (var c in corrotinas.ToList())
            {
                if (c.frame != frame && tempo >= c.ate - 1e-4)
                {
                    corrotinas.Remove(c);
                    Avancar(c);
                }
            }

            // A scene load takes effect when the frame ends.
            if (proximaCena != null)
            {
                foreach (var go in objetos.Where(go => !go.Persiste)) go.destruido = true;
                objetos.RemoveAll(go => go.destruido);
                corrotinas.RemoveAll(c => c.dono.gameObject.destruido);
                cenaAtual = proximaCena;
                proximaCena = null;
                cenas[cenaAtual]();
                return true;
            }
            return false;
        }

        internal static void Avancar(Corrotina c)
        {
            if (c.dono.gameObject.destruido || !c.passos.MoveNext()) return;
            c.frame = frame;
            c.ate = c.passos.Current is WaitForSeconds espera ? tempo + espera.segundos : 0;
            corrotinas.Add(c);
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> ouvintes = new List<Action>();

        public void AddListener(Action ouvinte)
        {
            ouvintes.Add(ouvinte);
        }

        public void Invoke()
        {
            foreach (var ouvinte in ouvintes) ouvinte();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Selectable : Component
    {
        public bool interactable = true;
        /// <summary>
        /// Adds an Image when none is on the object, unlike Unity, which returns the target graphic
        /// as an Image, or null.
        /// </summary>
        public Image image => gameObject.GetComponent<Image>() ?? gameObject.AddComponent<Image>();
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        public bool isOn;
        public UnityEvent onValueChanged = new UnityEvent();
    }

    public class Slider : Selectable
    {
        public float value;
        public UnityEvent onValueChanged = new UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string nome)
        {
            if (!Motor.cenas.ContainsKey(nome)) throw new ArgumentException("Nenhuma cena registrada com o nome '" + nome + "'");
            Motor.proximaCena = nome;
        }
    }
}
