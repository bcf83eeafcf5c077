// Stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): camera components that keep their
// list of targets and count their shakes; no camera is moved.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        static ProCamera2D _instance;
        public static ProCamera2D Instance => _instance != null ? _instance : _instance = FindObjectOfType<ProCamera2D>();
        public readonly List<Transform> CameraTargets = new List<Transform>();

        public void AddCameraTarget(Transform targetTransform)
        {
            CameraTargets.Add(targetTransform);
        }

        public void RemoveCameraTarget(Transform targetTransform)
        {
            CameraTargets.Remove(targetTransform);
        }
    }

    public class ProCamera2DShake : MonoBehaviour
    {
        static ProCamera2DShake _instance;
        public static ProCamera2DShake Instance => _instance != null ? _instance : _instance = FindObjectOfType<ProCamera2DShake>();
        public int shakes { get; private set; }

        public void Shake()
        {
            shakes++;
        }
    }
}
