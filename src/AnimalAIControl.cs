/*
 * Wanders an animal inside MoveArea in world space: it picks random points in the area, walks
 * P_Cat toward them, and the Animator's Walk bool follows. Update applies gravity through the
 * CharacterController. While the controller is grounded, Update also runs a four-second idle
 * timer, a per-frame retarget chance and an arrival check. OnMove_Flag and MoveTarget_MoveFlag
 * both false mean idle; both true mean walking to a committed target.
 */
using UnityEngine;

public class AnimalAIControl : MonoBehaviour {
	[Header("Base Object")]
	public GameObject P_Cat;
	public GameObject MoveTarget;
	public GameObject MoveArea;
	private CharacterController controller;
	private Animator animator;
	private Vector3 cat_init_pos;

	[Header("Move Area")]
	public float L_xlimit = 1.5f;
	public float R_xlimit = -1.5f;
	public float F_zlimit = -2;
	public float B_zlimit = 2;

	[Header("Vit=50 Peppy  Vit=2000 Meek")]
	public float Vitality = 50f;
	public Vector3 Move_Pos = Vector3.zero;
	public float gravity = 20;
	public float speed = 1f;
	public Vector3 endPosition = Vector3.zero;

	[Header("for animeter Status")]
	public int c_state;

	[Header("Flag")]
	public bool OnMove_Flag;
	public bool MoveTarget_MoveFlag;
	public bool OnAttack_Flag;
	private Vector3 moveDirection = Vector3.zero;

	public float step;
	private Vector3 CatPos;
	public Vector3 EZAHYOU;
	float IdleTime;	
	// Use this for initialization
	void Start () {
		// Half the area's scale per axis: scale 3 by 4 gives x limits of ±1.5 and z limits of ±2,
		// replacing the Inspector values.
		L_xlimit = MoveArea.transform.localScale.x / 2f;
		R_xlimit = -1f * (MoveArea.transform.localScale.x / 2f);
		F_zlimit = -1f * (MoveArea.transform.localScale.z / 2f);
		B_zlimit = MoveArea.transform.localScale.z / 2f;

		CatPos.x = MoveArea.transform.position.x;
		CatPos.z = MoveArea.transform.position.z;
        
		RandPosition ();
		endPosition = Move_Pos;
		MoveTarget.transform.position = endPosition;
      

		controller = P_Cat.GetComponentInChildren<CharacterController>();
		animator = P_Cat.GetComponentInChildren<Animator>();
	}

	void Update () {
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move (moveDirection* Time.deltaTime);

		if (controller.isGrounded) {
			MoveTarget.transform.position = endPosition;

			c_state = UnityEngine.Random.Range (0, 10);
			if (OnMove_Flag == false) {
				animator.SetBool("Walk",false);

                IdleTime += Time.deltaTime;
				if (IdleTime > 4f) {
					IdleTime = 0;
		          
					float probability = 0.1f;
		            
					// probability is always 0.1, so this reduces to checking that
					// MoveTarget_MoveFlag is false.
					if (probability < 1 && MoveTarget_MoveFlag == false) {
						OnMove_Flag = true;
						RandPosition();
						endPosition = Move_Pos;
						MoveTarget.transform.position = endPosition;                     

						// A target farther than 0.8 commits the walk and starts Walk. Between 0.4
						// and 0.8 the animal still moves but uncommitted, so the branch below may
						// retarget it.
						if (Vector3.Distance (P_Cat.transform.position, endPosition) > 0.8f) {
							OnMove_Flag = true;
							MoveTarget_MoveFlag = true; 
							SpeedPattern();
						}
					
						if (Vector3.Distance (P_Cat.transform.position, endPosition) < 0.4f) {
							OnMove_Flag = false;
							MoveTarget_MoveFlag = false;    
							animator.SetBool("Walk",false);
						}
					}

				}
			}


			if (OnMove_Flag == true) {
				// About one retarget chance in 2 × Vitality per frame, for uncommitted walks only:
				// Vitality 50 draws from 0 to 100, so roughly once per 100 frames.
				float probability = UnityEngine.Random.Range (0f, Vitality * 2);
				if (probability < 1 && MoveTarget_MoveFlag == false) {
					RandPosition();
					endPosition = Move_Pos;
					MoveTarget.transform.position = endPosition;
					SpeedPattern();
				}
                
				// Moves the transform directly, not through the controller.
				step = speed * Time.deltaTime;
				P_Cat.transform.position = Vector3.MoveTowards (P_Cat.transform.position, endPosition, step);
				
                Vector3 targetDir = endPosition - P_Cat.transform.position;

                Quaternion newDir=Quaternion.LookRotation(targetDir);
				P_Cat.transform.rotation = newDir; 				
			}


			if(Vector3.Distance (P_Cat.transform.position , endPosition) < 0.4f){
				MoveTarget_MoveFlag = false;
				OnMove_Flag = false;
				animator.SetBool("Walk",false);
			}
				
		}
	}

	private void RandPosition(){
		// With MoveArea at x 2 and limits of ±1.5, x falls between 0.5 and 3.5; y keeps the
		// animal's height so walks stay level.
		Move_Pos.x = UnityEngine.Random.Range(MoveArea.transform.position.x+  R_xlimit, MoveArea.transform.position.x+  L_xlimit);
		Move_Pos.z = UnityEngine.Random.Range(MoveArea.transform.position.z+ F_zlimit, MoveArea.transform.position.z+ B_zlimit);

		Move_Pos.y = P_Cat.transform.position.y;
	}

	private void SpeedPattern(){

				animator.SetBool("Walk",true);

	}


}
