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
        // The pivot starts at -1 on x while only y is tweened.
        rect.pivot = new Vector2(-1, 0.5f);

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
