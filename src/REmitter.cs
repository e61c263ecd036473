/*
 * Plays a particle system in random bursts: it plays, stops, then becomes ready, and a check every
 * 1.5 s starts the next burst once it is ready.
 */
using UnityEngine;
using System.Collections;

public class REmitter : MonoBehaviour {
    ParticleSystem particles;
    bool isReady;
    public int minSec = 1;
    public int maxSec = 12;
    // Use this for initialization
    void Start () {
        particles = GetComponent<ParticleSystem>();
        StartCoroutine(Timer());
        InvokeRepeating("Holder", 0f, 1.5f);
	}
	
    IEnumerator Timer(){
        // Clearing isReady first keeps Holder from starting a second cycle over this one.
        isReady = false;
        particles.Play(true);
        // The integer Range excludes its maximum, so with 1 and 12 each wait lasts 1 to 11 whole
        // seconds.
        yield return new WaitForSeconds(Random.Range(minSec, maxSec));
        particles.Stop(true);
        yield return new WaitForSeconds(Random.Range(minSec, maxSec));
        isReady = true;
    }

    void Holder() {
        if(isReady){
            StartCoroutine(Timer());
        }
    }
}
