/*
 * Timeline clip asset for adding or removing a camera target. When the graph is built it copies
 * its template into a new behaviour, then gives that copy the clip reference and the resolved
 * target. The track must set ClipReference before CreatePlayable runs.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[System.Serializable]
public class PC2DAddOrRemoveCameraTargetClip :  PlayableAsset, ITimelineClipAsset
{
  /// <summary>
  /// The transform to add or remove from the camera.
  /// </summary>
  public ExposedReference<Transform> cameraTarget;

  public PC2DAddOrRemoveCameraTargetBehaviour template = new PC2DAddOrRemoveCameraTargetBehaviour ( );

  #region Internal references (set on CreateTrackMixer)

  /// <summary>
  /// Reference to the clip.
  /// </summary>
  public TimelineClip ClipReference { get; set; }

  #endregion
    /// <summary>
    /// None: the clip offers no blending, extrapolation or speed options.
    /// </summary>
    public ClipCaps clipCaps
    {
        get { return ClipCaps.None; }
    }

    public override Playable CreatePlayable (PlayableGraph graph, GameObject owner)
    {
        var playable = ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour>.Create (graph, template);
        var clone = playable.GetBehaviour ();
        clone.ClipReference = ClipReference;
        // The exposed reference is looked up through the graph's resolver, so a scene transform is
        // found at play time.
        clone.cameraTarget = cameraTarget.Resolve(graph.GetResolver());
        return playable;
    }
}
