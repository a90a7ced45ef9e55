/*
 * Coroutines that wait out delay, storing delayStartTime when they wait, before calling
 * BeginTween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class iTween : MonoBehaviour {

	private IEnumerator ResumeAfterDelay() {
		delayStartTime = Time.time;
		yield return new WaitForSeconds(delay);
		// Begins only if waitingForResume is still set, clearing it first.
		if (waitingForResume){
			waitingForResume = false;
			BeginTween();
		}
	}

	private IEnumerator TweenDelay() {
		if (delay > 0){
			delayStartTime = Time.time;
			yield return new WaitForSeconds(delay);
		}
		restarted = true;
		BeginTween();
	}

	IEnumerator DelayedStart() {
		if (delay > 0){
			// TweenDelay itself calls BeginTween.
			yield return StartCoroutine("TweenDelay");
		}else{
			BeginTween();
		}
	}
}
