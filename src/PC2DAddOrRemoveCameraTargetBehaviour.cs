using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

// A behaviour that is attached to a playable
[System.Serializable]
public class PC2DAddOrRemoveCameraTargetBehaviour : PlayableBehaviour
{
  /// <summary>
  /// The transform to add or remove from the camera.
  /// </summary>
  public Transform cameraTarget;
  /// <summary>
  /// The action to perform.
  /// </summary>
  public PC2DAddOrRemoveCameraTarget action;

  #region Internal references (set on CreatePlayable)

  /// <summary>
  /// Reference to the clip that uses this behaviour.
  /// </summary>
  public TimelineClip ClipReference { get; set; }

  /// <summary>
  /// The Start Time of the clip that uses this behaviour.
  /// </summary>
  public float ClipStartTime { get { return (float)ClipReference.start; } }

  #endregion

  public override void OnGraphStart(Playable playable)
  {
    // Labels the clip in the timeline by its action; needs ClipReference set by the track before
    // the graph starts.
    ClipReference.displayName = action == PC2DAddOrRemoveCameraTarget.Add ? "Add Camera Target" : "Remove Camera Target";
    base.OnGraphStart(playable);
  }
}
