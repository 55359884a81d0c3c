/*
 * Drives the player robot and tracks its hit points and score. Keyboard axes are read each physics
 * step, and the joystick's event moves or turns the robot whenever it fires. Lasers come from the
 * space key or the on-screen button, and both go through the same half-second cooldown. Hit points
 * fall through TakeDamage and score rises through UpdateScore. FixedUpdate checks both every step,
 * shows smoke as damage grows, and reports a win or loss to Game once.
 */
using UnityEngine;
using System.Collections;

public class player_control : MonoBehaviour {
	public float speed = 3.0f;
	public GameObject laser;
	private bool reloadLaser;
	public GameObject smoke1;
	public GameObject smoke2;
	private bool smoke1On;
	private bool smoke2On;
	private CNJoystick joystick; 
	public int robotHP=10;
	public tk2dTextMesh score;
	private int scoreInt = 0;
	private int scoreThreshold;
	bool gameOver;

	public MButton attack_button;

    void Start()
    {
        // The target grows by three per level: level 0 needs 3 points and level 2 needs 3*2+3 = 9.
        scoreThreshold = MApplication.instance.currentLevel * 3 + 3;

        score.text = "Score:" + scoreInt + "/" + scoreThreshold;
        joystick = GameObject.Find("Joystick2").GetComponent<CNJoystick>();
        if (joystick != null)
        {
            joystick.JoystickMovedEvent += JoystickMove;
            Debug.Log("joystick is not a zero");
        }
        if (attack_button != null)
        {
            Debug.Log("1");
            GameObject.Find("attack_button").GetComponent<MButton>().onClick = a => {   attack(); };
        }
    }

	void FixedUpdate () 
	{		
		if (Input.GetAxisRaw ("Horizontal") !=0) 
		{
			animation.Play ("Armature|wolk");
			// Turns the axis value in degrees per physics step, not scaled by time, so the turn rate
			// follows the fixed step rate.
			transform.RotateAround (transform.position, Vector3.up, Input.GetAxisRaw ("Horizontal"));
		}	

		// A positive vertical input moves against transform.forward, and a negative one moves
		// along it.
		if (Input.GetAxisRaw ("Vertical") > 0)
		{
			transform.position -= transform.forward * speed * Time.deltaTime;
			animation.Play ("Armature|wolk");
		}

		if (Input.GetAxisRaw ("Vertical") < 0)
		{
            transform.position += transform.forward * speed * Time.deltaTime;
            animation.Play("Armature|wolk");
		}

        // The gameOver flag makes this report run once. Disabling the object then stops further
        // updates.
        if (robotHP<=0 && !gameOver)
		{
            gameOver = true;
            GameObject.Find("UICamera").GetComponent<Game>().Complete(false, 3);
			gameObject.SetActive(false);
		}

		// Each smoke object is switched on only once, at 6 HP and at 3 HP. A single step can turn
		// on both if HP is already 3 or lower.
		if (robotHP <= 6 && !smoke1On)
		{
			smoke1.SetActive(true);
			smoke1On = true;
		}

		if (robotHP <= 3 && !smoke2On)
		{
			smoke2.SetActive(true);
			smoke2On = true;
		}

		if (scoreInt >= scoreThreshold && !gameOver) 
		{
            gameOver = true;
            GameObject.Find("UICamera").GetComponent<Game>().Complete(true, 3);
            // Raising HP after a win keeps later hits from reaching the zero-HP branch.
            robotHP = 99999;
		}
		
	}
	void Update ()
	{
		if (Input.GetKeyDown ("space")) 
		{
			// The flag is cleared only by Fire, 0.5 s after the shot, so the key and attack()
			// share one cooldown.
			if (reloadLaser == false) {
				reloadLaser = true;
				animation.Play("Armature|fire");
				StartCoroutine (Fire ());
			}
        }
	}
    void attack()
    {
        if (reloadLaser == false)
        {
            reloadLaser = true;
            animation.Play("Armature|fire");
            StartCoroutine(Fire());
        }
    }
    /// <summary>
    /// Each joystick axis acts only beyond ±0.5. It turns at 60 degrees per second or moves at
    /// speed, scaled by the frame's deltaTime.
    /// </summary>
    void JoystickMove(Vector3 dir)
	{
		if (dir.x >0.5f)
		{
			animation.Play ("Armature|wolk");
			transform.RotateAround (transform.position, Vector3.up, 60 * Time.deltaTime);
		}	
		if (dir.x <-0.5f)
		{
			animation.Play ("Armature|wolk");
			transform.RotateAround (transform.position, Vector3.up, -60 * Time.deltaTime);
		}
		
		if (dir.y >0.5f)
		{
            transform.position -= transform.forward * speed * Time.deltaTime;
            animation.Play("Armature|wolk");
        }
		if (dir.y<-0.5f)
		{
            transform.position += transform.forward * speed * Time.deltaTime;
            animation.Play("Armature|wolk");
        }
	}

    IEnumerator Fire()
    {
        // The rotation is set on the laser object itself before copying, so each copy gets pitch
        // 90 plus the robot's yaw and roll.
        laser.transform.rotation = transform.rotation;
        laser.transform.eulerAngles = new Vector3(90f, transform.eulerAngles.y, transform.eulerAngles.z);
        Instantiate(laser, transform.position, laser.transform.rotation);
        yield return new WaitForSeconds(0.5f);
        reloadLaser = false;
    }

    public void TakeDamage()
	{
		// HP has no lower bound here. FixedUpdate treats any value of 0 or below as a loss.
		robotHP--;
	}
	
	public void UpdateScore()
	{
		scoreInt += 1;
		score.text = "Score:" + scoreInt + "/" + scoreThreshold;
	}
}
