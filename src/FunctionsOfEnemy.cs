/*
 * Runs one enemy: it flies in formation under a group parent, breaks into free flight when hit,
 * pushed or confused, then steers back toward the world origin, and dies when its life runs out.
 * Start must run first, because it finds EnemyHolder, fills life from maxLife, subscribes to
 * notifications and saves the rim shader values that the hit flash restores. LateUpdate turns the
 * enemy along its motion and records its last two positions, and DetachFromGroup turns those into
 * a breakaway velocity. Laser and lightning links are kept as transforms so that EnemyDeath can
 * destroy them along with the enemy.
 */
using UnityEngine;
using System;
using System.Collections;


[System.Serializable]
public class FunctionsOfEnemy : MonoBehaviour
{
   
	public float maxLife;
	public float speed=1;
	/// <summary>
	/// Current health, set from maxLife in Start and lowered by bullets and by a connected laser;
	/// Update checks it every frame.
	/// </summary>
	public float life;
	public Transform explosion;
	
	/// <summary>
	/// Velocities saved by Freeze while the rigidbody is kinematic, and put back when the freeze
	/// ends.
	/// </summary>
	private Vector3 pausedVelocity;
	private Vector3 pausedAngularVelocity;
	private float moverSpeed;
	public bool isDetached;
	public bool isAlive=true;
	/// <summary>
	/// Time after which FixedUpdate starts homing; zero means homing was never started.
	/// </summary>
	public float startHomingTime;
	public Transform connectedLaser;
	public float laserStartTime;
	public Transform connectedLightning;
	public Vector3 lightningHitPosition;
	public Transform enemyHolder;
	public Transform parentGroup;
	private Color rimColor;
	private float rimPower;
	public Vector3 lastPos;
	/// <summary>
	/// lastPos is the position at the last turn in LateUpdate, and lastPos2 is the one before it;
	/// DetachFromGroup uses lastPos2 to estimate velocity.
	/// </summary>
	public Vector3 lastPos2;
	public Vector3 detachVelocity;	

	
	public virtual void Start()
	{
		enemyHolder = GameObject.Find("EnemyHolder").transform;
		
		life = maxLife;
		
		NotificationCenter.DefaultCenter().AddObserver(this, "GameOver");
		NotificationCenter.DefaultCenter().AddObserver(this, "Pause");
		NotificationCenter.DefaultCenter().AddObserver(this, "Resume");
		NotificationCenter.DefaultCenter().AddObserver(this, "KillAll");
		NotificationCenter.DefaultCenter().AddObserver(this, "Freeze");
		NotificationCenter.DefaultCenter().AddObserver(this, "ConfuseEnemy");
		
		// Saved so that the bullet hit flash can restore the original rim look.
		rimColor=GetComponent<Renderer>().material.GetColor("_RimColor");
		rimPower=GetComponent<Renderer>().material.GetFloat("_RimPower");
		
	}
	
	public virtual void SetSpeed(float spd){
		speed=spd;
	}
	
	/// <summary>
	/// Adds this enemy's hazard, maxLife times speed, to the group total; maxLife 10 at speed 1.5
	/// adds 15.
	/// </summary>
	public virtual void AddHazardToGroup(FunctionsOfEnemyGroups eg){
		eg.AddToHazardCount(maxLife*speed);
	}
	
	public virtual void SetParentGroup(FunctionsOfEnemyGroups eg){
		parentGroup=eg.transform;
	}
	
	public virtual void LateUpdate(){
		
		// base
		Vector3 dir=Vector3.up;
		
		// need to check only if component exists
		if (transform.parent.gameObject.GetComponent("ActionMoverRotate")!=null){
	
			// The parent's ActionMoverRotate sets the up vector used by LookAt: inwards points it
			// at the parent, outwards away from it, and otherwise it stays world up.
			if ( ((ActionMoverRotate)transform.parent.gameObject.GetComponent(typeof(ActionMoverRotate))).isOrientationInwards){
				dir=transform.parent.position-transform.position;
			} else if (((ActionMoverRotate)transform.parent.gameObject.GetComponent(typeof(ActionMoverRotate))).isOrientationOutwards){
				dir=transform.position-transform.parent.position;			
			}
			
		}
		// if isDetached do nothing.

		if (!isDetached && transform.position!=lastPos){
			// Faces along the movement since the last turn; an enemy that has not moved keeps its
			// rotation.
			transform.LookAt(transform.position+(transform.position-lastPos),dir);		
			lastPos2=lastPos;
			lastPos=transform.position;		
		}
			
		
	}
	
	
	public virtual void DetachFromGroup( string reason){
		if (!isDetached) {
			// The enemy leaves its formation for the EnemyHolder, so it outlives its group.
			transform.parent=enemyHolder;
			isDetached=true;		
			
			// Half the displacement since lastPos2 becomes the breakaway velocity; a collision
			// multiplies it by 100.
			detachVelocity=(transform.position-lastPos2)/2;

			if (reason=="collision")
				GetComponent<Rigidbody>().velocity=detachVelocity*100;
			else
				GetComponent<Rigidbody>().velocity=detachVelocity;
				
			// Homing toward the origin begins 1 to 2.5 seconds later.
			StartHoming();
			
		}
	}
	
