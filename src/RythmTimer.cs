/*
 * Each frame slides a marker along a bar to show the rhythm timer.
 */
using UnityEngine;

public class RythmTimer : AppBehaviour
{
    [SerializeField]
    private RectTransform _barVisual, _currentTimeVisual;

    void Update()
    {
        float barWidth = _barVisual.rect.width - _currentTimeVisual.rect.width;

        // Timer times half the free width: a 200-wide bar with a 20-wide marker and timer 1 gives
        // x = 90.
        _currentTimeVisual.localPosition = new Vector3(app.controller.rythm.rythmTimer * (barWidth / 2.0f), _currentTimeVisual.localPosition.y, 0.0f);
    }
}
