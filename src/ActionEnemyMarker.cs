/*
 * During Awake, spawns the enemy prefab at this marker's position and rotation under the marker's
 * parent, then destroys the marker.
 */
using UnityEngine;

[System.Serializable]
public class ActionEnemyMarker : MonoBehaviour
{
	public Transform enemyPrefab;

	public virtual void Awake ()
	{
		var enemy = Instantiate (enemyPrefab, transform.position, transform.rotation);
		enemy.parent = transform.parent;

		Destroy (gameObject);
	}

	// Update is called once per frame
	public virtual void Update ()
	{
		
	}
}
