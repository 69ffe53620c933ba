using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Effects;
using Xunit;

// Components for scenes that are not in this code, hosted on the engine stand-in as Unity would.
public class SceneComponentTests
{
	/// <summary>
	/// The path's children are the waypoints. Starting at index 0 here means the camera is already
	/// moving before the first frame.
	/// </summary>
	static CameraWaypoint Camera(Transform path, bool loop)
	{
		var cam = new GameObject("Camera").AddComponent<CameraWaypoint>();
		cam.camWaypoint = new[] { path };
		cam.loop = loop;
		cam.StartMoveOnWayPoint(0);
		return cam;
	}

	[Fact]
	public void TheCameraStopsAtItsLastWaypointOrLoopsBackToTheFirst()
	{
		Host.Reset();
		var path = new GameObject("Path");
		foreach (float z in new[] { 5f, 10f })
		{
			var point = new GameObject("Point");
			point.transform.parent = path.transform;
			point.transform.localPosition = new Vector3(0, 0, z);
		}
		var stopping = Camera(path.transform, false);
		var looping = Camera(path.transform, true);
		// Both cameras leave the origin for z 5 and then z 10. After 2.5 s the stopping one has
		// halted at the last waypoint, while the looping one is back below z 7.
		Host.Run(2.5f);
		Assert.False(stopping.enabled);
		Assert.InRange(stopping.transform.position.z, 9f, 10f);
		Assert.True(looping.enabled);
		Assert.True(looping.transform.position.z < 7);
		// A new path starts from its first waypoint, even after the last one stopped the camera.
		stopping.StartMoveOnWayPoint(0);
		Host.Run(0.25f);
		Assert.True(stopping.transform.position.z < 9);
		Host.Run(2);
		Assert.False(stopping.enabled);
		Assert.InRange(stopping.transform.position.z, 9f, 10f);
	}

	[Fact]
	public void ALightFollowsItsTargetAndAnObjectRotatesOnlyWhenAllowed()
	{
		Host.Reset();
		var target = new GameObject("Target");
		target.transform.position = new Vector3(0, 0, 5);
		var look = new GameObject("Light").AddComponent<CamLookAt>();
		// The light is disabled before its target is set. It is still expected to face the target
		// after a second and to follow it one frame after the target moves.
		look.enabled = false;
		look.SetTarget(target.transform);
		var turning = new GameObject("Turning").AddComponent<RotateObject>();
		var still = new GameObject("Still").AddComponent<RotateObject>();
		// Both objects share a rotation, but only the one with allowRotate set turns, reaching a
		// yaw of 90 after one second.
		turning.rotation = still.rotation = new Vector3(0, 90, 0);
		turning.allowRotate = true;
		Host.Run(1);
		Assert.Equal(1f, look.transform.forward.z, 3);
		Assert.Equal(90f, turning.transform.eulerAngles.y, 3);
		Assert.Equal(0f, still.transform.eulerAngles.y);
		target.transform.position = new Vector3(5, 0, 0);
		Host.Frame();
		Assert.Equal(1f, look.transform.forward.x, 3);
	}

	[Fact]
	public void AKeptSoundManagerOutlivesALoadAndPlaysClearsAndSilences()
	{
		Host.Reset();
		var keeper = new GameObject("Sound");
		var source = keeper.AddComponent<AudioSource>();
		var sound = keeper.AddComponent<SoundManager>();
		keeper.AddComponent<DontDestroyOnLoadC>();
		var other = new GameObject("Other");
		Host.Frame();
		// DontDestroyOnLoadC keeps the keeper and its sound manager through the load, while Other
		// is destroyed. Assert.False works here because destroyed Unity objects compare false.
		Application.LoadLevel("Elsewhere");
		Assert.True(sound);
		Assert.False(other);
		var music = new AudioClip { name = "Music" };
		sound.PlayMusic(music);
		Assert.Same(music, source.clip);
		Assert.True(source.loop && source.isPlaying);
		// PlaySound prints a line naming the object and the clip, and it leaves the music clip on
		// the source.
		Assert.Contains("Sound sounds Music", Play.Heard(() => sound.PlaySound(music, 1f)));
		Assert.Same(music, source.clip);
		sound.ClearAudioSource();
		Assert.Null(source.clip);
		Assert.False(source.loop || source.isPlaying);
		sound.PlayMusic(music, false);
		Assert.False(source.loop);
		sound.PlayNothing();
		Assert.Null(source.clip);
		Assert.False(source.isPlaying);
	}
}

