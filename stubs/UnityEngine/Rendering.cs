// Stand-in for Unity's rendering and sound components (SpriteRenderer, Camera, Animator,
// AudioSource, CanvasGroup): not Unity itself. Nothing is drawn or played; each keeps its state so
// that it can be printed and tested.
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (screen.x - Screen.width / 2f) * unitsPerPixel, centre.y + (screen.y - Screen.height / 2f) * unitsPerPixel, centre.z + screen.z);
        }
    }

    public class Animator : Behaviour
    {
        // The controller's layers, in the order the scripts first name them.
        private List<string> layers = new List<string>();
        private List<float> weights = new List<float>();
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public int layerCount { get { return layers.Count; } }

        /// <summary>
        /// An unknown name adds a new layer of weight 0 here, whereas Unity returns -1 for a layer
        /// it does not have.
        /// </summary>
        public int GetLayerIndex(string layerName)
        {
            if (!layers.Contains(layerName))
            {
                layers.Add(layerName);
                weights.Add(0f);
            }
            return layers.IndexOf(layerName);
        }

        public void SetLayerWeight(int layerIndex, float weight) { weights[layerIndex] = weight; }
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
    }
}
