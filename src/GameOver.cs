using DG.Tweening;
using UnityEngine;

public class GameOver : MonoBehaviour
{
    RectTransform rect;

    private void Awake()
    {
        rect = GetComponent<RectTransform>();
        // Hidden at startup; Show reactivates it.
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // The panel starts below its place (pivot y -1) and slides in along y.
        rect.pivot = new Vector2(0.5f, -1);

        rect.DOPivotY(0.5f, 0.5f).SetEase(Ease.OutCubic);
    }

    public void Hide()
    {
        rect.DOPivotY(0.5f, 0.5f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
