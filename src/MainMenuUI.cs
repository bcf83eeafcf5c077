using UnityEngine;

/// <summary>
/// The main menu: a title panel and an info panel under one object that can be shown or hidden.
/// </summary>
public class MainMenuUI : MonoBehaviour
{
    [SerializeField] private GameObject _title;
    [SerializeField] private GameObject _info;

    public void HideTitle(bool showInfo)
    {
        _title.SetActive(false);
        _info.SetActive(showInfo);
    }

    public void ShowInfo()
    {
        HideTitle(true);
    }

    public void Toggle()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }
}
