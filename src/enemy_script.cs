/*
 * Makes an enemy that, two seconds after Start, chases the object named "Player" with a
 * NavMeshAgent, attacks when closer than 2 units, and dies after spiderHP trigger hits, scoring
 * once.
 */
using UnityEngine;

public class enemy_script : MonoBehaviour {
	private NavMeshAgent agent;
	private GameObject player;
	public float speed = 2;
	private bool attack;
	private bool go;
	public int spiderHP = 3;
	private bool spiderAlive = true;
	
	private GameObject ufo;
	// Use this for initialization
	void Start () {
		agent = gameObject.GetComponent<NavMeshAgent>();
		player = GameObject.Find("Player");
		ufo = GameObject.Find("ufo");
		Invoke("Wait",2);
	}
	
	// Update is called once per frame
	void Update () {
		if(spiderHP > 0){
			if(go){
			agent.SetDestination(player.transform.position);
			}
			float distance = Vector3.Distance(transform.position, player.transform.position);
			
			// The attack flag stops a new Invoke from being queued until Attack clears it one
			// second later.
			if(attack == false && distance < 2){
				attack = true;
				Invoke("Attack",1);
			}
			if(attack){
				animation.Play("hit1");
			}
			if(attack == false){
				animation.Play("run");
			}
		}
	}
	
	void OnTriggerEnter(Collider other){
			// Any collider entering the trigger is destroyed and costs one HP.
			Destroy(other.gameObject);
			spiderHP -= 1;
			if(spiderHP <= 0){
			Destroy(gameObject,1);
			animation.Play("death1");
			// Hits during the one-second destroy delay still reach here, so spiderAlive keeps the
			// score and ufo updates to one.
			if(spiderAlive == true){
			player.GetComponent<player_control>().UpdateScore();
			spiderAlive = false;
			ufo.GetComponent<ufo_script>().MinusSpider();
			}}
	}
	
	void Attack(){
		if(spiderHP > 0 && Vector3.Distance(transform.position, player.transform.position) < 2)
		player.GetComponent<player_control>().TakeDamage();
		attack = false;
	}
	
	void Wait(){
		go = true;
	}
}
