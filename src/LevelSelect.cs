using UnityEngine;

/// <summary>
/// Marks a chapter's level-select scene; EventRewardSystem hides its play button while one exists.
/// </summary>
public class LevelSelect : MonoBehaviour
{
    public static LevelSelect instance;

    void Awake()
    {
        instance = this;
    }
}
