/*
 * Spawns Fireball prefabs at an interval measured on ClockScript time rather than frame time.
 * Start turns Direction into a unit vector and raycasts to the nearest "Walls" collider, placing a
 * second spawn point 0.2 units short of the hit. FixedUpdate feeds each clock delta into a
 * countdown: forward time fires from the shooter, backward time fires from that far point. With
 * IDLE or no wall hit, HasOppositeSpawner stays false and nothing fires.
 */
using UnityEngine;

public class Shooter_script : MonoBehaviour
{
	[SerializeField] ClockScript Clock;
    [SerializeField] GameObject Fireball;
	[SerializeField] FireballDirection Direction = FireballDirection.DOWN;
	[SerializeField] float FireballSpeed = 10;
	[SerializeField] float Frequency = 1.0f;
		/// <summary>
		/// Starts at zero, so the first tick with a positive delta fires at once.
		/// </summary>
		float ShootCountdown;
		float LastFrameTime;

    // Start is called before the first frame update
    void Start()
    {
		LastFrameTime = Clock.GetTimeSinceStart();

		NormalSpawner = transform.position;
		Vector2 Dir = Vector2.zero;
		switch (Direction)
		{
		case FireballDirection.RIGHT:
			Dir = new Vector2(1.0f, 0.0f);
			break;
		case FireballDirection.LEFT:
			Dir = new Vector2(-1.0f, 0.0f);
			break;
		case FireballDirection.UP:
			Dir = new Vector2(0.0f, 1.0f);
			break;
		case FireballDirection.DOWN:
			Dir = new Vector2(0.0f, -1.0f);
			break;
		}
		if (Direction != FireballDirection.IDLE)
		{
			HasOppositeSpawner = true;
			RaycastHit2D Hit = Physics2D.Raycast(NormalSpawner, Dir, 1000.0f, LayerMask.GetMask("Walls"));
			if (Hit.collider == null)
			{
				HasOppositeSpawner = false;
				return;
			}
			Vector2 ToWall = Hit.point - NormalSpawner;
			float Length = ToWall.magnitude;
			ToWall.Normalize();
			// A wall hit 5 units away puts OppositeSpawner 4.8 units along Dir.
			OppositeSpawner = NormalSpawner + ToWall * (Length - 0.2f);
		}
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void FixedUpdate()
    {
		if (!HasOppositeSpawner)
		{
			return;
		}
		float ClockTime = Clock.GetTimeSinceStart();
		float Diff = ClockTime - LastFrameTime;
		LastFrameTime = ClockTime;
		ShootCountdown -= Diff;
		// A zero delta, as when the clock stands still, fires neither branch; with Frequency 1,
		// countdown 0.9 and Diff -0.3, the backward branch fires and leaves 0.2.
		if (ShootCountdown < 0.0f && Diff > 0.0f)
		{
			ShootCountdown += Frequency;
			Fireball_script fireball = Object.Instantiate(Fireball, NormalSpawner, Quaternion.identity).GetComponent<Fireball_script>();
			fireball.Direction = Direction;
			fireball.Speed = FireballSpeed;
		}
		else if (ShootCountdown > Frequency && Diff < 0.0f)
		{
			ShootCountdown -= Frequency;
			Fireball_script fireball = Object.Instantiate(Fireball, OppositeSpawner, Quaternion.identity).GetComponent<Fireball_script>();
			fireball.Direction = Direction;
			fireball.Speed = FireballSpeed;
		}
    }

	Vector2 NormalSpawner;
	Vector2 OppositeSpawner;
	bool HasOppositeSpawner;
}
