using UnityEngine;

/// <summary>
/// The room's sprites, found by name; callers load from Resources when there is no library.
/// </summary>
public class ImagesLibrary : MonoBehaviour
{
    public static ImagesLibrary instance;
    public Sprite[] sprites;

    void Awake()
    {
        instance = this;
    }

    public Sprite GetSpriteByName(string spriteName)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i] != null && sprites[i].name == spriteName)
            {
                return sprites[i];
            }
        }
        return null;
    }
}
