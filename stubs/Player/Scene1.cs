// Stand-in for the Unity scene 1 (game), built in code.
using UnityEngine;

public static class Scene1
{
    public static void Build()
    {
        GameObject scene = new GameObject("GameSceneObj");
        Transform map = Make.Child(scene.transform, "Map").transform;
        Make.Child(map, "AxeGroup");
        Make.Child(map, "BodyClipGroupOnTheLand");
        Transform legal = Make.Child(map, "LegalPositions").transform;
        for (int x = -230; x <= 370; x += 100)
        {
            for (int z = -410; z <= 190; z += 100)
            {
                Make.Child(legal, "legal", new Vector3(x, 0f, z));
            }
        }
        Transform born = Make.Child(map, "BornPositions").transform;
        for (int x = -200; x <= 340; x += 180)
        {
            for (int z = -400; z <= 140; z += 180)
            {
                Make.Child(born, "born", new Vector3(x, 0f, z));
            }
        }

        MapManager mapManager = Make.Child(scene.transform, "MapManager").AddComponent<MapManager>();
        AddTree(map, mapManager, new Vector3(-100f, 0f, -250f));
        AddTree(map, mapManager, new Vector3(260f, 0f, -50f));
        AddTree(map, mapManager, new Vector3(40f, 0f, 80f));
        AddTree(map, mapManager, new Vector3(280f, 0f, -330f));
        AddWall(map, new Vector3(-290f, 0f, -40f), new Vector3(10f, 80f, 860f));
        AddWall(map, new Vector3(450f, 0f, -40f), new Vector3(10f, 80f, 860f));
        AddWall(map, new Vector3(80f, 0f, 390f), new Vector3(750f, 80f, 10f));
        AddWall(map, new Vector3(80f, 0f, -470f), new Vector3(750f, 80f, 10f));
        AddGrass(map, new Vector3(-200f, 0f, 40f));
        AddGrass(map, new Vector3(120f, 0f, -260f));
        AddGrass(map, new Vector3(330f, 0f, 60f));

        AIPlayerManager players = Make.Child(scene.transform, "AIPlayerManager").AddComponent<AIPlayerManager>();
        players.bornPositionGroup = born;
        players.aiPlayerGroup = Make.Child(scene.transform, "AIPlayerGroup").transform;

        LandEffect land = Make.Child(scene.transform, "LandEffect").AddComponent<LandEffect>();
        land.bigBloodEffectGroup = Make.Child(land.transform, "bigBloodEffectGroup").transform;
        land.bodySliceEffectGroup = Make.Child(land.transform, "bodySliceEffectGroup").transform;
        land.bloodEffectGroup = Make.Child(land.transform, "bloodEffectGroup").transform;
        land.chiziRoot = Make.Ui(land.transform, "chiziRoot", false).transform;
        Make.Text(land.chiziRoot, "Text");

        SoundManager sound = Make.Child(scene.transform, "SoundManager").AddComponent<SoundManager>();
        sound.hit = Make.Clip("hit");
        sound.hitBlood = Make.Clip("hitBlood");
        sound.weapon = Make.Clip("weapon");
        sound.eatSlice = Make.Clip("eatSlice");
        sound.Bgm = Make.Audio(sound.transform, "Bgm", true);
        sound.weaponAS = Make.Audio(sound.transform, "weaponAS", false);
        sound.eatSliceAS = Make.Audio(sound.transform, "eatSliceAS", false);

        GameUi.Build(scene.transform);

        GameData data = new GameObject("GameData").AddComponent<GameData>();
        data.commonLegalPositionRoot = legal;

        Prefabs.Build();
        new GameObject("EndPageRolePosition");
    }

    private static void AddTree(Transform map, MapManager mapManager, Vector3 position)
    {
        GameObject tree = Make.Child(map, "tree", position);
        tree.tag = "Tree";
        Make.Box(tree, new Vector3(12f, 80f, 12f));
        Tree component = tree.AddComponent<Tree>();
        component.treeTop = Make.Child(tree.transform, "treeTop", new Vector3(0f, 27.2f, 0f)).transform;
        component.treeTop.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
        mapManager.treeList.Add(tree.transform);
    }

    private static void AddWall(Transform map, Vector3 position, Vector3 size)
    {
        GameObject wall = Make.Child(map, "wall", position);
        wall.tag = "wall";
        Make.Box(wall, size);
    }

    private static void AddGrass(Transform map, Vector3 position)
    {
        GameObject grass = Make.Child(map, "grass", position);
        Make.Box(grass, new Vector3(30f, 20f, 30f));
        grass.AddComponent<GrassFly>();
        GameObject root = Make.Child(grass.transform, "zhancaoRoot");
        root.SetActive(false);
        Make.Child(root.transform, "zhancao").AddComponent<Animator>();
    }
}
