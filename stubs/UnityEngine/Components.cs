// Stands in for Unity's engine: renderers, sound, UI and navigation, with no screen, speaker or navmesh.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material()
        {
        }

        public Material(Material source)
        {
            colors = new Dictionary<string, Color>(source.colors);
        }

        public void SetColor(string name, Color value) => colors[name] = value;

        public Color GetColor(string name) => colors.GetValueOrDefault(name, Color.white);
    }

    public class MeshRenderer : Component
    {
        public Material[] materials = { new Material() };
        public Material material => materials[0];

        internal override Component Copy()
        {
            MeshRenderer copy = (MeshRenderer)base.Copy();
            copy.materials = materials.Select(m => new Material(m)).ToArray();
            return copy;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets the flag, which stays set until Stop; Unity clears isPlaying when the
        /// clip ends.
        /// </summary>
        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            System.Action listeners;

            public void AddListener(System.Action call) => listeners += call;

            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        float speed = 3.5f;
        Vector3 target;

        public bool hasPath { get; private set; }
        public Vector3 destination { get => target; set { target = value; hasPath = true; } }

        void Update()
        {
            if (!hasPath)
                return;
            // Moves in a straight line at full speed, with no navmesh, acceleration or stopping
            // distance as Unity's agent uses.
            Vector3 way = target - transform.position;
            if (way.magnitude <= speed * Time.deltaTime)
            {
                transform.position = target;
                hasPath = false;
            }
            else
                transform.position += way.normalized * (speed * Time.deltaTime);
        }
    }
}
