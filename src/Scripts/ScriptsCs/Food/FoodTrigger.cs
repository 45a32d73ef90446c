/*
 * Destroys the parent object when any collider enters this trigger.
 */
using UnityEngine;

//食物的trigger
public class FoodTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        Destroy(transform.parent.gameObject);
    }
}
