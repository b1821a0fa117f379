/*
 * Holding fire shows the weapon model and marks aiming; releasing hides it and launches a ball
 * from the ball model's position along the owner's aim direction. Each launch spawns a ball,
 * registers it with BallManager, takes one "Ball" from the owner's inventory and hides the held
 * ball model once none remain. On equip, the weapon model starts hidden and the ball model shows
 * only if a ball is held.
 */
using UnityEngine;

public class BallLauncher : Weapon {

    public GameObject ballPrefab;
    public GameObject weaponModel;
    public GameObject ballModel;
    private bool aiming = false;

    public override void StartFire()
    {
        aiming = true;
        weaponModel.SetActive(true);
    }

    public override void StopFire()
    {
        weaponModel.SetActive(false);
        aiming = false;
        FireBall();
    }

    public override bool IsFiringActive()
    {
        return aiming;
    }

    public override void NotifyEquipped(Character owner)
    {
        base.NotifyEquipped(owner);
        weaponModel.SetActive(false);

        if (owner.myInventory.ItemCount("Ball") > 0)
        {
            ShowBall();
        }
    }

    private void FireBall()
    {
        Quaternion rotation = Quaternion.LookRotation(myOwner.GetAimDirection(), Vector3.up);

        GameObject newBallGO = Instantiate(ballPrefab, ballModel.transform.position, rotation) as GameObject;
        Ball newBall = newBallGO.GetComponent<Ball>();
        // Registering makes the ball visible to BallManager.GetClosestBall.
        BallManager.Instance().AddBallToList(newBall);

        myOwner.myInventory.RemoveItem("Ball");

        // For example, one held ball becomes zero after the removal above, so the held model is
        // hidden.
        if (myOwner.myInventory.ItemCount("Ball") < 1)
        {
            myOwner.myWeapon.HideBall();
        }


        newBall.Fire(myOwner);

        //Play sound when firing
        this.GetComponent<AudioSource>().Play();
    }

    public override void ShowBall()
    {
        ballModel.SetActive(true);
    }
    public override void HideBall()
    {
        ballModel.SetActive(false);
    }
}
