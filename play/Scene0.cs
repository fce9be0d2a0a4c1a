// Stand-in for scene 0, the game's one Unity scene: builds in code the objects that MainScript's
// public fields name, with blank sprites laid out in world units and every sprite at z 0. The pole
// stands at y -3.5; a tree's top is just above it and a banana covers it.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene 0 through Engine.Builder each time Engine.Frame carries out a pending load; every
/// object made here joins Engine.scene on creation.
/// </summary>
public static class Scene0
{
    public static MainScript Main;

    public static void Build()
    {
        GameObject holder = new GameObject("MainScript");
        holder.AddComponent<AudioSource>();
        Main = holder.AddComponent<MainScript>();
        // Each public GameObject, Text, Image, Sprite or AudioClip field on MainScript gets a new
        // object named after the field, so a played clip is logged as, say, sound click; the array
        // fields are set below.
        foreach (FieldInfo field in typeof(MainScript).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(Main, new GameObject(field.Name));
            }
            else if (field.FieldType == typeof(Text))
            {
                field.SetValue(Main, new GameObject(field.Name).AddComponent<Text>());
            }
            else if (field.FieldType == typeof(Image))
            {
                field.SetValue(Main, new GameObject(field.Name).AddComponent<Image>());
            }
            else if (field.FieldType == typeof(Sprite) || field.FieldType == typeof(AudioClip))
            {
                Object asset = (Object)System.Activator.CreateInstance(field.FieldType);
                asset.name = field.Name;
                field.SetValue(Main, asset);
            }
        }
        Main.cam.AddComponent<Camera>();
        Main.cam.transform.position = new Vector3(0, 0, -10);
        Main.perfect.AddComponent<Text>();
        Main.perfect.transform.position = new Vector3(0, -52.8f, 0);
        // The timer's child 0 carries the Image whose fillAmount the timer test reads.
        Make("child", Main.timer.transform, 0, 0, null).AddComponent<Image>();
        // With a Rigidbody2D, the monkeys fall under Engine.Frame's gravity whenever they are
        // active and time is not stopped.
        Main.monkeys.AddComponent<Rigidbody2D>();
        Main.monkeys.transform.position = new Vector3(0, -3, 0);
        Make("child", Main.monkeys.transform, 0, -3, null).AddComponent<Animator>();
        Main.pole.transform.position = new Vector3(0, -3.5f, 0);
        // A pivot at the bottom makes the 8-high pole grow upward from y -3.5, and the y scale of
        // 0 set below keeps its length at 0 until it is scaled.
        Main.poleSprite.AddComponent<SpriteRenderer>().sprite = new Sprite { width = 0.05f, height = 8, pivotY = 0 };
        Main.poleSprite.transform.position = Main.pole.transform.position;
        // Positioned before parenting: the parent setter keeps the world position, so the local
        // offset is zero.
        Main.poleSprite.transform.parent = Main.pole.transform;
        Main.poleSprite.transform.localScale = new Vector3(1, 0, 1);
        Main.bgs = new GameObject[4];
        Main.trees = new GameObject[4];
        Main.monkeyFace = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            Main.bgs[i] = Make("bg" + i, null, 0, 0, null);
            Make("layer0", Main.bgs[i].transform, 0, 0, null);
            Make("layer1", Main.bgs[i].transform, 0, 0, new Sprite());
            Make("layer2", Main.bgs[i].transform, 0, 0, new Sprite());
            // A pivot at the top puts each tree's top at -3.45, which is 0.05 above the pole's
            // base.
            Main.trees[i] = Prefab("tree" + i, -3.45f, new Sprite { width = 0.1f, height = 10, pivotY = 1 });
            Main.monkeyFace[i] = Make("face" + i, null, 0, 0, null);
        }
        // A centred 0.1-high sprite at -3.503 spans -3.553 to -3.453, covering the pole's base at
        // -3.5.
        Main.bananaTree = Prefab("bananaTree", -3.503f, new Sprite { width = 0.2f, height = 0.1f });
        Main.bananaThree = Prefab("bananaThree", -3.503f, new Sprite { width = 0.2f, height = 0.1f });
        Main.popUp = new GameObject[11];
        for (int i = 0; i < 11; i++)
        {
            Main.popUp[i] = Make("popUp" + i, null, 0, 0, null);
        }
        foreach (GameObject hidden in new GameObject[] { Main.GameOver, Main.playCanvas, Main.selection, Main.help, Main.popUpCanvas, Main.timer })
        {
            hidden.SetActive(false);
        }
    }

    // A new inactive object at (x, y), with a SpriteRenderer where a sprite is given.
    static GameObject Make(string name, Transform parent, float x, float y, Sprite sprite)
    {
        GameObject made = new GameObject(name);
        // Set before parenting, so x and y stay world coordinates, because the parent setter keeps
        // the world position.
        made.transform.position = new Vector3(x, y, 0);
        if (parent != null)
        {
            made.transform.parent = parent;
        }
        if (sprite != null)
        {
            made.AddComponent<SpriteRenderer>().sprite = sprite;
        }
        made.SetActive(parent != null);
        return made;
    }

    // A prefab outside the scene: a sprite at (0, y) and a child 0 with the same sprite.
    static GameObject Prefab(string name, float y, Sprite sprite)
    {
        // The root is made active and its child shares the same Sprite object; once both are
        // removed from the scene, neither Engine.Frame nor Camera.main sees them, and Instantiate
        // puts copies back in.
        GameObject prefab = Make(name, null, 0, y, sprite);
        prefab.SetActive(true);
        Make("child", prefab.transform, 0, y, sprite);
        Engine.Prefab(prefab);
        return prefab;
    }
}
