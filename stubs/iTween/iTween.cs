// Stands in for the rest of iTween (the tweening library); the game's part of the class is src/iTween.cs.
// A tween is an iTween component on its target: it waits its delay (the src coroutines), then runs for
// its time in Update and removes itself. The game uses ShakePosition, Stop and SetSpeed.
using System;
using System.Collections;
using UnityEngine;

public partial class iTween : MonoBehaviour
{
	/// <summary>The easing curves of iTween that the game names (a shake does not ease).</summary>
	public enum EaseType
	{
		easeInOutQuad
	}

	/// <summary>Seconds to wait before the tween begins (what is left of it after a pause).</summary>
	public float delay;
	/// <summary>Seconds that the tween runs.</summary>
	public float time = 1f;
	/// <summary>Whether the tween moves the local position (else the world position).</summary>
	public bool isLocal;
	/// <summary>Whether the tween has begun and not ended.</summary>
	public bool isRunning;
	/// <summary>Whether the tween was switched off while waiting for its delay.</summary>
	public bool isPaused;
	/// <summary>How fast the tween runs: 1 normal, 0.1 a tenth (SetSpeed).</summary>
	public float speed = 1f;
	/// <summary>How far the percentage of the run has come (0..1).</summary>
	public float percentage;

	float delayStartTime;    // when the delay wait began
	bool waitingForResume;   // a paused delay is being waited out again (ResumeAfterDelay)
	bool restarted;          // the tween began after its delay had been waited out (TweenDelay)
	bool started;            // Start has run: the delay is being waited
	bool begun;              // BeginTween has run: a tween begins once
	float runningTime;
	Hashtable tweenArguments;
	Vector3 startPosition;   // the shake moves around this point and ends on it
	Vector3 amount;          // the largest shake offset on each axis
	bool hasStartPosition;

	/// <summary>
	/// Shakes the target around its position: each frame it is put at a random offset of up to `amount`
	/// on each axis, shrinking to nothing over `time` seconds, where it is back at its start. Arguments
	/// (names in any case): amount (Vector3), time (seconds, default 1), delay (seconds, default 0),
	/// islocal (bool, default false: world position), easetype (a shake does not ease).
	/// </summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry entry in args)
		{
			clean[entry.Key.ToString().ToLower()] = entry.Value;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.tweenArguments = clean;
		if (clean.Contains("amount")) tween.amount = (Vector3)clean["amount"];
		if (clean.Contains("time")) tween.time = Convert.ToSingle(clean["time"]);
		if (clean.Contains("delay")) tween.delay = Convert.ToSingle(clean["delay"]);
		if (clean.Contains("islocal")) tween.isLocal = (bool)clean["islocal"];
	}

	/// <summary>Stops every tween on the target and removes it, leaving the target where it is.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween item in target.GetComponents<iTween>())
		{
			item.Dispose();
		}
	}

	/// <summary>Sets how fast the tweens on the target run: 1 is normal speed, 0.1 a tenth of it.</summary>
	public static void SetSpeed(GameObject target, float speed)
	{
		foreach (iTween item in target.GetComponents<iTween>())
		{
			item.speed = speed;
		}
	}

	void Start()
	{
		started = true;
		StartCoroutine(DelayedStart());
	}

	void Update()
	{
		if (!isRunning) return;
		if (percentage < 1f)
		{
			ApplyShake();
			runningTime += Time.deltaTime * speed;
			percentage = time > 0f ? runningTime / time : 1f;
		}
		else
		{
			isRunning = false;
			percentage = 1f;
			ApplyShake();
			Dispose();
		}
	}

	void OnDisable()
	{
		// Switched off while waiting for the delay: keep what is left of it, to be waited again when
		// switched on.
		if (!started || begun || isPaused || delay <= 0f) return;
		delay -= Time.time - delayStartTime;
		waitingForResume = false;
		StopAllCoroutines();
		isPaused = true;
	}

	void OnEnable()
	{
		if (!isPaused) return;
		isPaused = false;
		if (delay > 0f)
		{
			waitingForResume = true;
			StartCoroutine(ResumeAfterDelay());
		}
		else
		{
			BeginTween();
		}
	}

	void BeginTween()
	{
		if (begun) return;
		begun = true;
		if (!ConflictCheck()) return;
		if (!hasStartPosition)
		{
			startPosition = isLocal ? transform.localPosition : transform.position;
		}
		runningTime = 0f;
		percentage = 0f;
		isRunning = true;
	}

	/// <summary>
	/// As iTween does with a second shake on the same object: an identical one already running goes on and
	/// this one is dropped (false); otherwise the running one ends and this one shakes around its start.
	/// </summary>
	bool ConflictCheck()
	{
		foreach (iTween item in GetComponents<iTween>())
		{
			if (item == this || !item.isRunning) continue;
			if (SameArguments(item.tweenArguments, tweenArguments))
			{
				Dispose();
				return false;
			}
			startPosition = item.startPosition;
			hasStartPosition = true;
			item.Dispose();
		}
		return true;
	}

	static bool SameArguments(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry entry in b)
		{
			if (!a.Contains(entry.Key) || !Equals(a[entry.Key], entry.Value)) return false;
		}
		return true;
	}

	void ApplyShake()
	{
		float diminishing = 1f - percentage;
		Vector3 offset = new Vector3(
			UnityEngine.Random.Range(-amount.x * diminishing, amount.x * diminishing),
			UnityEngine.Random.Range(-amount.y * diminishing, amount.y * diminishing),
			UnityEngine.Random.Range(-amount.z * diminishing, amount.z * diminishing));
		if (isLocal)
		{
			transform.localPosition = startPosition + offset;
		}
		else
		{
			transform.position = startPosition + offset;
		}
	}

	void Dispose()
	{
		isRunning = false;
		Destroy(this);
	}
}
