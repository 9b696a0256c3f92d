// The player's scene-building helpers (stand-in host code, not the game's): what Unity's scene files and
// inspector would hold.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Wire
{
    static readonly Type[] uiParts = { typeof(Image), typeof(Text), typeof(Button), typeof(Animator) };

    // a new GameObject under parent (null: scene root) with these components added (in order)
    public static GameObject Obj(string name, Transform parent = null, bool active = true, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        foreach (Type t in components)
        {
            if (go.GetComponent(t) == null)
            {
                go.AddComponent(t);
            }
        }
        if (!active)
        {
            go.SetActive(false);
        }
        return go;
    }

    // a new GameObject under parent with component T (returns the component)
    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active, typeof(T)).GetComponent<T>();
    }

    // every null public UnityEngine field of c gets a child object (or placeholder sprite / clip) named as the
    // field; null public strings become "" as Unity's serializer leaves them
    public static T Fill<T>(T c) where T : Component
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            if (t == typeof(string) && f.GetValue(c) == null)
            {
                f.SetValue(c, "");
                continue;
            }
            if (t.Namespace == null || !t.Namespace.StartsWith("UnityEngine") || !IsNull(f.GetValue(c)))
            {
                continue;
            }
            if (t == typeof(GameObject))
            {
                f.SetValue(c, Obj(f.Name, c.transform, true, uiParts));
            }
            else if (t == typeof(Sprite))
            {
                f.SetValue(c, Resources.Load<Sprite>(f.Name));
            }
            else if (t == typeof(AudioClip))
            {
                f.SetValue(c, new AudioClip { name = f.Name });
            }
            else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
            {
                GameObject go = Obj(f.Name, c.transform, true, t);
                foreach (Type p in uiParts)
                {
                    if (go.GetComponent(p) == null)
                    {
                        go.AddComponent(p);
                    }
                }
                f.SetValue(c, t == typeof(Transform) || t == typeof(RectTransform) ? go.transform : go.GetComponent(t));
            }
        }
        return c;
    }

    static bool IsNull(object v)
    {
        return v == null || (v is UnityEngine.Object o && o == null);
    }
}
