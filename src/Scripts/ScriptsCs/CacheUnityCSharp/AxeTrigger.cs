/*
 * Reacts to the weapon entering a wall or a tree trigger.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AxeTrigger : MonoBehaviour
{
    public AxeRotate currentAxe;
    public CanvasGroup cg;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "wall")    //碰到墙壁则停止运动，沿墙平移，镰刀复位
        {

            // Disabled at once so the weapon cannot hit anything during the 0.15 s fade.
            currentAxe.weaponCollider.enabled = false;
            cg.DOFade(0, 0.15f).OnComplete(() =>
            {
                transform.parent.parent.gameObject.SetActive(false);
                // Alpha is restored immediately after the grandparent is hidden, so the weapon is
                // visible when it is next activated; the tree branch's isFly flag makes TreeMove
                // run once per tree.
                cg.DOFade(1, 0);
            });
        }

        if (other.tag == "Tree")    //碰到树木运动
        {
            if (!other.transform.GetComponent<Tree>().isFly)
            {
                other.transform.GetComponent<Tree>().TreeMove();
                other.transform.GetComponent<Tree>().isFly = true;
            }
        }


    }

}
