/*
 * Moves the arrow forward each frame only after Fire has been called, and on its first trigger
 * contact stops it, sticks it to the object it hit and damages any Character on that object. Fire
 * also records the shooter and schedules the arrow's destruction three seconds later, whether or
 * not it hits anything.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
    Rigidbody rb;
    bool flying = false;
    public float moveSpeed = 30;
    public int damageAmount = 1;
    Character owner;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody>();
    }
    
    // Update is called once per frame
    void Update () {
        
        if (flying)
        {
            // Distance per frame is moveSpeed times frame time, e.g. 30 * 0.02 s = 0.6 units along
            // the arrow's facing direction.
            Vector3 newPos = transform.position + transform.forward * moveSpeed * Time.deltaTime;
            rb.MovePosition(newPos);
        }
    }

    public void Fire (Character shooter) {
        flying = true;
        owner = shooter;
        Destroy(gameObject, 3);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (flying)
        {
            // Clearing flying first means only the first trigger contact can stick or damage, and
            // Update stops moving the arrow.
            flying = false;
            if (other.gameObject)
            {
                // Keeping world position leaves the arrow where it struck while it then follows
                // the target's movement.
                transform.SetParent(other.gameObject.transform, true);
                Character _char = other.gameObject.GetComponent<Character>();
                if (_char)
                {
                    // The direction is the facing scaled by speed, so with the default speed the
                    // push vector has length 30.
                    Character.DamageInfo dmg = new Character.DamageInfo()
                    {
                         damage = damageAmount,
                         direction = transform.forward * moveSpeed,
                    };
                    _char.TakeDamage(dmg);
                }
            }
        }
    }
}
