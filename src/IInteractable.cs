/*
 * Contract for things a Player can interact with within a radius of an origin point.
 */
using UnityEngine;

public interface IInteractable {
	bool CanInteractWith( Player p );
	float InteractionRadius();
	void ActivatePotentialInteraction( Player p );
	void DeactivatePotentialInteraction( Player p );
	void BeginInteraction( Player p );
	Vector3 InteractionOrigin();
}
