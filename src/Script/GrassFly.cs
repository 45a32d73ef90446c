/*
 * When a collider tagged weaponPlayer enters the trigger, shows the zhancaoRoot child, fires its
 * animator trigger, and hides it again 1.5 seconds later through a DOTween delay.
 */
using DG.Tweening;
using UnityEngine;

public class GrassFly : MonoBehaviour
{
    Animator ani;

    Transform caofly;

    private void OnEnable()
    {
        // Children are looked up on enable so they are cached before any trigger event.
        ani = transform.Find("zhancaoRoot/zhancao").GetComponent<Animator>();
        caofly = transform.Find("zhancaoRoot");
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "weaponPlayer")
        {
            caofly.gameObject.SetActive(true);
            ani.SetTrigger("zhancao");
            DOTween.Sequence().AppendInterval(1.5f).OnComplete(() =>
            {
                caofly.gameObject.SetActive(false);
            });
        }
    }
}
