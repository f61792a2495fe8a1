/*
 * Plays successive clips from Audio/Dado on each collision, holding at the last clip once it is
 * reached.
 */
using UnityEngine;

public class DiceScript : MonoBehaviour {
	AudioSource aSource;
	public Object[] clip;
	int counter = 0;
	
	void Start () {
		aSource = gameObject.AddComponent<AudioSource>();
		clip = Resources.LoadAll( "Audio/Dado", typeof(AudioClip));
	}
	
	void OnCollisionEnter ( Collision other )
	{
		aSource.PlayOneShot((AudioClip)clip[counter], 1F);
		
		if(counter < clip.Length - 1){
			counter++;
		}
	}
	
	public void PonerACero(){
		// Integer Range excludes the maximum, so this picks 0, 1 or 2.
		counter = Random.Range(0, 3);
	}
}
