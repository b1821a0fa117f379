/*
 * Drives a ball through states whose changes set its physics. Fire ignores the shooter's collider
 * for 0.1 s and enters Fired, which refills the interaction count, turns off gravity, launches the
 * ball at flyingSpeed and switches to Flying. A coroutine then holds a level, constant speed until
 * the interactions run out, when Dead turns gravity back on and slows the ball. While Flying,
 * collisions damage a Character hit on its main collider and use up interactions. Dropped waits
 * 0.2 s before turning Dead.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody))]
public class Ball : MonoBehaviour
{
    /// <summary>
    /// Caught and Collected only record the state in SetState, and Collected has no case there.
    /// </summary>
    public enum BallState
    {
        Fired,
        Dead,
        Flying,
        Caught,
        Collected,
        Dropped,
    }

    /// <summary>
    /// Bounces left before the ball dies; refilled from maxInteractions on each firing and lowered
    /// in DoInteraction.
    /// </summary>
    int interactions;
    public int maxInteractions = 3;
    public float ballDamage = 1f;
    public float flyingSpeed = 2f;
    public BallState state;
    /// <summary>
    /// Level time before which a new collision does not count as another interaction.
    /// </summary>
    private float bounceTimer;

    private int roomID;

    public void SetState(BallState newState)
    {
        state = newState;

        switch(newState)
        {
            case BallState.Dead:
                {
                    // Dead turns gravity on and quarters the velocity, e.g. a speed of 2 becomes
                    // 0.5.
                    gameObject.layer = 17;
                    GetComponent<Rigidbody>().useGravity = true;
                    GetComponent<Rigidbody>().velocity *= 0.25f;
                }
                break;
            case BallState.Flying:
                {
                    StartCoroutine(FlyingBall());
                }
                break;
            case BallState.Caught:
                break;
            case BallState.Fired:
                {
                    // Interactions must be refilled before Flying starts, since the coroutine sets
                    // Dead at once if they are zero.
                    BallFired();
                    GetComponent<Rigidbody>().velocity = transform.forward * flyingSpeed;
                    SetState(BallState.Flying);
                }
                break;
            case BallState.Dropped:
                {
                    gameObject.layer = 8;
                    StartCoroutine("DelayPickup");
                }
                break;
        }
    }

    void OnCollisionEnter(Collision c)
    {
        // Only collisions while Flying have any effect.
        switch (state)
        {
            case BallState.Flying:
                {
                    DoInteraction(c);
                }
                break;
        }
    }

    public virtual void BallFired ()
    {
        interactions = maxInteractions;
        GetComponent<Rigidbody>().useGravity = false;
    }

    public virtual void DoInteraction(Collision c)
    {
        // Interaction Code Here
        if (c.gameObject.GetComponent<Character>())
        {
            // A hit on any other collider of the character returns before damage and before a
            // bounce is counted.
            if (c.collider != c.gameObject.GetComponent<Character>().myCollider)
            {
                return;
            }

            Character.DamageInfo dmg = new Character.DamageInfo()
            {
                damage = ballDamage,
                direction = GetComponent<Rigidbody>().velocity * -2f
            };

            c.gameObject.GetComponent<Character>().TakeDamage(dmg);
        }

        // Contacts within 0.1 s of a counted bounce can still deal damage but use no interaction.
        if (Time.timeSinceLevelLoad > bounceTimer)
        {
            interactions--;

            AudioSource audio = GetComponent<AudioSource>();
            if (!audio.isPlaying) {
                // With three interactions the pitches run 1.6, 1.3, then 1.0 as the count falls to
                // 2, 1 and 0.
                audio.pitch = 1 + (interactions * 0.3f);
                audio.Play();
            }

            bounceTimer = Time.timeSinceLevelLoad + 0.1f;
        }
    }

    public virtual void Fire(Character owner)
    {
        StartCoroutine(
            IgnoreLaunchCollison(
            GetComponent<Collider>(), 
            owner.GetComponent<Collider>(), 0.1f));
        SetState(BallState.Fired);
    }

    IEnumerator IgnoreLaunchCollison(Collider ballCollider, Collider characterCollider, float duration)
    {
        // Ignoring the shooter's collider lets the launched ball leave its body without hitting
        // it.
        Physics.IgnoreCollision(ballCollider, characterCollider, true);
        yield return new WaitForSeconds(duration);
        Physics.IgnoreCollision(ballCollider, characterCollider, false);
    }

    IEnumerator FlyingBall()
    {
        Rigidbody rigidBody = GetComponent<Rigidbody>();
        while (interactions > 0)
        {
            // Each frame the vertical part is removed and the speed reset to flyingSpeed, so
            // bounces keep the ball level.
            if (rigidBody.velocity.magnitude != flyingSpeed)
            {
                Vector3 normalizedVelocity = rigidBody.velocity.normalized;
                normalizedVelocity.y = 0;
                rigidBody.velocity = normalizedVelocity * flyingSpeed;
            }
            yield return null;
        }

        // Reached once interactions hit zero.
        SetState(BallState.Dead);
    }

    IEnumerator DelayPickup() {
        // The ball sits on layer 8 for 0.2 s before Dead moves it to layer 17.
        yield return new WaitForSeconds(0.2f);
        SetState(BallState.Dead);
    }

    public void SetRoomId(int rid)
    {
        roomID = rid;
    }

    public int GetRoomId()
    {
        return roomID;
    }
}
