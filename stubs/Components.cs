// Stand-in for Unity's Animator, SpriteRenderer, Sprite, Camera and AudioSource (UnityEngine) and the
// AudioMixer (UnityEngine.Audio). The host gives an Animator its states and an AudioSource the
// length of its silent placeholder clip.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string state;
        public float length { get; }
        internal AnimatorStateInfo(string state, float length) { this.state = state; this.length = length; }
        public bool IsName(string name) => state == name;
    }

    /// <summary>Plays one state at a time: the first is the entry state; a trigger plays the state of
    /// its name; a state that does not loop goes back to the entry state when it ends.</summary>
    public class Animator : Behaviour
    {
        class State
        {
            public string name;
            public float length;
            public bool loop;
            public (float time, string method)[] events;
        }

        readonly List<State> states = new List<State>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        State current;
        float stateTime;

        public void AddState(string name, float length, bool loop, params (float time, string method)[] events)
        {
            states.Add(new State { name = name, length = length, loop = loop, events = events });
            if (current == null)
                current = states[0];
        }

        public void SetTrigger(string name)
        {
            var state = states.Find(s => s.name == name);
            if (state == null)
                return;
            current = state;
            stateTime = 0f;
        }

        public void SetFloat(string name, float value) => floats[name] = value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo(current?.name, current?.length ?? 0f);

        internal override void EngineUpdate()
        {
            if (current == null || Time.deltaTime <= 0f)
                return;
            var state = current;
            float from = stateTime, to = stateTime + Time.deltaTime;
            while (true)
            {
                foreach (var e in state.events)
                    if (e.time >= from && e.time < to && current == state)
                        Engine.SendMessage(gameObject, e.method);
                if (current != state)
                    return;
                if (to < state.length || state.length <= 0f)
                    break;
                if (!state.loop)
                {
                    SetTrigger(states[0].name);
                    return;
                }
                from = 0f;
                to -= state.length;
            }
            stateTime = to;
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public bool flipX { get; set; }
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    /// <summary>An orthographic camera of size 5 on a 1920x1080 screen.</summary>
    public class Camera : Behaviour
    {
        public const float ScreenWidth = 1920f, ScreenHeight = 1080f;
        public float orthographicSize { get; } = 5f;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2f * orthographicSize / ScreenHeight;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - ScreenWidth / 2f) * unitsPerPixel,
                p.y + (position.y - ScreenHeight / 2f) * unitsPerPixel, p.z + position.z);
        }
    }

    /// <summary>Plays its silent clip from Awake; it is playing for the clip's length in real time.</summary>
    public class AudioSource : Behaviour
    {
        double startedAt;
        public float clipLength { get; set; }
        public bool isPlaying => Engine.realtime < startedAt + clipLength - 1e-6;
        internal override void EngineAwake() => startedAt = Engine.realtime;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
