// Stand-in for the Unity editor's scene authoring: children, UI objects and blank art made in code.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Make
{
    public static GameObject Child(Transform parent, string name)
    {
        return Child(parent, name, Vector3.zero);
    }

    public static GameObject Child(Transform parent, string name, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    public static GameObject Ui(Transform parent, string name)
    {
        return Ui(parent, name, true);
    }

    public static GameObject Ui(Transform parent, string name, bool active)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.SetActive(active);
        return go;
    }

    public static Image Image(Transform parent, string name)
    {
        return Image(parent, name, true);
    }

    public static Image Image(Transform parent, string name, bool active)
    {
        Image image = Ui(parent, name, active).AddComponent<Image>();
        image.sprite = Blank(name);
        return image;
    }

    public static Text Text(Transform parent, string name)
    {
        return Ui(parent, name).AddComponent<Text>();
    }

    public static Button Button(Transform parent, string name)
    {
        return Image(parent, name).gameObject.AddComponent<Button>();
    }

    public static CanvasGroup Group(Transform parent, string name, bool active)
    {
        return Ui(parent, name, active).AddComponent<CanvasGroup>();
    }

    public static Transform Slots(Transform parent, string name, int count)
    {
        Transform group = Ui(parent, name).transform;
        for (int i = 0; i < count; i++)
        {
            Image(group, name + i);
        }
        return group;
    }

    public static NumItem Numbers(Transform parent, string name, int digits)
    {
        NumItem item = Slots(parent, name, digits).gameObject.AddComponent<NumItem>();
        item.styleList_1 = Sprites("num1_", 10);
        item.styleList_2 = Sprites("num2_", 10);
        return item;
    }

    public static Sprite Blank(string name)
    {
        Sprite sprite = new Sprite();
        sprite.name = "blank_" + name;
        return sprite;
    }

    public static List<Sprite> Sprites(string name, int count)
    {
        List<Sprite> sprites = new List<Sprite>();
        for (int i = 0; i < count; i++)
        {
            sprites.Add(Blank(name + i));
        }
        return sprites;
    }

    public static AudioClip Clip(string name)
    {
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }

    public static AudioSource Audio(Transform parent, string name, bool loop)
    {
        AudioSource source = Child(parent, name).AddComponent<AudioSource>();
        source.clip = Clip(name);
        source.loop = loop;
        return source;
    }

    public static BoxCollider Box(GameObject go, Vector3 size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }
}
