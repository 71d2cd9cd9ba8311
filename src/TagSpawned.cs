/*
 * Sits on a spawned enemy and reports its removal to the spawn controller, passing its spawner id
 * and its infinite and counting flags. Die also sends KillEnemy, while RemoveWithoutKilling does
 * not.
 */
using UnityEngine;

[System.Serializable]
	
public class TagSpawned : MonoBehaviour
{
	public GameObject spawnController;
	public int id;
	public bool resetDone;
	public int fromWave;
	public bool infinite;
	public bool countTowardsWave = true;
	public UserSpawn user;
	
	public virtual void  Awake ()
	{
		resetDone=false;
		user = GameObject.FindWithTag("SpawnController").GetComponent("UserSpawn") as UserSpawn;
	}
	
	public virtual void ResetDone()
	{	
		resetDone=true;
	}
	public virtual void Die()
	{
		// Once resetDone is set, the user death hook is skipped, but the controller is still told.
		if(!resetDone)
			user.EnemyDeath(gameObject);
	
		EnemyInfo e = new EnemyInfo(id,gameObject);
			e.infinite = infinite;
			e.countTowardsWave = countTowardsWave;
		spawnController.SendMessage("RemoveSpawned",e);
		spawnController.SendMessage("KillEnemy");
	}
	public virtual void RemoveWithoutKilling ()
	{
		if(!resetDone)
			user.EnemyDeath(gameObject);
			
		
		EnemyInfo e = new EnemyInfo(id,gameObject);
			e.infinite = infinite;
			e.countTowardsWave = countTowardsWave;
		spawnController.SendMessage("RemoveSpawned",e);
	}
}
