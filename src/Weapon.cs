/*
 * Base weapon whose virtual fire, equip and ball-visibility hooks do nothing except record the
 * owner; subclasses override them.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {

	public string itemID;
	protected Character myOwner;
	public bool aimWhileFiring = true;

	public Weapon() {
	}

	// Use this for initialization
	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
	}

	public virtual void StartFire() {
	}

	public virtual void StopFire() {
	}

	public virtual bool IsFiringActive()
	{
		return false;
	}

	/// <summary>
	/// Subclasses overriding this should call base so myOwner is set.
	/// </summary>
	public virtual void NotifyEquipped(Character owner) 
	{
		myOwner = owner;
	}

	public virtual void HideBall()
	{
	}

	public virtual void ShowBall()
	{
	}
}
