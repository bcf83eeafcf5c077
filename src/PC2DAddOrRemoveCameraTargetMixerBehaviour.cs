using UnityEngine;
using UnityEngine.Playables;
using Com.LuisPedroFonseca.ProCamera2D;

// A behaviour that is attached to a playable
public class PC2DAddOrRemoveCameraTargetMixerBehaviour : PlayableBehaviour
{
  // NOTE: This function is called at runtime and edit time.  Keep that in mind when setting the values of properties.
  public override void ProcessFrame (Playable playable, FrameData info, object playerData)
  {
    #region Scrubbing edge detection

    int inputCount = playable.GetInputCount ();
    // Time is read from the root playable so clips compare against timeline time.
    float currentPlayableTime = (float)playable.GetGraph ().GetRootPlayable (0).GetTime ();

    for (int i = 0; i < inputCount; i++)
    {
      ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour> inputPlayable = (ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour>)playable.GetInput (i);
      PC2DAddOrRemoveCameraTargetBehaviour input = inputPlayable.GetBehaviour ();

      if (Application.isPlaying)
      {
        // Fires once when time crosses a clip start since the last frame; scrubbing backwards and
        // replaying fires it again.
        if (_currentTime <= input.ClipStartTime && currentPlayableTime > input.ClipStartTime)
        {
          if (input.action == PC2DAddOrRemoveCameraTarget.Add)
            ProCamera2D.Instance.AddCameraTarget(input.cameraTarget);
          else
            ProCamera2D.Instance.RemoveCameraTarget(input.cameraTarget);
        }
      }
    }

    // Stored after the loop so every input compares against the same previous time.
    _currentTime = currentPlayableTime;
    #endregion
  }

  private float _currentTime = 0;
}
