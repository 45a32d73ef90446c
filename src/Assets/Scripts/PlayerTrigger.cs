/*
 * Handles trigger contacts on a character. A collider tagged weaponPlayer thrown by someone else
 * slices off one body piece and briefly slows the character. If at most one active piece remains,
 * the hit instead runs the death steps once and updates the kill feed, HP and ranking through
 * GameUILogic. A collider tagged bodySlice is added as a new body piece while the count is below
 * the maximum. The name PlayerRoot marks the local character and decides who gets vibration, the
 * red-frame flash, the pickup sound and the pickup number animation.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerTrigger : MonoSingleton<PlayerTrigger>
{
    public PlayerMove playerMove;
    public PlayerAni playerAni;
    private Tween hitted;

    public bool isCurrentPlayerDead;
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "weaponPlayer")
        {
            // The hit collider sits two levels under the object that holds AxeRotate, whose
            // axeOwner is the thrower; a character's own axe never hurts it.
            Transform player_Attacker = other.transform.parent.parent.GetComponent<AxeRotate>().axeOwner;
            Transform player_Dead = this.transform;
            if (player_Attacker == player_Dead)
            {
                return;
            }
            //手机震动
            if (gameObject.name == "PlayerRoot")
            {
                UIUtil.PhoneVibrate();
                MonoSingleton<GameUILogic>.Instance.PlayOneShotRedFrameAni();
            }

            if (other.transform.parent.parent.GetComponent<AxeRotate>().axeOwner.name == "PlayerRoot")
            {
                // The outline flash plays on the victim only when the local player threw the axe.
                playerAni.OutLineTweenkle(0.75f, 1);
            }

            int num = Random.Range(0, playerAni.activeBodyClipList.Count);
            if (playerAni.activeBodyClipList.Count > 1)
            {
                playerMove.ChangePlayerAni(PlayerMove.角色动画.被击中);
                float currentMoveSpeed = playerMove.moveSpeed;
                // Example: moveSpeed 10 drops to 1.5, and a tween sets it back to 10 after 0.1 s.
                // A new tween is made only if none exists or the last one has finished. A second
                // hit within that 0.1 s drops speed to 0.225, and the first tween still sets it
                // back to 10.
                playerMove.moveSpeed = 0.15f * currentMoveSpeed;

                if(hitted != null && !hitted.IsPlaying())
                {
                    hitted = DOTween.Sequence().AppendInterval(0.1f).OnComplete(() => { playerMove.moveSpeed = currentMoveSpeed; });
                }
                else if(hitted == null)
                {
                    hitted = DOTween.Sequence().AppendInterval(0.1f).OnComplete(() => { playerMove.moveSpeed = currentMoveSpeed; });
                }

                playerAni.SlashBody(playerAni.activeBodyClipList[num].transform, other.transform);
            }
            else
            {
                // Once the character is dead further hits are ignored, so the death steps run only
                // once.
                if(isCurrentPlayerDead)
                {
                    return;
                }
                isCurrentPlayerDead = true;
                try
                {
                    // If there is no PlayerCamera child, Find returns null and the access throws;
                    // the empty catch lets the death steps continue.
                    GameObject camera = transform.Find("PlayerCamera").gameObject;
                    if (camera != null)
                    {
                        if (camera.activeSelf)
                        {
                            camera.transform.SetParent(GameObject.Find("GameData").transform);
                            MonoSingleton<GameUILogic>.Instance.SetCurrentHP();
                        }
                    }
                }
                catch
                {

                }
                playerAni.bodyClipCount_Current--;
                playerAni.playerName.transform.localPosition -= new Vector3(0, 3, 0);

                MonoSingleton<GameData>.Instance.currentPlayerDic[playerAni.playerID].length--;
                MonoSingleton<GameData>.Instance.currentPlayerDic[playerAni.playerID].isAlive = false;
                playerAni.PlayerDead(playerMove, other.transform);
                //死亡
                MonoSingleton<GameUILogic>.Instance.CacheKillInfo(player_Attacker, player_Dead);
                MonoSingleton<GameUILogic>.Instance.SetCurrentHP();
                MonoSingleton<GameUILogic>.Instance.SetRankingInfo();
            }
        }

        // Pickups stop at bodyClipCount_Max, and the slice transform must be a key in
        // GameData.bodySliceEffectDic.
        if (other.transform.tag == "bodySlice" && playerAni.bodyClipCount_Current < playerAni.bodyClipCount_Max)
        {
            GameObject slice = other.gameObject;
            playerAni.AddBody(slice.transform);

            MonoSingleton<LandEffect>.Instance.BodySliceOverAni(slice.transform, MonoSingleton<GameData>.Instance.bodySliceEffectDic[slice.transform], 0.25f, 5f, 1);

            if (gameObject.name == "PlayerRoot")
            {
                MonoSingleton<SoundManager>.Instance.PlayEatSlice();
                MonoSingleton<LandEffect>.Instance.StartChiziAni(slice.transform.position, playerAni.bodyClipCount_Current, 0.5f);
            }
        }
    }
}