	public virtual void StartHoming(){
		startHomingTime=Time.time+UnityEngine.Random.Range(1f,2.5f);
	}
	
	public virtual void FixedUpdate(){
	
		if (!ControlLevel.ins.isPaused){	
			// Homing runs only after startHomingTime has been set and has passed, and never while
			// the level is paused.
			if (startHomingTime!=0 && Time.time>startHomingTime){
				
				// I decide this is the ultimate speed
				Vector3 velo=(Vector3.zero-transform.position).normalized*detachVelocity.magnitude*100;
				// do not go faster
				velo=velo*speed/velo.magnitude;
				
				// smooth transition back to general movement
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(Vector3.zero-transform.position),(Time.time-startHomingTime)/15);
			
				// After rescaling, velo has length speed. The slerp fraction grows with time since
				// homing began and turns fully after 15 seconds. Velocity eases toward velo only
				// once the enemy faces within 5 degrees of the origin.
				if (Quaternion.Angle(transform.rotation,Quaternion.LookRotation(Vector3.zero-transform.position))<5){	
					GetComponent<Rigidbody>().velocity=Vector3.Lerp(GetComponent<Rigidbody>().velocity,velo,Time.deltaTime/2);
				}			
			
			} 
		}
	
	}
	
	public virtual void Update(){
	
		// 1. put within bounds
			
		float distanceFromTheOrigin;
		
		distanceFromTheOrigin= transform.position.magnitude;
	
		
		// Enemies more than 50 units from the origin are removed.
		if (distanceFromTheOrigin > 50){
			Destroy(gameObject);
		}
			
			
		// update my life, if laserConnection>0
		
		if (connectedLaser)
			life-= (Time.time-laserStartTime)*Time.deltaTime*300;
			
		// While lightning holds it, the enemy jitters within 0.1 units of the point where it was
		// struck.
		if (connectedLightning)
			transform.position=lightningHitPosition+UnityEngine.Random.onUnitSphere/10;
		
		// 2. check if you are dead - position-detached ones can do it
		if (isAlive){
			
			if (life <=0){
				// EnemyKilled is posted before EnemyDeath clears isAlive and destroys the object.
				NotificationCenter.DefaultCenter().PostNotification(this, "EnemyKilled");
								
				EnemyDeath();
					
			}
				
		}
		
		
	}
	
	/// <summary>
	/// Only the first laser is recorded. Update then drains life at a rate that grows with holding
	/// time, 300 per second for each second held; after 0.5 s it loses 150 per second.
	/// </summary>
	public virtual void LaserHit( Transform laser){
	
		if (!connectedLaser){
			connectedLaser=laser;
			laserStartTime=Time.time;
		}
	}
	
	/// <summary>
	/// Links a lightning effect from source to this enemy, pins the enemy in place, spreads to
	/// every enemy within 10 units, and kills this one after 0.5 seconds. The connectedLightning
	/// check makes an enemy that was already struck ignore further hits, which ends the chain.
	/// </summary>
	public virtual IEnumerator LightningHit(Transform source){
	
		if (!connectedLightning){
			
			Transform lightning=Instantiate(ControlShoot.ins.lightningShot);
			((FunctionsOfLightning)lightning.GetComponent(typeof(FunctionsOfLightning))).source=source;
			((FunctionsOfLightning)lightning.GetComponent(typeof(FunctionsOfLightning))).target=transform;
			
			connectedLightning=lightning;
			lightningHitPosition=this.transform.position;
			DetachFromGroup("collision");
			// Detaching reparents the enemy and gives it a velocity, which is cleared here so it
			// stays where it was struck.
			GetComponent<Rigidbody>().velocity=Vector3.zero;
			
			Collider[] colliders = Physics.OverlapSphere (transform.position, 10);
			
			// start other lightnings
			foreach( Collider col in colliders) {		 
				// The sphere also finds this enemy, but its own call does nothing because
				// connectedLightning is already set.
				if (((FunctionsOfEnemy)col.gameObject.GetComponent(typeof(FunctionsOfEnemy)))!=null){
					
					((FunctionsOfEnemy)col.gameObject.GetComponent(typeof(FunctionsOfEnemy))).ChainLightningHit(transform);
				}    
			} 
			
			yield return new WaitForSeconds(0.5f);
			
			NotificationCenter.DefaultCenter().PostNotification(this, "EnemyKilled");
			EnemyDeath();		
			
		}
	}
	
	public virtual void ChainLightningHit(object source){
		StartCoroutine(LightningHit((Transform)source));
	}
	/// <summary>
	/// Station and shield contacts kill the enemy without a push, and the station also posts
	/// Explosion. Bullets damage and flash the enemy unless lightning holds it. Any other contact
	/// knocks it out of formation.
	/// </summary>
	public virtual IEnumerator OnCollisionEnter( Collision collision){

		
		if (collision.collider.gameObject.name=="SpaceStation"){
		
			EnemyDeath(false);
					
			NotificationCenter.DefaultCenter().PostNotification(this, "Explosion");	
			
		} else if (collision.collider.gameObject.name=="shield(Clone)") {
			
			EnemyDeath(false);
		
		
		} else if ( (collision.collider.gameObject).tag=="bullet" ) {
			
			if (!connectedLightning){
				// Only projectiles with mass above 1000 knock the enemy out of formation; lighter
				// ones only damage it.
				if (collision.collider.gameObject.GetComponent<Rigidbody>().mass>1000){
					DetachFromGroup("collision");
					
				}	
				
				float damage=((FunctionsOfProjectile)collision.collider.gameObject.GetComponent(typeof(FunctionsOfProjectile))).damage;
							
				// hit
				life-=damage;
				
				// sound
				GetComponent<AudioSource>().Play();
				
				// flash?
				GetComponent<Renderer>().material.SetColor("_RimColor",new Color(0.8f,0.8f,0.8f,1));
				// Flashes a light rim for 0.1 seconds, then restores the values saved in Start.
				GetComponent<Renderer>().material.SetFloat("_RimPower",0.5f);
								
				yield return new WaitForSeconds(0.1f);
				
				GetComponent<Renderer>().material.SetColor("_RimColor",rimColor);
				GetComponent<Renderer>().material.SetFloat("_RimPower",rimPower);
			} 
				
			
		} else {
			DetachFromGroup("collision");
		}
		
	}
	
	public virtual void KillAll(){
		EnemyDeath();	
	}
	
	/// <summary>
	/// Only detached enemies stop: the rigidbody goes kinematic for 15 seconds and then gets back
	/// its saved velocities.
	/// </summary>
	public virtual IEnumerator Freeze(){
	
		Instantiate(ControlPowerups.ins.freezeEffect, transform.position, Quaternion.identity);
		
		if (isDetached){
			// keep ref to velocities
		
			pausedVelocity=GetComponent<Rigidbody>().velocity;
			pausedAngularVelocity=GetComponent<Rigidbody>().angularVelocity;
			
			GetComponent<Rigidbody>().isKinematic=true;
			
			yield return new WaitForSeconds(15);
			
			GetComponent<Rigidbody>().isKinematic=false;
			
			GetComponent<Rigidbody>().velocity=pausedVelocity;
			GetComponent<Rigidbody>().angularVelocity=pausedAngularVelocity;
		
		}
	}
	
	
	public virtual void EnemyDeath(){
		EnemyDeath(true);
	}
	/// <summary>
	/// A false isPushing sets the explosion's power to zero, so the blast pushes no nearby enemies.
	/// </summary>
	public virtual void EnemyDeath(bool isPushing){
	
		isAlive=false;
		
		// stop lasers if any
		if (connectedLaser)
			Destroy(connectedLaser.gameObject);
		
		if (connectedLightning)
			Destroy(connectedLightning.gameObject);		
			
	
		FunctionsOfExplosion exp=(FunctionsOfExplosion) Instantiate(explosion,transform.position,Quaternion.identity).GetComponent( typeof(FunctionsOfExplosion));
		
		// remove push if killed by the station or a shield
		if (!isPushing)
			exp.power=0;
		
		Destroy(gameObject);
	}
	
	
	/// <summary>
	/// Enemies within 25 units of the origin are freed or have their homing restarted, then flung
	/// outward at 1.2 units per second with a random spin of magnitude 5.
	/// </summary>
	public virtual void ConfuseEnemy()
	{
		
		if ((transform.position.magnitude < 25)) {

			if (!isDetached)
				DetachFromGroup("explosion");
			else
				StartHoming();


			Vector3 dir = transform.position;
			dir.Normalize();
			GetComponent<Rigidbody>().velocity = dir * 1.2f;
			GetComponent<Rigidbody>().angularVelocity = UnityEngine.Random.onUnitSphere * 5;



		}
	}
	
	
	/// <summary>
	/// Only enemies that are not visible to any camera are destroyed.
	/// </summary>
	public virtual void GameOver(){
		
		// very good, enemies that are outside of a screen are destroyed
		if ( !GetComponent<Renderer>().isVisible){
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Uses the same maxLife times speed measure as AddHazardToGroup, added to a static total on
	/// GenerateEnemies.
	/// </summary>
	public virtual void SendHazard(){
		GenerateEnemies.hazardInGameObject+=maxLife*speed;
	}
	
	public virtual void Main(){
	}

}
