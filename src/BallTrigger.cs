/*
 * When a Dead ball's child trigger touches an object with an inventory, the ball moves into that
 * inventory, is unregistered and destroyed.
 */
using UnityEngine;

public class BallTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider c)
    {
        if (this.transform.parent.GetComponent<Ball>().state == Ball.BallState.Dead && c.gameObject.GetComponent<CharacterInventory>() != null)
        {
            c.gameObject.GetComponent<CharacterInventory>().SwapItem("Ball");
            BallManager.Instance().RemoveBallFromList(this.transform.parent.GetComponent<Ball>());
            Destroy(this.transform.parent.gameObject);
        }
    }
}
