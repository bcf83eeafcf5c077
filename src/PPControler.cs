/*
 * Drives three post-processing effects on the main camera's volume from one strength value.
 * Chromatic aberration intensity equals the value, saturation is -100 times it and grain intensity
 * is 0.33 times it. Start fetches these settings from the profile and logs them; Update reapplies
 * the serialized value every frame.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class PPControler : MonoBehaviour
{
    [SerializeField] [Range(0f, 1f)] private float value;

    ChromaticAberration m_ChromaticAberration;
    ColorGrading m_ColorGrading;

    ChromaticAberration chr;
    ColorGrading cgd;
    Grain grn;

    void Start()
    {
        Debug.Log(value);
        var pPV = Camera.main.GetComponent<PostProcessVolume>();
        pPV.profile.TryGetSettings(out chr);
        pPV.profile.TryGetSettings(out cgd);
        pPV.profile.TryGetSettings(out grn);

        Debug.Log("ChromaticAberration");
        Debug.Log(chr.intensity.value);
        Debug.Log("ColorGrading");
        Debug.Log(cgd.saturation.value);
        Debug.Log("Grain");
        Debug.Log(grn.intensity.value);
    }

    // Update is called once per frame
    void Update()
    {
        ControlPostProcessing(value);
    }

    /// <summary>
    /// At 0.5 this gives an intensity of 0.5, a saturation of -50 and a grain of 0.165.
    /// </summary>
    public void ControlPostProcessing(float value)
    {
        chr.intensity.value = value;
        cgd.saturation.value = value * (-100);
        grn.intensity.value = value * (.33f) ;
    }
}
