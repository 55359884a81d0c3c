/*
 * Flies a UFO in straight lines over the XZ plane. When it passes a bound, the velocity on that
 * axis is picked again so that it points back inside. Every 4.5 seconds it drops a bulletBall copy
 * at ground height, while fewer than three are counted. The count falls only through MinusSpider.
 */
using UnityEngine;
using System.Collections;

public class ufo_script : MonoBehaviour {
	public float speed;
	public float xMin, xMax, zMin, zMax;
	float zDirectionRandom, xDirectionRandom, minSpeed;
	int ufoHP=1;
	public GameObject bulletBall;
	int score;
	int scoreThreshold;
	int numberOfSpiders = 0;
	
	void Start ()
	{
		minSpeed = speed / 2.0f;
		StartCoroutine (Fire ());
		
		 // Starting velocities can be anywhere in ±speed, even near zero.
		 zDirectionRandom = Random.Range(-speed, speed);
		 xDirectionRandom = Random.Range(-speed, speed);
		numberOfSpiders = 0;
	}

	void Update()
	{
		transform.position += Vector3.forward * zDirectionRandom * Time.deltaTime;
		transform.position += Vector3.right * xDirectionRandom * Time.deltaTime;
		
		// Example: with speed 4, passing xMax picks a value from -4 to -2.
		if (transform.position.x > xMax)
			xDirectionRandom = Random.Range(-speed, -minSpeed);
		
		if (transform.position.x < xMin)
			xDirectionRandom = Random.Range(minSpeed, speed);
		
		if (transform.position.z > zMax)
			zDirectionRandom = Random.Range(-speed, -minSpeed);
		
		if (transform.position.z < zMin)
			zDirectionRandom = Random.Range(minSpeed, speed);
	}

	public void MinusSpider(){
		numberOfSpiders --;
	}

	IEnumerator Fire()
	{
		while(true)	
		{	
			yield return new WaitForSeconds(4.5f);	
			
			// Three is the cap. Once it is reached, new drops wait until MinusSpider lowers the
			// count.
			if (numberOfSpiders < 3) {
				numberOfSpiders ++;
				Instantiate (bulletBall, new Vector3 (transform.position.x, 0f, transform.position.z), bulletBall.transform.rotation);
			}
		}
	}
}
