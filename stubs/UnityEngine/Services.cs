// A stand-in for the Unity engine, not Unity's code: scene loading from the host's list of the
// build's scenes, a navigation agent without a mesh, and web requests made with HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<(string name, AsyncOperation op)> loading = new List<(string, AsyncOperation)>();
        static string active;

        internal static void Reset()
        {
            loading.Clear();
            active = "";
        }

        public static Scene GetActiveScene() => new Scene { name = active };

        static bool Listed(string sceneName)
        {
            bool listed = Engine.scenes.ContainsKey(sceneName);
            if (!listed)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            }
            return listed;
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the scene.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!Listed(sceneName))
            {
                return;
            }
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Transform root = go.transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                if (!root.gameObject.kept)
                {
                    Engine.DestroyNow(go);
                }
            }
            active = sceneName;
            Engine.scenes[sceneName]();
        }

        /// <summary>Progress rises over frames to 0.9 and waits there until activation is allowed.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = Listed(sceneName) ? new AsyncOperation() : null;
            if (op != null)
            {
                loading.Add((sceneName, op));
            }
            return op;
        }

        internal static void Advance()
        {
            foreach ((string name, AsyncOperation op) load in loading.ToArray())
            {
                load.op.progress = Math.Min(0.9f, load.op.progress + 0.3f);
                if (load.op.progress >= 0.9f && load.op.allowSceneActivation)
                {
                    loading.Remove(load);
                    LoadScene(load.name);
                    load.op.progress = 1;
                    load.op.isDone = true;
                }
            }
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>No navigation mesh: each frame it moves straight toward its destination.</summary>
    public class NavMeshAgent : MonoBehaviour
    {
        Vector3? target;
        public float speed = 3.5f;
        public bool autoBraking = true;

        public Vector3 destination { get => target ?? transform.position; set => target = value; }
        // Paths are straight lines, so none is ever pending.
        public bool pathPending => false;
        public float remainingDistance => Vector3.Distance(destination, transform.position);

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            Vector3 way = destination - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = way.magnitude <= step ? destination : transform.position + way.normalized * step;
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class DownloadHandlerAudioClip : DownloadHandler
    {
        internal AudioClip clip;

        public static AudioClip GetContent(UnityWebRequest www) => ((DownloadHandlerAudioClip)www.downloadHandler).clip;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    /// <summary>A real GET with HttpClient (the proxy settings apply); a file:// address reads the disk.</summary>
    public class UnityWebRequest : IDisposable
    {
        readonly string url;

        internal UnityWebRequest(string url, DownloadHandler handler)
        {
            this.url = url;
            downloadHandler = handler;
        }

        public DownloadHandler downloadHandler { get; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, new DownloadHandler());

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    string path = url.Substring("file://".Length);
                    downloadHandler.text = File.ReadAllText(path);
                    if (downloadHandler is DownloadHandlerAudioClip audio)
                    {
                        audio.clip = new AudioClip { name = Path.GetFileNameWithoutExtension(path) };
                    }
                }
                else
                {
                    using HttpClient client = new HttpClient();
                    using HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
                    downloadHandler.text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    isHttpError = (int)response.StatusCode >= 400;
                    error = isHttpError ? "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase : null;
                }
            }
            catch (Exception e) when (e is IOException || e is HttpRequestException || e is TaskCanceledException)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation { isDone = true, progress = 1 };
        }

        public void Dispose()
        {
        }
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) => new UnityWebRequest(uri, new DownloadHandlerAudioClip());
    }
}
