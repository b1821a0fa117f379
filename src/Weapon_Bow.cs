/*
 * Bow weapon: StartFire shows the model and marks aiming, StopFire hides it and launches an arrow
 * along the owner's aim.
 */
using UnityEngine;

public class Weapon_Bow : Weapon {

	public GameObject arrowPrefab;
	private bool aiming = false;
	public GameObject weaponModel;

	public Weapon_Bow() {
	}

	// Use this for initialization
	void Start() {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void StartFire() {
		aiming = true;
		weaponModel.SetActive(true);
	}

	public override void StopFire() {
		weaponModel.SetActive(false);
		aiming = false;
		FireArrow();
	}

	public override bool IsFiringActive()
	{
		return aiming;
	}

	public override void NotifyEquipped(Character owner) {
		base.NotifyEquipped(owner);
		// Model stays hidden until StartFire draws the bow.
		weaponModel.SetActive(false);
	}

	private void FireArrow() {
		// Arrow rotation faces the owner's forward direction; myOwner must be set by
		// NotifyEquipped first.
		Quaternion aim = Quaternion.LookRotation( myOwner.GetAimDirection(), Vector3.up );

		GameObject bullet = (GameObject)GameObject.Instantiate(arrowPrefab, weaponModel.transform.position, aim);
		Arrow bulletController = bullet.GetComponent<Arrow> ();
		bulletController.Fire (myOwner);
	}
}
