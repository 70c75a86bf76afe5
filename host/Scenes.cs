// The scenes of the Unity project, built as the editor's scene files would hold them: the managers,
// the objects that the scripts find by name, and plain placeholders for the inspector values that
// no file holds. Part of the host that stands in for the Unity player.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static class Scenes
{
    public static void Register()
    {
        Scene("Title", () => Add<TitleManager>(Obj("TitleManager")));
        Scene("Opening", () => Add<OpeningManager>(Obj("OpeningManager"), "boss54 otsu9"));
        Scene("StageSelect", StageSelect);
        Scene("PictureLibrary", PictureLibrary);
        Scene("ItemLibrary", ItemLibrary);
        Scene("Stage1", () => Add<Stage1Manager>(Stage(), "boss2 bucket1"));
        Scene("Stage10", Stage10);
        Scene("Stage11", Stage11);
    }

    // AudioManager and AdManager come first in every scene, since other scripts call them from
    // Awake; the copy made in a later scene destroys itself.
    static void Scene(string name, Action build) => Engine.Scenes[name] = () =>
    {
        var audio = Obj("AudioManager");
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioManager>();
        Obj("AdManager").AddComponent<AdManager>();
        build();
    };

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Adds T to go and fills the inspector fields that the scene would: a component of go's own
    /// where the field's type is one, else an object of the field's name under go (inactive unless
    /// named in shown), with the Text or Image the field asks for; a placeholder asset or string
    /// named after the field, five of them (one a language) for an array. Other arrays are left to
    /// the scene.
    /// </summary>
    static T Add<T>(GameObject go, string shown = "") where T : Component
    {
        var component = go.AddComponent<T>();
        foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
            Type type = f.FieldType, element = type.GetElementType() ?? type;
            object Make(string n) =>
                element == typeof(string) ? n
                : element == typeof(GameObject) ? Obj(n, go.transform, shown.Split(' ').Contains(n))
                : typeof(Component).IsAssignableFrom(element) ? go.GetComponent(element) ?? Obj(n, go.transform).AddComponent(element)
                : typeof(Object).IsAssignableFrom(element) ? Placeholder(element, n)
                : null;
            if (!type.IsArray) f.SetValue(component, Make(f.Name));
            else if (element == typeof(string) || element == typeof(Sprite))
            {
                var values = Array.CreateInstance(element, 5);
                for (int i = 0; i < 5; i++) values.SetValue(Make($"{f.Name}[{i}]"), i);
                f.SetValue(component, values);
            }
        }
        return component;
    }

    static Object Placeholder(Type type, string name)
    {
        var asset = (Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }

    // Moves fields' objects under another field's: "parent: child child; parent: child".
    static void Nest(Component m, string layout)
    {
        Transform Of(string field)
        {
            var value = m.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m);
            return value is GameObject g ? g.transform : ((Component)value).transform;
        }
        foreach (var group in layout.Split(';'))
        {
            var parts = group.Split(':');
            foreach (var child in parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries)) Of(child).parent = Of(parts[0].Trim());
        }
    }

    // Buttons and thumbnails: an Image with an EventTrigger, and an inactive child (OK, HintKey).
    static Image[] Buttons(Transform parent, string name, int first, int count, string child = null) =>
        Enumerable.Range(first, count).Select(n =>
        {
            var g = Obj(name + n, parent);
            g.AddComponent<EventTrigger>();
            if (child != null) Obj(child, g.transform, false);
            var image = g.AddComponent<Image>();
            image.sprite = (Sprite)Placeholder(typeof(Sprite), name + n);
            return image;
        }).ToArray();

    static void StageSelect()
    {
        var s = Add<StageSelectManager>(Obj("StageSelectManager"), "stageBtnPanel");
        s.stageBtns = Buttons(s.stageBtnPanel.transform, "StageBtn", 1, 24, "OK");
        var f = Add<FooterAreaManager>(Obj("FooterAreaManager"));
        Nest(f, "appsPanel: bossSerif; settingPanel: policyHeaderText; policyPanel: policyText");
        Obj("FooterCancelBtn", f.appsPanel.transform);
        Obj("FooterCancelBtn", f.settingPanel.transform);
        f.policyFile = new[] { Resources.Load<TextAsset>("CSV/policy_jp"), Resources.Load<TextAsset>("CSV/policy_en") };
    }

    static void PictureLibrary()
    {
        var p = Add<PictureLibraryManager>(Obj("PictureLibraryManager"), "viewHintBtn");
        p.thumbnails = Buttons(p.transform, "Thumbnail", 0, 33, "HintKey");
        Nest(p, "dialogPanel: pictureImage pictureStatusText; hintPanel: hintPanelFrameText hintLogText viewHintBtn;"
            + "viewHintBtn: viewHintBtn_image; errorPanel: errorText");
    }

    static void ItemLibrary()
    {
        var m = Add<ItemLibraryManager>(Obj("ItemLibraryManager"));
        m.thumbnails = Buttons(m.transform, "Thumbnail", 0, 27);
        Nest(m, "dialogPanel: itemNameText itemImage itemStatusText");
    }

    // The in-stage UI: Prefabs with its BlockPanel, Background, and UIManager with the item list
    // of four spaces. Returns the StageManager object.
    static GameObject Stage()
    {
        var blockPanel = Obj("BlockPanel", Obj("Prefabs").transform, false);
        Obj("Background");
        var go = Obj("UIManager");
        var list = Add<ItemlistManager>(go);
        list.spaces = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            list.spaces[i] = Obj("space" + (i + 1), go.transform);
            list.spaces[i].transform.localPosition = new Vector3(-375 + 250 * i, -900);
        }
        Add<StageNoManager>(go);
        var ui = Add<UIManager>(go);
        Object.Destroy(ui.blockPanel);
        ui.blockPanel = blockPanel;
        Nest(ui, "dialogPanel: itemImage dialogText; clearPanel: clearImage stageClear_Img retryBtn2 otherStageBtn2;"
            + "outPanel: outImage stageOut_Img retryBtn3 hintBtn_inResult; menuPanel: retryBtn1_Img otherStageBtn1_Img;"
            + "retryBtn2: retryBtn2_Img; otherStageBtn2: otherStageBtn2_Img; retryBtn3: retryBtn3_Img; hintBtn_inResult: hintBtnResult_Img");
        return Obj("StageManager");
    }

    // An item of the stage's item list: hidden until ItemlistManager.DisplayItem shows it.
    static ItemlistManager Item<T>(string name) where T : Component
    {
        var list = Object.FindObjectOfType<ItemlistManager>();
        var item = Obj(name, list.transform, false);
        item.AddComponent<T>();
        list.items = new[] { item };
        return list;
    }

    static void DropTarget(GameObject target, string tag, float x)
    {
        target.tag = tag;
        target.AddComponent<Collider2D>();
        target.transform.localPosition = new Vector3(x, 0);
    }

    static void Stage10()
    {
        var m = Add<Stage10Manager>(Stage(), "boss2 boy1 mam1 toilet4 bear1");
        DropTarget(m.boss2, "boss2", 300);
        Item<Stage10_Item1>("bear");
    }

    // The stick was found before this part of the stage: it starts in the item list.
    static void Stage11()
    {
        var m = Add<Stage11Manager>(Stage(), "drum1 taiko1");
        DropTarget(m.drum1, "drum", -300);
        DropTarget(m.taiko1, "taiko", 300);
        Item<Stage11_Item1>("stick").DisplayItem(1);
    }
}
