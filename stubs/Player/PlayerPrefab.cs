// Stand-in for the Unity player prefab (one per job), built in code.
using UnityEngine;

public static class PlayerPrefab
{
    public static readonly Vector3 BoxSize = new Vector3(20f, 30f, 20f);

    public static GameObject Build(Transform holder, int job, GameObject slice)
    {
        GameObject root = Make.Child(holder, "Player" + job);
        root.tag = "aiPlayer";
        Transform t = root.transform;
        PlayerAni ani = root.AddComponent<PlayerAni>();
        PlayerTrigger trigger = root.AddComponent<PlayerTrigger>();
        AiPlayerController ai = root.AddComponent<AiPlayerController>();
        Make.Box(root, BoxSize);
        ani.audioSource = root.AddComponent<AudioSource>();
        ani.audioSource.clip = Make.Clip("player");
        root.AddComponent<HighlightableObject>();

        GameObject mesh = Make.Child(t, "PlayerMesh");
        PlayerMove move = mesh.AddComponent<PlayerMove>();
        move.animator = mesh.AddComponent<Animator>();
        move.player = t;
        move.firePosition = Make.Child(mesh.transform, "firePosition", new Vector3(0f, 5f, 6f)).transform;
        move.rayPoint = Make.Child(mesh.transform, "rayPoint", new Vector3(0f, 5f, 0f));
        move.dao = Make.Child(mesh.transform, "dao");
        Transform shadow = Make.Ui(mesh.transform, "ShadowCanvas").transform;
        Make.Image(shadow, "Arrow", false);

        Transform meshRoot = Make.Child(mesh.transform, "BodyMeshRoot").transform;
        meshRoot.localScale = new Vector3(0.05f, 0.05f, 0.05f);
        ani.bottomModel = Make.Child(meshRoot, "bottomModel").transform;
        Transform bottomBase = Make.Child(meshRoot, "newBottomBase").transform;
        Transform body = bottomBase;
        foreach (string bone in new[] { "Bone_k", "Bone002", "Bone003", "body" })
        {
            body = Make.Child(body, bone).transform;
        }
        for (int i = 7; i <= 16; i++)
        {
            Make.Child(body, "Cube (" + i + ")");
        }
        Make.Child(body.Find("Cube (16)"), "head");
        ani.bodyRoot = body;
        Make.Child(bottomBase, "dao 1").transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

        Make.Child(Make.Child(t, "EffectRoot").transform, "maoxue").AddComponent<Animator>().gameObject.SetActive(false);
        Make.Child(t, "PlayerCamera", new Vector3(0f, 32f, -24f)).SetActive(false);

        Transform canvas = Make.Ui(t, "PlayerCanvas").transform;
        ani.playerName = Make.Text(canvas, "name");
        ani.playerName.transform.localPosition = new Vector3(0f, 20f, 0f);
        ani.hitImage = Make.Image(canvas, "hitImage", false);
        ani.hitEffectSpriteList = Make.Sprites("hitEffect", 4);
        ani.hittedEffect = Make.Image(canvas, "hittedEffect").transform;
        ani.addEffect = Make.Ui(canvas, "addEffect").transform;
        Make.Image(ani.addEffect, "addImage", false);
        ani.testBodyClip = slice;

        trigger.playerMove = move;
        trigger.playerAni = ani;
        ai.aiPlayerMove = move;
        return root;
    }
}
