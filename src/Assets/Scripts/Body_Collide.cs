/*
 * Records trigger contacts with colliders whose name contains "b_col", copying the other object's
 * team and number and setting the collided flags; exit clears collided but leaves
 * collided_triggered set.
 */
using UnityEngine;

public class body_collish : MonoBehaviour {

	public bool on_track;
	public bool on_rail;
	public bool collided;
	public bool collided_triggered;
	public Collider collision;
	public string body_child_collish_name = "";
	public int other_t;
	public int other_x;
	public int team;
	public int number;
	public Vector3 collision_force = new Vector3 (0,0,0);

	#region 


	void OnTriggerEnter (Collider col) {
		if(col.name.Contains("b_col")){




			// Each new contact overwrites other_t and other_x from any earlier one.
			body_collish col_script = col.gameObject.GetComponent<body_collish>();
			other_t = col_script.team;
			other_x = col_script.number;

			collided = true;
			collided_triggered = true;
			collision = col;



		}

	}
	
	void OnTriggerExit (Collider col) {
		if(col.name.Contains("b_col")){
			collided = false;
		}
	}


	#endregion





}
