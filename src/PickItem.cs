/*
 * Acts as a trigger that, when a collider tagged with any entry of Tags enters, hands the
 * configured job to that object's controller through IPlayerMovementListener. For a player, the
 * controller is fetched as PlayerController and the pickup button is shown. With AI set, it is
 * fetched as AIController, which also serves as IAIJobExecute and is told to Execute at once.
 * Every job also sends nextState when it is assigned, and the last listener is kept so
 * UpdateNextState can resend it. Leaving the trigger hides the button, and PlayerCollection holds
 * one static list shared program-wide.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PickItem : MonoBehaviour
{
	[HeaderAttribute("Job Requires Next State")]
	public bool isNextState = true;
	/// <summary>
	/// The value of jobtype picks which listener method OnTriggerEnter calls, and what positional
	/// data from child 0 goes with it.
	/// </summary>
	public enum JOBTYPE
	{
		PICKUP_ITEM,
		PLACE_ITEM,
		DROP_ITEM,
		THROW_PARTICLES,
		SWITCH_ITEM_STATE,
		PLAY_ANIMATION
	};
	public GameObject item;
	public GameObject m_Particles;
	public GameObject nextState;
	public Button pickup;
	public string[] Tags;
	public JOBTYPE jobtype;
	/// <summary>
	/// Limited to 1–3 in the Inspector and forwarded unchanged as the animation argument of every
	/// job call except PlayAnimation.
	/// </summary>
	[RangeAttribute(1, 3)]
	public int m_Animation = 1;
	public bool m_CarryAnimation;
	/// <summary>
	/// Limited to 1–2 and sent to NeedCarry together with m_CarryAnimation and m_PlayOtherAnim in
	/// the pickup, place and drop branches.
	/// </summary>
	[RangeAttribute(1, 2)]
	public int m_CarryAnimations = 1;
	[HeaderAttribute("Play Other Animation with carry")]
	public bool m_PlayOtherAnim = true;
	/// <summary>
	/// Read only in the PICKUP_ITEM branch, where it sends child 0's position through
	/// PlayerPosition.
	/// </summary>
	public bool requirePosition;
	/// <summary>
	/// Switches the component lookup from PlayerController to AIController. In the AI branches the
	/// pickup button is not shown and Execute is called instead.
	/// </summary>
	public bool AI;
	/// <summary>
	/// Overwritten on each matching entry and never cleared on exit, so UpdateNextState reaches the
	/// most recent entrant.
	/// </summary>
	private IPlayerMovementListener listener;
	private IAIJobExecute aijob;

	/// <summary>
	/// Every tag is checked without breaking, so a Tags array that lists the entering tag twice
	/// dispatches the job twice for one entry. The entering object must carry the controller type
	/// that AI selects.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		for (int i = 0; i < Tags.Length; i++) {
			if (other.gameObject.CompareTag (Tags [i])) {
				// In the pickup, place and drop branches, NeedCarry is sent before the job call,
				// so the carry settings are passed ahead of the item.
				if (jobtype.Equals (JOBTYPE.PICKUP_ITEM)) {
					if (!AI) {
						listener = other.gameObject.GetComponent<PlayerController> ();
						listener.NeedCarry (m_CarryAnimation, m_PlayOtherAnim, m_CarryAnimations);
						listener.ItemToPickUp (item, m_Animation, m_Particles);
						if (nextState) {
							listener.NextState (nextState, this.gameObject);
						}
						if (requirePosition) {
							//Need to place player to a position so passing a position vector . Assuming we have one child transform which is a transform 
							Vector3 playerPosition = this.gameObject.transform.GetChild (0).gameObject.transform.position;
							listener.PlayerPosition (playerPosition);
						}
						pickup.gameObject.SetActive (true);
					} else {
						listener = other.gameObject.GetComponent<AIController> ();
						// The same AIController component is fetched twice, once as listener and
						// once as executor. Execute comes last, after the job and next state are
						// handed over.
						aijob = other.gameObject.GetComponent<AIController> ();
						listener.NeedCarry (m_CarryAnimation, m_PlayOtherAnim, m_CarryAnimations);
						listener.ItemToPickUp (item, m_Animation, m_Particles);
						if (nextState) {
							listener.NextState (nextState, this.gameObject);
						}
						if (requirePosition) {
							//Need to place player to a position so passing a position vector . Assuming we have one child transform which is a transform 
							Vector3 playerPosition = this.gameObject.transform.GetChild (0).gameObject.transform.position;
							listener.PlayerPosition (playerPosition);
						}
						aijob.Execute ();
					}
				} else if (jobtype.Equals (JOBTYPE.PLACE_ITEM)) {
					if (!AI) {
						listener = other.gameObject.GetComponent<PlayerController> ();
						// This object needs at least one child, because GetChild(0) supplies both
						// the target position and rotation for the placed item.
						Vector3 position = this.gameObject.transform.GetChild (0).gameObject.transform.position;
						Quaternion rotation = this.gameObject.transform.GetChild (0).gameObject.transform.rotation;
						listener.NeedCarry (m_CarryAnimation, m_PlayOtherAnim, m_CarryAnimations);
						listener.PlaceItem (item, position, m_Animation, rotation, m_Particles);
						if (nextState) {
							listener.NextState (nextState, this.gameObject);
						}
						pickup.gameObject.SetActive (true);
					} else {
						listener = other.gameObject.GetComponent<AIController> ();
						aijob = other.gameObject.GetComponent<AIController> ();
						Vector3 position = this.gameObject.transform.GetChild (0).gameObject.transform.position;
						Quaternion rotation = this.gameObject.transform.GetChild (0).gameObject.transform.rotation;
						listener.NeedCarry (m_CarryAnimation, m_PlayOtherAnim, m_CarryAnimations);
						listener.PlaceItem (item, position, m_Animation, rotation, m_Particles);
						if (nextState) {
							listener.NextState (nextState, this.gameObject);
						}
						aijob.Execute ();
					}
					
				} else if (jobtype.Equals (JOBTYPE.DROP_ITEM)) {
					if (!AI) {
						listener = other.gameObject.GetComponent<PlayerController> ();
						Vector3 position = this.gameObject.transform.GetChild (0).gameObject.transform.position;
						Quaternion rotation = this.gameObject.transform.GetChild (0).gameObject.transform.rotation;
						listener.NeedCarry (m_CarryAnimation, m_PlayOtherAnim, m_CarryAnimations);
						// Uses the same child-0 target as PLACE_ITEM but calls DropItem instead of
						// PlaceItem.
						listener.DropItem (item, position, m_Animation, rotation, m_Particles);
						if (nextState) {
							listener.NextState (nextState, this.gameObject);
						}
						pickup.gameObject.SetActive (true);
					} else {
						listener = other.gameObject.GetComponent<AIController> ();
						aijob = other.gameObject.GetComponent<AIController> ();
						Vector3 position = this.gameObject.transform.GetChild (0).gameObject.transform.position;
						Quaternion rotation = this.gameObject.transform.GetChild (0).gameObject.transform.rotation;
						listener.NeedCarry (m_CarryAnimation, m_PlayOtherAnim, m_CarryAnimations);
						listener.DropItem (item, position, m_Animation, rotation, m_Particles);
						if (nextState) {
							listener.NextState (nextState, this.gameObject);
						}
						aijob.Execute ();
					}
					
				} else if (jobtype.Equals (JOBTYPE.THROW_PARTICLES)) {
					if (!AI) {
						listener = other.gameObject.GetComponent<PlayerController> ();
						Vector3 position = this.gameObject.transform.GetChild (0).gameObject.transform.position;
						// Passes this trigger object itself instead of item, along with child 0's
						// position.
						listener.ThrowParticles (this.gameObject, position, m_Animation, m_Particles);
						if (nextState) {
							listener.NextState (nextState, this.gameObject);
						}
						pickup.gameObject.SetActive (true);
					} else {
						listener = other.gameObject.GetComponent<AIController> ();
						aijob = other.gameObject.GetComponent<AIController> ();
						Vector3 position = this.gameObject.transform.GetChild (0).gameObject.transform.position;
						listener.ThrowParticles (this.gameObject, position, m_Animation, m_Particles);
						if (nextState) {
							listener.NextState (nextState, this.gameObject);
						}
						aijob.Execute ();
					}
				} else if (jobtype.Equals (JOBTYPE.SWITCH_ITEM_STATE)) {
					if (!AI) {
						listener = other.gameObject.GetComponent<PlayerController> ();
						Vector3 position = this.gameObject.transform.GetChild (0).gameObject.transform.position;
						listener.ItemStateChange (item, m_Animation, m_Particles);
						if (nextState) {
							listener.NextState (nextState, this.gameObject);
						}
						pickup.gameObject.SetActive (true);
					} else {
						listener = other.gameObject.GetComponent<AIController> ();
						aijob = other.gameObject.GetComponent<AIController> ();
						Vector3 position = this.gameObject.transform.GetChild (0).gameObject.transform.position;
						listener.ItemStateChange (item, m_Animation, m_Particles);
						if (nextState) {
							listener.NextState (nextState, this.gameObject);
						}
						aijob.Execute ();
					}
				} else if (jobtype.Equals (JOBTYPE.PLAY_ANIMATION)) {
					if (!AI) {
						listener = other.gameObject.GetComponent<PlayerController> ();
						// Called with no arguments. In this branch the button is shown before
						// NextState is sent, while the other player branches send NextState first.
						listener.PlayAnimation ();
						pickup.gameObject.SetActive (true);
						if (nextState) {
							listener.NextState (nextState, this.gameObject);
						}
					} else {
						listener = other.gameObject.GetComponent<AIController> ();
						aijob = other.gameObject.GetComponent<AIController> ();
						listener.PlayAnimation ();
						if (nextState) {
							listener.NextState (nextState, this.gameObject);
						}
						aijob.Execute ();
					}
				}
			}
		}
	}

	/// <summary>
	/// Events to explicitly update next state
	/// Trigger call is not required
	/// </summary>
	public void UpdateNextState(){
		// Resends nextState to the listener stored by the last matching OnTriggerEnter. If no
		// entry has happened yet, it only logs an error.
		if (nextState) {
			if (listener != null) {
				listener.NextState (nextState, this.gameObject);	
			} else {
				Debug.LogError ("Listener is null");
			}
		}
	}

	void OnTriggerExit (Collider other)
	{
		for (int i = 0; i < Tags.Length; i++) {
			if (other.gameObject.CompareTag (Tags [i])) {
				// Runs for every matching tag whatever AI is set to, so pickup is referenced here
				// even for AI entrants.
				pickup.gameObject.SetActive (false);
			}
		}
	}
}

public static class PlayerCollection
{ 
	/// <summary>
	/// Being static, this single list lives for the whole run and is shared by all code that
	/// touches it; nothing in this file adds to it.
	/// </summary>
	public static List<GameObject> ItemCollected = new List<GameObject> ();
}
