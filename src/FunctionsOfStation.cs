/*
 * Holds the space station's life and mesh. Start caches the initial mesh, scales maxLife by 1.5 in
 * the upgraded version, fills life and subscribes to notifications that restore life, swap meshes
 * and end the game. Each enemy collision subtracts that enemy's maxLife and posts RefreshBar.
 * Reaching zero while alive posts ShowAdWindow instead of ending the game. EndGame later marks the
 * station dead and posts GameOver, which spawns the explosion and plays its sound.
 */
using UnityEngine;

[System.Serializable]
public class FunctionsOfStation : MonoBehaviour
{
	public int maxLife;
	public int life;
	public bool isAlive;
	/// <summary>
	/// Cached in Start before any upgrade swap, so ApplyMeshBasic can restore it.
	/// </summary>
	private Mesh meshBasic;
	public Mesh meshUpgraded;
	public Transform gameOverExplosion;

	public FunctionsOfStation() {
		isAlive = true;
	}
		
	public virtual void  Start (){
		meshBasic = ((MeshFilter) GetComponent( typeof(MeshFilter) )).mesh;
		// Integer truncation applies: a maxLife of 25 becomes (int)37.5 = 37.
		if (Settings.ins.isUpgraded) maxLife = (int)(maxLife * 1.5f);
		if (Settings.ins.isUpgraded) ApplyMeshUpgraded();
		life = maxLife;
		NotificationCenter.DefaultCenter().AddObserver (this, "GameOver");
		NotificationCenter.DefaultCenter().AddObserver (this, "RestoreLife");
		NotificationCenter.DefaultCenter().AddObserver (this, "ApplyMeshBasic");
		NotificationCenter.DefaultCenter().AddObserver (this, "ApplyMeshUpgraded");
		NotificationCenter.DefaultCenter().AddObserver (this, "EndGame");
	}
	
	public virtual void  ApplyMeshBasic (){
		((MeshFilter) GetComponent( typeof(MeshFilter) )).mesh = meshBasic;
	}
	
	public virtual void  ApplyMeshUpgraded (){
		((MeshFilter) GetComponent( typeof(MeshFilter) )).mesh = meshUpgraded;
	}
	
	public virtual void  RestoreLife ( Notification noti  ){
		life = maxLife;
		NotificationCenter.DefaultCenter().PostNotification (this, "RefreshBar");
		NotificationCenter.DefaultCenter().PostNotification (this, "SendAlert", Localization.Get("al_label_powerup_life"));
	}
	
	public virtual void  OnCollisionEnter ( Collision  col  ){
		life = (int)(life - ((FunctionsOfEnemy) col.gameObject.GetComponent( typeof(FunctionsOfEnemy) )).maxLife);
		NotificationCenter.DefaultCenter().PostNotification (this, "RefreshBar");
		if (life <= 0 && isAlive) NotificationCenter.DefaultCenter().PostNotification (this, "ShowAdWindow");
	}
	
	public virtual void  EndGame (){
		GetComponent<Rigidbody>().isKinematic = false;
		// Cleared before GameOver is posted, so later collisions no longer reach the ShowAdWindow
		// branch.
		isAlive = false;
		NotificationCenter.DefaultCenter().PostNotification (this, "GameOver");
	}
	
	public virtual void  GameOver (){
		Instantiate(gameOverExplosion);
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("gameOverExplosion");
	}
}
