/*
 * Passes the hero's physics contacts to GameLogic. Start finds the object named "GameLogic" and
 * adds its two handlers to private UnityEvents, which OnCollisionEnter and OnTriggerEnter raise
 * with each contact.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// These subclasses give UnityEvent a fixed Collision or Collider argument type.
/// </summary>
[System.Serializable]
public class CollisionEvent : UnityEvent<Collision>
{
}

[System.Serializable]
public class TriggerEvent : UnityEvent<Collider>
{
}
public class PlayerCollision : MonoBehaviour
{
	private CollisionEvent collisionEvent = new CollisionEvent();
	private TriggerEvent	triggerEvent   = new TriggerEvent();

	// Use this for initialization
	void Start()
	{
		// An object named "GameLogic" with a GameLogic component must exist when Start runs.
		GameObject logic = GameObject.Find("GameLogic");
		GameLogic gameLogic = logic.GetComponent<GameLogic>();
		collisionEvent.AddListener(gameLogic.OnPlayerCollision);
		triggerEvent.AddListener(gameLogic.OnPlayerTriggerEnter);
	}

	void OnCollisionEnter(Collision other)
	{
		collisionEvent.Invoke(other);
	}

	void OnTriggerEnter(Collider other)
	{
		triggerEvent.Invoke(other);
	}
}
