// Stand-in for Unity's scene loading and navigation agent. Scenes are not written, so a loaded scene
// is empty: loading one records its name and, at the end of the frame, destroys every object not
// kept by DontDestroyOnLoad. The agent has no navigation mesh: it moves straight toward its
// destination at its speed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host's record of the scenes loaded, by name or build index.</summary>
        public static readonly List<string> loaded = new List<string>();

        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex.ToString()); }

        public static void LoadScene(string sceneName)
        {
            Debug.Log("[Scene] load " + sceneName);
            loaded.Add(sceneName);
            foreach (GameObject go in Engine.objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToList())
                Object.Destroy(go);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;

        private Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        public float remainingDistance
        {
            get { return destination.HasValue ? Vector3.Distance(transform.position, destination.Value) : 0; }
        }

        public bool pathPending { get { return false; } }

        /// <summary>Toward the destination at full speed while moving and not yet within the stopping distance.</summary>
        public Vector3 desiredVelocity
        {
            get
            {
                bool moving = enabled && !isStopped && destination.HasValue && remainingDistance > stoppingDistance;
                return moving ? (destination.Value - transform.position).normalized * speed : Vector3.zero;
            }
        }

        private void Update()
        {
            Vector3 step = desiredVelocity * Time.deltaTime;
            if (step.magnitude > 0)
                transform.position = step.magnitude >= remainingDistance ? destination.Value : transform.position + step;
        }
    }
}
