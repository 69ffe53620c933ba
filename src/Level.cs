/*
 * Per-level settings that GameManager reads from the active level object: the animation steps,
 * which sequences to play and their durations in seconds, the music track, the rivals, and the
 * difficulty and playerPower used for scoring.
 */
using UnityEngine;

public class Level : MonoBehaviour {
	
public string[] animationSequence;
public SequenceToPlay sequenceToPlay;

public AudioClip levelAudioTrack;
public LevelDuration duration;
public GameObject[] rival;
public float difficulty = 1f;
public float playerPower = 20f;

[System.Serializable]
public class LevelDuration
{
	public float sequence1Duration = 30f;
	public float sequence2Duration = 20f;
	public float sequence3Duration = 10f;
}

[System.Serializable]
public class SequenceToPlay
{
	public bool matchComboSequence = true;
	public bool randomButtonSequence = true;
	public bool swipeSequence = true;
}
	
}
