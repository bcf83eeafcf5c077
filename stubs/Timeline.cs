// Stand-in for Playables and Timeline (UnityEngine.Playables, UnityEngine.Timeline): a director that
// plays one track as Unity's timeline does. It builds the track's mixer and the clips' playables,
// starts the graph, then each frame advances the root's time and has the mixer process the frame.
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine
{
    public interface IExposedPropertyTable
    {
        Object GetReferenceValue(string id, out bool idValid);
    }

    public struct ExposedReference<T> where T : Object
    {
        public string exposedName;

        public T Resolve(IExposedPropertyTable resolver) => resolver.GetReferenceValue(exposedName, out _) as T;
    }
}

namespace UnityEngine.Playables
{
    public struct FrameData
    {
    }

    public class PlayableGraph
    {
        internal IExposedPropertyTable resolver;
        internal Playable root;

        public IExposedPropertyTable GetResolver() => resolver;
        public Playable GetRootPlayable(int index) => root;
    }

    public class Playable
    {
        internal PlayableGraph graph;
        internal PlayableBehaviour behaviour;
        internal readonly List<Playable> inputs = new List<Playable>();
        internal double time;

        public PlayableGraph GetGraph() => graph;
        public int GetInputCount() => inputs.Count;
        public Playable GetInput(int inputPort) => inputs[inputPort];
        public double GetTime() => time;
    }

    public class ScriptPlayable<T> : Playable where T : PlayableBehaviour, new()
    {
        public T GetBehaviour() => (T)behaviour;

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0)
        {
            return new ScriptPlayable<T> { graph = graph, behaviour = new T() };
        }

        /// <summary>The playable's behaviour is a copy of the template.</summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            return new ScriptPlayable<T> { graph = graph, behaviour = template.Clone() };
        }
    }

    public abstract class PlayableBehaviour
    {
        public virtual void OnGraphStart(Playable playable)
        {
        }

        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
        }

        internal PlayableBehaviour Clone() => (PlayableBehaviour)MemberwiseClone();
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    /// <summary>Plays its asset from its first frame, resolving exposed references to the objects it holds.</summary>
    public class PlayableDirector : Behaviour, IExposedPropertyTable
    {
        public PlayableAsset playableAsset;
        readonly Dictionary<string, Object> _references = new Dictionary<string, Object>();
        PlayableGraph _graph;

        public void SetReferenceValue(string id, Object value)
        {
            _references[id] = value;
        }

        public Object GetReferenceValue(string id, out bool idValid)
        {
            idValid = _references.TryGetValue(id, out var value);
            return value;
        }

        private void Start()
        {
            _graph = new PlayableGraph { resolver = this };
            _graph.root = new Playable { graph = _graph };
            var mixer = playableAsset.CreatePlayable(_graph, gameObject);
            _graph.root.inputs.Add(mixer);
            mixer.behaviour.OnGraphStart(mixer);
            foreach (var input in mixer.inputs)
                input.behaviour.OnGraphStart(input);
        }

        private void Update()
        {
            _graph.root.time += Time.deltaTime;
            var mixer = _graph.root.inputs[0];
            mixer.behaviour.ProcessFrame(mixer, new FrameData(), null);
        }
    }
}

namespace UnityEngine.Timeline
{
    [Flags]
    public enum ClipCaps
    {
        None = 0
    }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }

    public class TimelineClip
    {
        public double start;
        public string displayName;
        public Object asset;
    }

    public sealed class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b)
        {
        }
    }

    public sealed class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipClass)
        {
        }
    }

    public abstract class TrackAsset : PlayableAsset
    {
        readonly List<TimelineClip> _clips = new List<TimelineClip>();

        public IEnumerable<TimelineClip> GetClips() => _clips;

        public TimelineClip CreateClip<T>() where T : PlayableAsset, new()
        {
            var clip = new TimelineClip { asset = CreateInstance<T>() };
            _clips.Add(clip);
            return clip;
        }

        public abstract Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount);

        /// <summary>The mixer first, then each clip's playable as its inputs.</summary>
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var mixer = CreateTrackMixer(graph, owner, _clips.Count);
            foreach (var clip in _clips)
                mixer.inputs.Add(((PlayableAsset)clip.asset).CreatePlayable(graph, owner));
            return mixer;
        }
    }
}
