/*
 * Wanders an animal in local coordinates: P_Cat starts at MoveArea's local x and z, targets are
 * picked around MoveArea's local position, and MoveTarget and P_Cat are placed with localPosition.
 * Update applies gravity via the CharacterController. While grounded, it runs the four-second idle
 * timer, a Vitality-scaled retarget chance and a 0.4-unit arrival check. OnMove_Flag and
 * MoveTarget_MoveFlag hold the idle or committed-walk state. Distances compare local positions of
 * different transforms, so they match what is seen only when the objects share a parent.
 */
using UnityEngine;

public class AnimalMoveAI : MonoBehaviour {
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
	/// <summary>
	/// speed has no initializer, so it is 0 and the animal does not advance until it is set in the
	/// Inspector.
	/// </summary>
	public float speed;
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
		L_xlimit = MoveArea.transform.localScale.x / 2f;
		R_xlimit = -1f * (MoveArea.transform.localScale.x / 2f);
		F_zlimit = -1f * (MoveArea.transform.localScale.z / 2f);
		B_zlimit = MoveArea.transform.localScale.z / 2f;

		CatPos.x = MoveArea.transform.localPosition.x;
		CatPos.z = MoveArea.transform.localPosition.z;
		// CatPos.y is never assigned, so the animal's local y starts at 0.
		P_Cat.transform.localPosition = CatPos;
        
		RandPosition ();
		endPosition = Move_Pos;
		MoveTarget.transform.localPosition = endPosition;
      

		controller = P_Cat.GetComponentInChildren<CharacterController>();
		animator = P_Cat.GetComponentInChildren<Animator>();
	}

	void Update () {
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move (moveDirection* Time.deltaTime);

		if (controller.isGrounded) {
			MoveTarget.transform.localPosition = endPosition;

			c_state = UnityEngine.Random.Range (0, 10);
			if (OnMove_Flag == false) {
				animator.SetBool("Walk",false);

                IdleTime += Time.deltaTime;
				if (IdleTime > 4f) {
					IdleTime = 0;
		          
					float probability = 0.1f;
		            
					// probability is always 0.1, so only MoveTarget_MoveFlag decides.
					if (probability < 1 && MoveTarget_MoveFlag == false) {
						OnMove_Flag = true;
						RandPosition();
						endPosition = Move_Pos;
						MoveTarget.transform.localPosition = endPosition;                     

						// Beyond 0.8 the walk is committed and within 0.4 it is dropped. In
						// between, the animal moves without Walk set and can be retargeted.
						if (Vector3.Distance (P_Cat.transform.localPosition, endPosition) > 0.8f) {
							OnMove_Flag = true;
							MoveTarget_MoveFlag = true; 
							SpeedPattern();
						}
					
						if (Vector3.Distance (P_Cat.transform.localPosition, endPosition) < 0.4f) {
							OnMove_Flag = false;
							MoveTarget_MoveFlag = false;    
							animator.SetBool("Walk",false);
						}
					}

				}
			}


			if (OnMove_Flag == true) {
				// Vitality 50 draws from 0 to 100, so a retarget lands about once per 100 frames;
				// Vitality 2000 gives about once per 4000.
				float probability = UnityEngine.Random.Range (0f, Vitality * 2);
				if (probability < 1 && MoveTarget_MoveFlag == false) {
					RandPosition();
					endPosition = Move_Pos;
					MoveTarget.transform.localPosition = endPosition;
					SpeedPattern();
				}
                
				step = speed * Time.deltaTime;
				P_Cat.transform.localPosition = Vector3.MoveTowards (P_Cat.transform.localPosition, endPosition, step);
				
                Vector3 targetDir = endPosition - P_Cat.transform.localPosition;

                Quaternion newDir=Quaternion.LookRotation(targetDir);
				// Rotation is set in world space although the direction comes from local
				// positions.
				P_Cat.transform.rotation = newDir; 				
			}


			if(Vector3.Distance (P_Cat.transform.localPosition , endPosition) < 0.4f){
				MoveTarget_MoveFlag = false;
				OnMove_Flag = false;
				animator.SetBool("Walk",false);
			}
				
		}
	}

	private void RandPosition(){
		Move_Pos.x = UnityEngine.Random.Range(MoveArea.transform.localPosition.x+  R_xlimit, MoveArea.transform.localPosition.x+  L_xlimit);
		Move_Pos.z = UnityEngine.Random.Range(MoveArea.transform.localPosition.z+ F_zlimit, MoveArea.transform.localPosition.z+ B_zlimit);

		Move_Pos.y = P_Cat.transform.localPosition.y;
	}

	private void SpeedPattern(){

				// Clearing then setting the bool in one call leaves Walk true.
				animator.SetBool("Walk",false);
				animator.SetBool("Walk",true);

	}


}