public class EffectTests
{
	static Rigidbody Body(string name, Vector3 at)
	{
		var body = new GameObject(name);
		body.transform.position = at;
		body.AddComponent<Collider>();
		return body.AddComponent<Rigidbody>();
	}

	[Fact]
	public void AnExplosionPushesEachBodyInItsScaledReachOnceAfterAFrame()
	{
		Host.Reset();
		var near = Body("Near", new Vector3(0, 0, 5));
		// A second collider on Near checks that a body is pushed once, not once per collider.
		near.gameObject.AddComponent<Collider>();
		var far = Body("Far", new Vector3(0, 0, 25));
		var blast = new GameObject("Blast");
		blast.AddComponent<ParticleSystemMultiplier>().multiplier = 2;
		blast.AddComponent<ExplosionPhysicsForce>();
		// Nothing moves on the first frame. Far, at z 25, lies outside the 20 unit reach.
		Host.Frame();
		Assert.Equal(0f, near.velocity.magnitude);
		Host.Frame();
		// Force 4 x 2 at a quarter of the 20 unit reach: 6, away from a point 2 units below.
		Assert.Equal(6f, near.velocity.magnitude, 3);
		Assert.True(near.velocity.y > 0);
		Assert.Equal(0f, far.velocity.magnitude);
	}

	[Fact]
	public void AFireFlickersUntilPutOutAndItsSystemsStopEmitting()
	{
		Host.Reset();
		var fire = new GameObject("Fire");
		var light = fire.AddComponent<Light>();
		var flicker = fire.AddComponent<FireLight>();
		var flames = new GameObject("Flames");
		flames.transform.parent = fire.transform;
		var system = flames.AddComponent<ParticleSystem>();
		var extinguishable = fire.AddComponent<ExtinguishableParticleSystem>();
		var seen = new HashSet<float>();
		// Over 64 frames the light stays within 0 to 2 and the object bobs within 0.5 to 1.5. More
		// than 10 distinct intensities must appear.
		for (int i = 0; i < 64; i++)
		{
			Host.Frame();
			seen.Add(light.intensity);
			Assert.InRange(light.intensity, 0f, 2f);
			Assert.InRange(fire.transform.localPosition.y, 0.5f, 1.5f);
		}
		Assert.True(seen.Count > 10);
		flicker.Extinguish();
		extinguishable.Extinguish();
		// After both Extinguish calls the light turns off with its intensity frozen. The child
		// system stops emitting, although the extinguisher sits on the parent.
		float last = light.intensity;
		Host.Run(1);
		Assert.False(light.enabled);
		Assert.Equal(last, light.intensity);
		Assert.False(system.emission.enabled);
	}

	[Fact]
	public void AMultiplierScalesItsSystemsAndSmokePlaysOneOfItsSounds()
	{
		Host.Reset();
		var smoke = new GameObject("Smoke");
		var system = smoke.AddComponent<ParticleSystem>();
		smoke.AddComponent<ParticleSystemMultiplier>().multiplier = 3;
		var source = smoke.AddComponent<AudioSource>();
		var clips = new[] { new AudioClip { name = "Hiss" }, new AudioClip { name = "Fizz" } };
		smoke.AddComponent<SmokeParticles>().extinguishSounds = clips;
		// One frame applies the multiplier. The source must be playing one of the two extinguish
		// clips.
		Host.Frame();
		Assert.Equal(3f, system.startSize);
		Assert.Equal(15f, system.startSpeed);
		Assert.Equal(10f, system.startLifetime);
		Assert.Contains(source.clip, clips);
		Assert.True(source.isPlaying);
	}
}
