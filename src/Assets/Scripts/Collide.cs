/*
 * Sorts physics collisions by a substring of the other rigidbody's name, tested in a fixed order
 * so the first match wins, and sets the matching flags. Exit clears only the rink, track, ball and
 * rail states; whip, grenade and land mine hits and collided_triggered stay set once raised.
 */
using UnityEngine;

public class collish : MonoBehaviour {
	
	public bool on_track;
	public bool on_rail;
	public bool collided;
	public bool collided_triggered;
	public Collision collision;
	public string collided_with = "";
	public int other_t;
	public int other_x;
	public int team;
	public int number;
	public bool hit_whip;
	public bool hit_grenade;
	public bool on_building;
	public bool builiding_trigger_reset = true;
	public bool hit_land_mine;
	public Vector3 collision_force = new Vector3 (0,0,0);

	#region 


	void OnCollisionEnter (Collision col) {

		// Contacts whose other collider has no rigidbody are ignored entirely.
		if (col.rigidbody != null) {

			collided_with =col.rigidbody.name;

			if(col.rigidbody.name.Contains("track")){
				on_track = true;
				
			}else if(col.rigidbody.name.Contains("ball")){

				// For a ball contact, other_t and other_x are copied from the other object's skatr
				// component, using its team and skater_number.
				skatr script = col.gameObject.GetComponent<skatr>();
				other_t = script.team;
				other_x = script.skater_number;

				collided = true;
				collided_triggered = true;
				collision = col;
				
				
				
			}else if(col.rigidbody.name.Contains("rail")){
				on_rail = true;
				
			}else if(col.rigidbody.name.Contains("wip")){
				
				hit_whip = true;
				
				
			}else if(col.rigidbody.name.Contains("grenade")){
				
				
				hit_grenade = true;
				
				
				
			}else if(col.rigidbody.name.Contains("rink")){
				on_building = true;
				builiding_trigger_reset=true;
			}else if(col.rigidbody.name.Contains("land_mine")){
				hit_land_mine=true;
			}

		}

	}
	
	void OnCollisionExit (Collision col) {
		if (col.rigidbody != null) {
			if(col.rigidbody.name.Contains("rink")){
				on_building = false;
				builiding_trigger_reset=true;
			}else if(col.rigidbody.name.Contains("track")){
				on_track = false;
			}else if(col.rigidbody.name.Contains("ball")){
				collided = false;
			}else if(col.rigidbody.name.Contains("rail")){
				on_rail = false;
			}
		}
	}
	
	
	#endregion
	
}
