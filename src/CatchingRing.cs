/*
 * Lets the player catch flying balls with the right mouse button. The ring trigger tracks one
 * flying ball; pressing while it is inside swaps it into the parent's inventory and destroys it.
 * Pressing with none inside opens a short window in which a flying ball entering the ring is
 * caught. The ring graphic shows while a tracked ball is flying.
 */
using UnityEngine;
using System.Collections;

public class CatchingRing : MonoBehaviour {

    private Ball collidedBall;
    private float catchTimer;
    public GameObject ringGraphic;
    private bool catching;

	// Update is called once per frame
	void Update () 
    {
        if(Input.GetMouseButtonDown(1))
        {
            if(collidedBall == null)
            {
                catching = true;
                // Stopping first restarts the window on repeated presses, so an earlier coroutine
                // cannot end it early.
                StopCoroutine("CatchingDelay");
                StartCoroutine("CatchingDelay");
            }
            else
            {
                this.transform.parent.gameObject.GetComponent<CharacterInventory>().SwapItem("Ball");
                Destroy(collidedBall.gameObject);
            }
        }

        // The graphic is hidden only when no ball is tracked; a tracked ball that is not flying
        // leaves it unchanged.
        if(collidedBall!=null)
        {
            if(collidedBall.state == Ball.BallState.Flying)
            {
                ringGraphic.SetActive(true);
            }
        }
        else
        {
            ringGraphic.SetActive(false);
        }
	}

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.GetComponent<Ball>() != null)
        {
            if (collidedBall == null)
            {
                if (c.gameObject.GetComponent<Ball>().state == Ball.BallState.Flying)
                {
                    collidedBall = c.gameObject.GetComponent<Ball>();
                }
            }
            else
            {
                // A different flying ball entering replaces the tracked one.
                if (c.gameObject.GetComponent<Ball>() != collidedBall && c.gameObject.GetComponent<Ball>().state == Ball.BallState.Flying)
                {
                    collidedBall = c.gameObject.GetComponent<Ball>();
                }
            }

            // Within the catch window the tracked ball is caught as it enters.
            if(catching && collidedBall != null)
            {
                this.transform.parent.gameObject.GetComponent<CharacterInventory>().SwapItem("Ball");
                Destroy(collidedBall.gameObject);
            }

        }
    }

    void OnTriggerExit(Collider c)
    {
        // Only the tracked ball leaving clears it; other balls exiting are ignored.
        if(c.gameObject.GetComponent<Ball>() == collidedBall)
        {
            collidedBall = null;
        }
    }

    IEnumerator CatchingDelay()
    {
        // The catch window lasts 0.2 seconds after a press.
        yield return new WaitForSeconds(0.2f);
        catching = false;
    }
}
