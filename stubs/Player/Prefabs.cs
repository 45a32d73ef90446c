// Stand-in for the Unity prefabs of scene 1 (GamePrefab: effects, the axe, the players), built in code.
using UnityEngine;

public static class Prefabs
{
    public static readonly string[] SliceNames = { "HuluoboSlice", "HuangguaSlice", "HuotuiSlice", "QieziSlice" };

    public const float AxeScale = 12f;

    public static void Build()
    {
        GameObject root = new GameObject("GamePrefab");
        GamePrefab prefab = root.AddComponent<GamePrefab>();
        GameObject holder = Make.Child(root.transform, "Prefabs");
        holder.SetActive(false);
        Transform h = holder.transform;

        prefab.bloodEffect = Effect(h, "bloodEffect");
        prefab.bigBloodEffect = Effect(h, "bigBloodEffect");
        prefab.bodySliceEffect = Effect(h, "bodySliceEffect");
        prefab.addSliceEffect = Effect(h, "addSliceEffect");
        prefab.bloodEffectImgList0 = Make.Sprites("blood0_", 3);
        prefab.bloodEffectImgList1 = Make.Sprites("blood1_", 3);
        prefab.bloodEffectImgList2 = Make.Sprites("blood2_", 3);
        prefab.bloodEffectImgList3 = Make.Sprites("blood3_", 3);
        prefab.addSliceEffectImgList = Make.Sprites("addSlice", 4);

        prefab.purpleHurtEffect = Make.Sprites("purpleHurt", 3);
        prefab.blueHurtEffect = Make.Sprites("blueHurt", 3);
        prefab.greenHurtEffect = Make.Sprites("greenHurt", 3);
        prefab.silverHurtEffect = Make.Sprites("silverHurt", 3);
        prefab.pinkHurtEffect = Make.Sprites("pinkHurt", 3);
        prefab.orangeHurtEffect = Make.Sprites("orangeHurt", 3);
        prefab.redHurtEffect = Make.Sprites("redHurt", 3);
        prefab.purpleEffect_slicedown = Make.Sprites("purpleSlicedown", 3);
        prefab.orangeEffect_slicedown = Make.Sprites("orangeSlicedown", 3);
        prefab.greenEffect_slicedown = Make.Sprites("greenSlicedown", 3);
        prefab.pinkEffect_slicedown = Make.Sprites("pinkSlicedown", 3);

        prefab.axe = Axe(h);
        for (int job = 0; job < SliceNames.Length; job++)
        {
            prefab.aiPlayerPrefabList.Add(PlayerPrefab.Build(h, job, Slice(h, SliceNames[job])));
        }
    }

    private static GameObject Effect(Transform holder, string name)
    {
        GameObject effect = Make.Ui(holder, name);
        effect.AddComponent<CanvasGroup>();
        Make.Image(effect.transform, "image");
        return effect;
    }

    private static GameObject Slice(Transform holder, string name)
    {
        GameObject slice = Make.Child(holder, name);
        slice.tag = "bodySlice";
        slice.transform.localScale = new Vector3(2f, 0.1f, 2f);
        Make.Box(slice, new Vector3(5f, 60f, 5f)).enabled = false;
        slice.AddComponent<AudioSource>().clip = Make.Clip(name);
        return slice;
    }

    private static GameObject Axe(Transform holder)
    {
        GameObject axe = Make.Child(holder, "Axe");
        AxeRotate rotate = axe.AddComponent<AxeRotate>();
        Make.Child(axe.transform, "Top", new Vector3(0f, 0f, 1f));

        Transform weapon = Make.Child(axe.transform, "weapon").transform;
        weapon.localScale = new Vector3(AxeScale, AxeScale, AxeScale);
        GameObject hit = Make.Child(weapon, "weaponCollider");
        hit.tag = "weaponPlayer";
        rotate.weaponCollider = Make.Box(hit, Vector3.one);
        GameObject land = Make.Child(weapon, "landCollider");
        rotate.weaponColliderForLand = Make.Box(land, new Vector3(1f, 1f, 0.6f));
        AxeTrigger trigger = land.AddComponent<AxeTrigger>();
        trigger.currentAxe = rotate;

        GameObject canvas = Make.Ui(axe.transform, "daoCanvas");
        trigger.cg = canvas.AddComponent<CanvasGroup>();
        rotate.daoImage = Make.Image(canvas.transform, "daoImage").transform;
        rotate.daoShadow = Make.Image(canvas.transform, "daoShadow").transform;
        rotate.GhostGroup = Make.Slots(canvas.transform, "GhostGroup", 4);
        rotate.playerDaoImg = Make.Blank("playerDao");
        return axe;
    }
}
