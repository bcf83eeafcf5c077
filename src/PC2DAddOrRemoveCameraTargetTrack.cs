/*
 * Timeline track that holds add-or-remove camera target clips and creates their mixer.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[TrackColor(1f, 0f, 0.3403339f)]
[TrackClipType(typeof(PC2DAddOrRemoveCameraTargetClip))]
public class PC2DAddOrRemoveCameraTargetTrack : TrackAsset
{
  public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
  {
    // Before the mixer is made, each clip asset learns its wrapping TimelineClip, which its
    // behaviour needs for start time and display name.
    foreach (var clip in GetClips ())
    {
      var cameraTargetClip = clip.asset as PC2DAddOrRemoveCameraTargetClip;
      if (cameraTargetClip != null)
        cameraTargetClip.ClipReference = clip;
    }

    return ScriptPlayable<PC2DAddOrRemoveCameraTargetMixerBehaviour>.Create (graph, inputCount);
  }
}
