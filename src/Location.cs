using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Локация. Набор сцен
/// </summary>
public class Location : ScriptableObject
{
    /// <summary>
    /// Наименование локации
    /// </summary>
    public string          title;         

    /// <summary>
    /// Логотип локации
    /// </summary>
    public Sprite logo;

    /// <summary>
    /// Краткое описание
    /// </summary>
    public string description;

    /// <summary>
    /// Кол-во звезд для прохождения
    /// </summary>
    public int starsToComplete;

    /// <summary>
    /// Материал скайбокса - фон для сцен
    /// </summary>
    public Material skyboxMaterial;

    /// <summary>
    /// Уровни локации
    /// </summary>
    public string[] levels;
}
