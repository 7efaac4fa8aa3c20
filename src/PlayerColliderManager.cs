/*
 * Reshapes two box colliders, one on the parent object and one on this child object, to fit the
 * pose named by an animation id, and passes this child's trigger hits up to the parent. Start
 * looks up CollisionHandlerPlayer and AnimManagerPlayer on the parent, hands this component to
 * AnimManagerPlayer.RegisterPartialCollider, and caches both BoxColliders. It must run before any
 * ChangeMeasure call, because ChangeMeasure writes to those cached colliders. ChangeMeasure picks
 * a hard-coded size and centre for each collider, writes them into four working vectors held as
 * fields, and applies them. Because those vectors persist between calls, an id with no matching
 * case reapplies the last shape.
 */
using UnityEngine;

/// <summary>
/// Must sit on a child of the player object, since Start reads every component and the outer
/// collider through transform.parent.
/// </summary>
public class PlayerColliderManager : MonoBehaviour {

	//グライド(左巻き)
	private float PLAYER_GLIDE_SIZE_L_1_X_1=10.8f;//長方形BoxCollider1のサイズ1
	/// <summary>
	/// ChangeMeasure reads fields ending in _1 only for the parent's collider. Entry n of each L or
	/// R table goes with ANIM_GLIDE_L_n or ANIM_GLIDE_R_n.
	/// </summary>
	private float PLAYER_GLIDE_SIZE_L_1_Y_1=8.6f;//長方形BoxCollider1のサイズ2
	private float PLAYER_GLIDE_SIZE_L_2_X_1=10.9f;//前者同
	private float PLAYER_GLIDE_SIZE_L_2_Y_1=8.62f;//前者同
	private float PLAYER_GLIDE_SIZE_L_3_X_1=11.22f;//前者同
	private float PLAYER_GLIDE_SIZE_L_3_Y_1=8.512f;//前者同
	private float PLAYER_GLIDE_SIZE_L_4_X_1=11.08f;//前者同
	private float PLAYER_GLIDE_SIZE_L_4_Y_1=9.18f;//前者同
	private float PLAYER_GLIDE_SIZE_L_5_X_1=10.71f;//前者同
	private float PLAYER_GLIDE_SIZE_L_5_Y_1=8.62f;//前者同

	//グライド(右巻き)
	private float PLAYER_GLIDE_SIZE_R_1_X_1=10.6f;//長方形BoxCollider2のサイズ1
	private float PLAYER_GLIDE_SIZE_R_1_Y_1=8.54f;//長方形BoxCollider2のサイズ2
	private float PLAYER_GLIDE_SIZE_R_2_X_1=11.03f;//前者同
	private float PLAYER_GLIDE_SIZE_R_2_Y_1=8.32f;//前者同
	private float PLAYER_GLIDE_SIZE_R_3_X_1=12.47f;//前者同
	private float PLAYER_GLIDE_SIZE_R_3_Y_1=8.6f;//前者同
	private float PLAYER_GLIDE_SIZE_R_4_X_1=10.95f;//前者同
	private float PLAYER_GLIDE_SIZE_R_4_Y_1=8.25f;//前者同
	private float PLAYER_GLIDE_SIZE_R_5_X_1=11.86f;//前者同
	private float PLAYER_GLIDE_SIZE_R_5_Y_1=8.16f;//前者同

	//グライド(左向き)
	private float PLAYER_GLIDE_CENTER_L_1_X_1=-1.57f;//長方形BoxColliderの中心点x軸
	/// <summary>
	/// Centres are BoxCollider.center values, so they are in the parent object's local space and
	/// offset the box from that object's pivot, not from the world origin.
	/// </summary>
	private float PLAYER_GLIDE_CENTER_L_1_Y_1=-3.44f;//長方形BoxColliderの中心点y軸
	private float PLAYER_GLIDE_CENTER_L_2_X_1=-1.78f;//前者同
	private float PLAYER_GLIDE_CENTER_L_2_Y_1=-3.4f;//前者同
	private float PLAYER_GLIDE_CENTER_L_3_X_1=-2.1f;//前者同
	private float PLAYER_GLIDE_CENTER_L_3_Y_1=-3.3f;//前者同
	private float PLAYER_GLIDE_CENTER_L_4_X_1=-2.27f;//前者同
	private float PLAYER_GLIDE_CENTER_L_4_Y_1=-3.08f;//前者同
	private float PLAYER_GLIDE_CENTER_L_5_X_1=-2.27f;//前者同
	private float PLAYER_GLIDE_CENTER_L_5_Y_1=-3.04f;//前者同

	//グライド(右向き)
	private float PLAYER_GLIDE_CENTER_R_1_X_1=1.6f;//長方形BoxColliderの中心点x軸
	private float PLAYER_GLIDE_CENTER_R_1_Y_1=-3.48f;//長方形BoxColliderの中心点y軸
	private float PLAYER_GLIDE_CENTER_R_2_X_1=1.8f;//前者同
	private float PLAYER_GLIDE_CENTER_R_2_Y_1=-3.5f;//前者同
	private float PLAYER_GLIDE_CENTER_R_3_X_1=1.3f;//前者同
	private float PLAYER_GLIDE_CENTER_R_3_Y_1=-3.5f;//前者同
	private float PLAYER_GLIDE_CENTER_R_4_X_1=2.35f;//前者同
	private float PLAYER_GLIDE_CENTER_R_4_Y_1=-3.51f;//前者同
	private float PLAYER_GLIDE_CENTER_R_5_X_1=1.45f;//前者同
	private float PLAYER_GLIDE_CENTER_R_5_Y_1=-3.05f;//前者同

	//地上(ダスト含む)
	private float PLAYER_GROUND_SIZE_X_1=8.5f;//長方形BoxColliderのサイズ
	private float PLAYER_GROUND_SIZE_Y_1=13.16f;//前者同
	/// <summary>
	/// No X centre is declared here. Ground poses use PLAYER_GROUND_CENTER_X_1 from further down,
	/// which is 0, so the outer ground box stays horizontally centred on the pivot.
	/// </summary>
	private float PLAYER_GROUND_CENTER_Y_1=1.04f;//長方形BoxColliderの中心点y軸

	//急降下(左向き)
	private float PLAYER_POUND_SIZE_L_X_1=10.21f;//長方形BoxColliderのサイズ
	private float PLAYER_POUND_SIZE_L_Y_1=10.55f;//前者同
	private float PLAYER_POUND_CENTER_L_X_1=-0.87f;//長方形BoxColliderの中心点x軸
	private float PLAYER_POUND_CENTER_L_Y_1=-2.37f;//長方形BoxColliderの中心点y軸

	//急降下(右向き)
	private float PLAYER_POUND_SIZE_R_X_1=10.9f;//長方形BoxColliderのサイズ
	private float PLAYER_POUND_SIZE_R_Y_1=9.36f;//前者同
	/// <summary>
	/// The X centre for this pose is PLAYER_POUND_CENTER_R_X_1 from further down, which is 0,
	/// unlike the left-facing pound at -0.87.
	/// </summary>
	private float PLAYER_POUND_CENTER_R_Y_1=-3.67f;//長方形BoxColliderの中心点y軸

	//ジャンプ落下、グライド(左向き)
	private float PLAYER_JUMP_GLIDE_SIZE_L_X_1=12.95f;//長方形BoxColliderのサイズ
	private float PLAYER_JUMP_GLIDE_SIZE_L_Y_1=7.25f;//前者同
	private float PLAYER_JUMP_GLIDE_CENTER_L_X_1=-1.81f;//長方形BoxColliderの中心点x軸
	private float PLAYER_JUMP_GLIDE_CENTER_L_Y_1=-1.9f;//長方形BoxColliderの中心点y軸

	//ジャンプ落下、グライド(右向き)
	private float PLAYER_JUMP_GLIDE_SIZE_R_X_1=14.67f;//長方形BoxColliderのサイズ
	private float PLAYER_JUMP_GLIDE_SIZE_R_Y_1=9.69f;//前者同
	/// <summary>
	/// The only outer glide centre with a positive Y: 3.17, against roughly -1.9 to -3.5 for the
	/// others.
	/// </summary>
	private float PLAYER_JUMP_GLIDE_CENTER_R_X_1=-0.23f;//長方形BoxColliderの中心点x軸
	private float PLAYER_JUMP_GLIDE_CENTER_R_Y_1=3.17f;//長方形BoxColliderの中心点y軸

	/// <summary>
	/// Receives every non-platform trigger hit from OnTriggerEnter. Start only logs an error when
	/// the parent has no CollisionHandlerPlayer; it carries on regardless.
	/// </summary>
	private CollisionHandlerPlayer compCollider;
	/// <summary>
	/// Goes up by one on each ChangeMeasure call. As a uint in default unchecked arithmetic it
	/// wraps to 0 after 4294967295 calls instead of throwing.
	/// </summary>
	private uint count=0;
	
	//グライド(左巻き)
	private float PLAYER_GLIDE_SIZE_L_1_X_2=7.9f;//線のboxColliderのサイズ
	/// <summary>
	/// ChangeMeasure reads fields ending in _2 only for this child's own collider, using the same
	/// entry-to-animation pairing as the _1 tables.
	/// </summary>
	private float PLAYER_GLIDE_SIZE_L_1_Y_2=6.9f;

	private float PLAYER_GLIDE_SIZE_L_2_X_2=8.2f;//線のboxColliderのサイズ
	private float PLAYER_GLIDE_SIZE_L_2_Y_2=6.84f;

	private float PLAYER_GLIDE_SIZE_L_3_X_2=8.09f;//線のboxColliderのサイズ
	private float PLAYER_GLIDE_SIZE_L_3_Y_2=6.61f;

	private float PLAYER_GLIDE_SIZE_L_4_X_2=7.39f;//線のboxColliderのサイズ
	private float PLAYER_GLIDE_SIZE_L_4_Y_2=5.92f;

	private float PLAYER_GLIDE_SIZE_L_5_X_2=7.04f;//線のboxColliderのサイズ
	private float PLAYER_GLIDE_SIZE_L_5_Y_2=6.01f;

	//グライド(右巻き)
	private float PLAYER_GLIDE_SIZE_R_1_X_2=8.37f;//線のboxColliderのサイズ
	private float PLAYER_GLIDE_SIZE_R_1_Y_2=6.99f;

	private float PLAYER_GLIDE_SIZE_R_2_X_2=8.2f;//線のboxColliderのサイズ
	private float PLAYER_GLIDE_SIZE_R_2_Y_2=6.91f;

	private float PLAYER_GLIDE_SIZE_R_3_X_2=8.5f;//線のboxColliderのサイズ
	private float PLAYER_GLIDE_SIZE_R_3_Y_2=6.84f;

	private float PLAYER_GLIDE_SIZE_R_4_X_2=7.8f;//線のboxColliderのサイズ
	private float PLAYER_GLIDE_SIZE_R_4_Y_2=6.74f;

	private float PLAYER_GLIDE_SIZE_R_5_X_2=8.33f;//線のboxColliderのサイズ
	private float PLAYER_GLIDE_SIZE_R_5_Y_2=5.79f;

	//グライド(左向き)
	private float PLAYER_GLIDE_CENTER_L_1_X_2=8.02f;//線のboxColliderの中心点x軸
	/// <summary>
	/// These centres are in this child's local space. Start moves the child only in z, so its x and
	/// y offset from the parent decides where the inner box lands relative to the outer one.
	/// </summary>
	private float PLAYER_GLIDE_CENTER_L_1_Y_2=1.1f;

	private float PLAYER_GLIDE_CENTER_L_2_X_2=7.95f;//線のboxColliderの中心点x軸
	private float PLAYER_GLIDE_CENTER_L_2_Y_2=1.16f;
	
	private float PLAYER_GLIDE_CENTER_L_3_X_2=8.68f;//線のboxColliderの中心点x軸
	private float PLAYER_GLIDE_CENTER_L_3_Y_2=1.06f;
	
	private float PLAYER_GLIDE_CENTER_L_4_X_2=8.97f;//線のboxColliderの中心点x軸
	private float PLAYER_GLIDE_CENTER_L_4_Y_2=1.26f;
	
	private float PLAYER_GLIDE_CENTER_L_5_X_2=9.18f;//線のboxColliderの中心点x軸
	private float PLAYER_GLIDE_CENTER_L_5_Y_2=1.04f;

	//グライド(右向き)
	private float PLAYER_GLIDE_CENTER_R_1_X_2=2.24f;//線のboxColliderの中心点x軸
	private float PLAYER_GLIDE_CENTER_R_1_Y_2=1.03f;

	private float PLAYER_GLIDE_CENTER_R_2_X_2=2.03f;//線のboxColliderの中心点x軸
	private float PLAYER_GLIDE_CENTER_R_2_Y_2=0.88f;
	
	private float PLAYER_GLIDE_CENTER_R_3_X_2=1.55f;//線のboxColliderの中心点x軸
	private float PLAYER_GLIDE_CENTER_R_3_Y_2=1.08f;
	
	private float PLAYER_GLIDE_CENTER_R_4_X_2=1.26f;//線のboxColliderの中心点x軸
	private float PLAYER_GLIDE_CENTER_R_4_Y_2=0.78f;
	
	private float PLAYER_GLIDE_CENTER_R_5_X_2=1.57f;//線のboxColliderの中心点x軸
	private float PLAYER_GLIDE_CENTER_R_5_Y_2=0.8f;

	//地上(ダスト含む)
	private float PLAYER_GROUND_SIZE_X_2=7.49f;//線のboxColliderのサイズ
	private float PLAYER_GROUND_SIZE_Y_2=2.95f;

	private float PLAYER_GROUND_CENTER_X_2=5.15f;//線のboxColliderの中心点x軸
	/// <summary>
	/// With height 2.95 and centre -10.33, the inner ground box spans local y from -11.805 to
	/// -8.855. That is well below the glide and pound inner boxes, whose centres lie near +1 to
	/// +2.5.
	/// </summary>
	private float PLAYER_GROUND_CENTER_Y_2=-10.33f;

	//急降下(左向き)
	private float PLAYER_POUND_SIZE_L_X_2=8.01f;//線のboxColliderのサイズ
	private float PLAYER_POUND_SIZE_L_Y_2=5.23f;

	private float PLAYER_POUND_CENTER_L_X_2=6.9f;//線のboxColliderの中心点x軸
	private float PLAYER_POUND_CENTER_L_Y_2=2.49f;

	//急降下(右向き)
	private float PLAYER_POUND_SIZE_R_X_2=8.52f;//線のboxColliderのサイズ
	private float PLAYER_POUND_SIZE_R_Y_2=7.1f;
	
	private float PLAYER_POUND_CENTER_R_X_2=2.79f;//線のboxColliderの中心点x軸
	private float PLAYER_POUND_CENTER_R_Y_2=1.4f;

	//ジャンプ落下、グライド(左向き)
	private float PLAYER_JUMP_GLIDE_SIZE_L_X_2=8.14f;//線のboxColliderのサイズ
	private float PLAYER_JUMP_GLIDE_SIZE_L_Y_2=5.71f;

	private float PLAYER_JUMP_GLIDE_CENTER_L_X_2=9f;//線のboxColliderの中心点x軸
	private float PLAYER_JUMP_GLIDE_CENTER_L_Y_2=1.38f;

	//ジャンプ落下、グライド(右向き)
	private float PLAYER_JUMP_GLIDE_SIZE_R_X_2=8.03f;//線のboxColliderのサイズ
	private float PLAYER_JUMP_GLIDE_SIZE_R_Y_2=5.4f;

	private float PLAYER_JUMP_GLIDE_CENTER_R_X_2=1.63f;//線のboxColliderの中心点x軸
	/// <summary>
	/// The inner jump-glide right box is the only inner glide box with a negative Y centre (-7.81).
	/// Left-facing jump glide uses +1.38.
	/// </summary>
	private float PLAYER_JUMP_GLIDE_CENTER_R_Y_2=-7.81f;

	/// <summary>
	/// Only x and y are written in ChangeMeasure. C# does not allow assigning size.x straight onto
	/// the BoxCollider.size property, because it returns a Vector3 struct copy, so whole vectors
	/// are built here and then assigned.
	/// </summary>
	private Vector3 parentColliderSize = Vector3.zero;
	private Vector3 parentColliderCenter = Vector3.zero;
	
	/// <summary>
	/// The parent object's BoxCollider. This child's script changes that collider's shape, so the
	/// outer box follows whatever ChangeMeasure last chose.
	/// </summary>
	private BoxCollider parentCollider = null;
	
	private Vector3 childColliderSize = Vector3.zero;
	private Vector3 childColliderCenter = Vector3.zero;
	
	/// <summary>
	/// This object's own BoxCollider. Trigger events for it reach OnTriggerEnter below.
	/// </summary>
	private BoxCollider childCollider = null;
	
	/// <summary>
	/// Both stay 0 for the life of the component. Nothing in this class reassigns them, so they fix
	/// the ground and right-pound outer centres at x = 0.
	/// </summary>
	private float PLAYER_GROUND_CENTER_X_1 = 0;
	private float PLAYER_POUND_CENTER_R_X_1 = 0;

	/// <summary>
	/// Holds the tag of the most recent trigger hit and is overwritten on every call. It is kept as
	/// a field rather than a local, so it stays readable after the call ends.
	/// </summary>
	private string colliderTag;

	void Start () {
		//CollisionHandlerPlayerスクリプトを取得				
		compCollider=(CollisionHandlerPlayer)transform.parent.gameObject.GetComponent("CollisionHandlerPlayer");
		
		//AnimManagerPlayerにこのスクリプトを登録
		AnimManagerPlayer compAnimManager=(AnimManagerPlayer)transform.parent.gameObject.GetComponent("AnimManagerPlayer");
		// compAnimManager is not null-checked. A parent without AnimManagerPlayer stops Start
		// here, before the colliders are cached.
		compAnimManager.RegisterPartialCollider(this);

		//親と子のColliderを取得
		parentCollider = (BoxCollider) transform.parent.gameObject.collider;
		childCollider = (BoxCollider) gameObject.collider;

		//z軸合わせの為の一時対処策
		Vector3 pos = gameObject.transform.position;
		pos.z = transform.parent.position.z;
		gameObject.transform.position = pos;
		
		// Only logs. Start still completes, and a later ChangeMeasure would then fail when it
		// writes to childCollider.
		if(null == childCollider){
			Debug.LogError("Cannot find collider in child game object in player.");
		}
		
		if(null == compCollider){
			Debug.LogError("Cannot find collisionHandlerPlayer in player prefab. Collision wouldn't work.");
		}
		
		// Set once here because ChangeMeasure never writes z. Both boxes keep a depth of 1 for
		// every pose, and their z centres stay 0.
		childColliderSize.z=1.0f;
		parentColliderSize.z=1.0f;
	}

	/// <summary>
	/// Unity calls this when this child's collider takes part in a trigger overlap. Hits on the
	/// parent's own collider do not come through here.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		GameObject colliderObject = other.gameObject;
		colliderTag = colliderObject.tag;
		// Objects tagged as platforms are dropped here and never reach CollisionHandlerPlayer.
		// Every other tag, including an untagged object, is forwarded with the same Collider
		// argument.
		if(LevelManager.TAG_PLATFORM == colliderTag){
			return;
		}

		//判定元(罰則等)
		compCollider.OnTriggerEnter(other);
	}

	//マルチアニメ発動ごとのColliderの大きさを変更
	public void ChangeMeasure(int animType){
		// Called with an animation id, such as after registration through RegisterPartialCollider.
		// The switch only fills the working vectors; nothing reaches either collider until the
		// assignments after it.
		count++;
		// Each case sets all eight x and y components, so no value from the previous pose leaks
		// into a matched case.
		switch(animType){
		// ANIM_GLIDE_L_1 to L_5 read the L tables (entries 1 to 5), and ANIM_GLIDE_R_1 to R_5 read
		// the R tables in the same order. For example, ANIM_GLIDE_R_3 uses entry 3: outer box
		// 12.47 by 8.6 centred at (1.3, -3.5).
		case AnimManagerPlayer.ANIM_GLIDE_L_1:
			parentColliderSize.x=PLAYER_GLIDE_SIZE_L_1_X_1;			//親Colliderのサイズ変更
			parentColliderSize.y=PLAYER_GLIDE_SIZE_L_1_Y_1;
			parentColliderCenter.x=PLAYER_GLIDE_CENTER_L_1_X_1;		//親Colliderの中心点変更
			parentColliderCenter.y=PLAYER_GLIDE_CENTER_L_1_Y_1;
			
			childColliderSize.x=PLAYER_GLIDE_SIZE_L_1_X_2;			//子Colliderのサイズ変更
			childColliderSize.y=PLAYER_GLIDE_SIZE_L_1_Y_2;
			childColliderCenter.x=PLAYER_GLIDE_CENTER_L_1_X_2;			//子Colliderの中心点変更
			childColliderCenter.y=PLAYER_GLIDE_CENTER_L_1_Y_2;
			break;
			
		case AnimManagerPlayer.ANIM_GLIDE_L_2:
			parentColliderSize.x=PLAYER_GLIDE_SIZE_L_2_X_1;			//親Colliderのサイズ変更
			parentColliderSize.y=PLAYER_GLIDE_SIZE_L_2_Y_1;
			parentColliderCenter.x=PLAYER_GLIDE_CENTER_L_2_X_1;		//親Colliderの中心点変更
			parentColliderCenter.y=PLAYER_GLIDE_CENTER_L_2_Y_1;
			
			childColliderSize.x=PLAYER_GLIDE_SIZE_L_2_X_2;			//子Colliderのサイズ変更
			childColliderSize.y=PLAYER_GLIDE_SIZE_L_2_Y_2;
			childColliderCenter.x=PLAYER_GLIDE_CENTER_L_2_X_2;			//子Colliderの中心点変更
			childColliderCenter.y=PLAYER_GLIDE_CENTER_L_2_Y_2;
			break;
			
		case AnimManagerPlayer.ANIM_GLIDE_L_3:
			parentColliderSize.x=PLAYER_GLIDE_SIZE_L_3_X_1;			//親Colliderのサイズ変更
			parentColliderSize.y=PLAYER_GLIDE_SIZE_L_3_Y_1;
			parentColliderCenter.x=PLAYER_GLIDE_CENTER_L_3_X_1;		//親Colliderの中心点変更
			parentColliderCenter.y=PLAYER_GLIDE_CENTER_L_3_Y_1;
			
			childColliderSize.x=PLAYER_GLIDE_SIZE_L_3_X_2;			//子Colliderのサイズ変更
			childColliderSize.y=PLAYER_GLIDE_SIZE_L_3_Y_2;
			childColliderCenter.x=PLAYER_GLIDE_CENTER_L_3_X_2;			//子Colliderの中心点変更
			childColliderCenter.y=PLAYER_GLIDE_CENTER_L_3_Y_2;
			break;
			
		case AnimManagerPlayer.ANIM_GLIDE_L_4:
			parentColliderSize.x=PLAYER_GLIDE_SIZE_L_4_X_1;			//親Colliderのサイズ変更
			parentColliderSize.y=PLAYER_GLIDE_SIZE_L_4_Y_1;
			parentColliderCenter.x=PLAYER_GLIDE_CENTER_L_4_X_1;		//親Colliderの中心点変更
			parentColliderCenter.y=PLAYER_GLIDE_CENTER_L_4_Y_1;
			
			childColliderSize.x=PLAYER_GLIDE_SIZE_L_4_X_2;			//子Colliderのサイズ変更
			childColliderSize.y=PLAYER_GLIDE_SIZE_L_4_Y_2;
			childColliderCenter.x=PLAYER_GLIDE_CENTER_L_4_X_2;			//子Colliderの中心点変更
			childColliderCenter.y=PLAYER_GLIDE_CENTER_L_4_Y_2;
			break;
			
		case AnimManagerPlayer.ANIM_GLIDE_L_5:
			parentColliderSize.x=PLAYER_GLIDE_SIZE_L_5_X_1;			//親Colliderのサイズ変更
			parentColliderSize.y=PLAYER_GLIDE_SIZE_L_5_Y_1;
			parentColliderCenter.x=PLAYER_GLIDE_CENTER_L_5_X_1;		//親Colliderの中心点変更
			parentColliderCenter.y=PLAYER_GLIDE_CENTER_L_5_Y_1;
			
			childColliderSize.x=PLAYER_GLIDE_SIZE_L_5_X_2;			//子Colliderのサイズ変更
			childColliderSize.y=PLAYER_GLIDE_SIZE_L_5_Y_2;
			childColliderCenter.x=PLAYER_GLIDE_CENTER_L_5_X_2;			//子Colliderの中心点変更
			childColliderCenter.y=PLAYER_GLIDE_CENTER_L_5_Y_2;
			break;
			
		case AnimManagerPlayer.ANIM_GLIDE_R_1:
			parentColliderSize.x=PLAYER_GLIDE_SIZE_R_1_X_1;			//親Colliderのサイズ変更
			parentColliderSize.y=PLAYER_GLIDE_SIZE_R_1_Y_1;
			parentColliderCenter.x=PLAYER_GLIDE_CENTER_R_1_X_1;		//親Colliderの中心点変更
			parentColliderCenter.y=PLAYER_GLIDE_CENTER_R_1_Y_1;
			
			childColliderSize.x=PLAYER_GLIDE_SIZE_R_1_X_2;			//子Colliderのサイズ変更
			childColliderSize.y=PLAYER_GLIDE_SIZE_R_1_Y_2;
			childColliderCenter.x=PLAYER_GLIDE_CENTER_R_1_X_2;			//子Colliderの中心点変更
			childColliderCenter.y=PLAYER_GLIDE_CENTER_R_1_Y_2;
			break;
			
		case AnimManagerPlayer.ANIM_GLIDE_R_2:
			parentColliderSize.x=PLAYER_GLIDE_SIZE_R_2_X_1;			//親Colliderのサイズ変更
			parentColliderSize.y=PLAYER_GLIDE_SIZE_R_2_Y_1;
			parentColliderCenter.x=PLAYER_GLIDE_CENTER_R_2_X_1;		//親Colliderの中心点変更
			parentColliderCenter.y=PLAYER_GLIDE_CENTER_R_2_Y_1;
			
			childColliderSize.x=PLAYER_GLIDE_SIZE_R_2_X_2;			//子Colliderのサイズ変更
			childColliderSize.y=PLAYER_GLIDE_SIZE_R_2_Y_2;
			childColliderCenter.x=PLAYER_GLIDE_CENTER_R_2_X_2;			//子Colliderの中心点変更
			childColliderCenter.y=PLAYER_GLIDE_CENTER_R_2_Y_2;
			break;
			
		case AnimManagerPlayer.ANIM_GLIDE_R_3:
			parentColliderSize.x=PLAYER_GLIDE_SIZE_R_3_X_1;			//親Colliderのサイズ変更
			parentColliderSize.y=PLAYER_GLIDE_SIZE_R_3_Y_1;
			parentColliderCenter.x=PLAYER_GLIDE_CENTER_R_3_X_1;		//親Colliderの中心点変更
			parentColliderCenter.y=PLAYER_GLIDE_CENTER_R_3_Y_1;
			
			childColliderSize.x=PLAYER_GLIDE_SIZE_R_3_X_2;			//子Colliderのサイズ変更
			childColliderSize.y=PLAYER_GLIDE_SIZE_R_3_Y_2;
			childColliderCenter.x=PLAYER_GLIDE_CENTER_R_3_X_2;			//子Colliderの中心点変更
			childColliderCenter.y=PLAYER_GLIDE_CENTER_R_3_Y_2;
			break;
			
		case AnimManagerPlayer.ANIM_GLIDE_R_4:
			parentColliderSize.x=PLAYER_GLIDE_SIZE_R_4_X_1;			//親Colliderのサイズ変更
			parentColliderSize.y=PLAYER_GLIDE_SIZE_R_4_Y_1;
			parentColliderCenter.x=PLAYER_GLIDE_CENTER_R_4_X_1;		//親Colliderの中心点変更
			parentColliderCenter.y=PLAYER_GLIDE_CENTER_R_4_Y_1;
			
			childColliderSize.x=PLAYER_GLIDE_SIZE_R_4_X_2;			//子Colliderのサイズ変更
			childColliderSize.y=PLAYER_GLIDE_SIZE_R_4_Y_2;
			childColliderCenter.x=PLAYER_GLIDE_CENTER_R_4_X_2;			//子Colliderの中心点変更
			childColliderCenter.y=PLAYER_GLIDE_CENTER_R_4_Y_2;
			break;
			
		case AnimManagerPlayer.ANIM_GLIDE_R_5:
			parentColliderSize.x=PLAYER_GLIDE_SIZE_R_5_X_1;			//親Colliderのサイズ変更
			parentColliderSize.y=PLAYER_GLIDE_SIZE_R_5_Y_1;
			parentColliderCenter.x=PLAYER_GLIDE_CENTER_R_5_X_1;		//親Colliderの中心点変更
			parentColliderCenter.y=PLAYER_GLIDE_CENTER_R_5_Y_1;
			
			childColliderSize.x=PLAYER_GLIDE_SIZE_R_5_X_2;			//子Colliderのサイズ変更
			childColliderSize.y=PLAYER_GLIDE_SIZE_R_5_Y_2;
			childColliderCenter.x=PLAYER_GLIDE_CENTER_R_5_X_2;			//子Colliderの中心点変更
			childColliderCenter.y=PLAYER_GLIDE_CENTER_R_5_Y_2;
			break;
			
		// Jump glide left gives the outer box 12.95 by 7.25 centred at (-1.81, -1.9), and the
		// inner box 8.14 by 5.71 centred at (9, 1.38).
		case AnimManagerPlayer.ANIM_JUMP_GLIDE_L:
			parentColliderSize.x=PLAYER_JUMP_GLIDE_SIZE_L_X_1;			//親Colliderのサイズ変更
			parentColliderSize.y=PLAYER_JUMP_GLIDE_SIZE_L_Y_1;
			parentColliderCenter.x=PLAYER_JUMP_GLIDE_CENTER_L_X_1;		//親Colliderの中心点変更
			parentColliderCenter.y=PLAYER_JUMP_GLIDE_CENTER_L_Y_1;
			
			childColliderSize.x=PLAYER_JUMP_GLIDE_SIZE_L_X_2;			//子Colliderのサイズ変更
			childColliderSize.y=PLAYER_JUMP_GLIDE_SIZE_L_Y_2;
			childColliderCenter.x=PLAYER_JUMP_GLIDE_CENTER_L_X_2;			//子Colliderの中心点変更
			childColliderCenter.y=PLAYER_JUMP_GLIDE_CENTER_L_Y_2;
			break;
			
		// Jump glide right gives the outer box 14.67 by 9.69 centred at (-0.23, 3.17), and the
		// inner box 8.03 by 5.4 centred at (1.63, -7.81).
		case AnimManagerPlayer.ANIM_JUMP_GLIDE_R:
			parentColliderSize.x=PLAYER_JUMP_GLIDE_SIZE_R_X_1;			//親Colliderのサイズ変更
			parentColliderSize.y=PLAYER_JUMP_GLIDE_SIZE_R_Y_1;
			parentColliderCenter.x=PLAYER_JUMP_GLIDE_CENTER_R_X_1;		//親Colliderの中心点変更
			parentColliderCenter.y=PLAYER_JUMP_GLIDE_CENTER_R_Y_1;
			
			childColliderSize.x=PLAYER_JUMP_GLIDE_SIZE_R_X_2;			//子Colliderのサイズ変更
			childColliderSize.y=PLAYER_JUMP_GLIDE_SIZE_R_Y_2;
			childColliderCenter.x=PLAYER_JUMP_GLIDE_CENTER_R_X_2;			//子Colliderの中心点変更
			childColliderCenter.y=PLAYER_JUMP_GLIDE_CENTER_R_Y_2;
			break;

		// Pound left gives the outer box 10.21 by 10.55 centred at (-0.87, -2.37), and the inner
		// box 8.01 by 5.23 centred at (6.9, 2.49).
		case AnimManagerPlayer.ANIM_POUND_L:
			parentColliderSize.x=PLAYER_POUND_SIZE_L_X_1;			//親Colliderのサイズ変更
			parentColliderSize.y=PLAYER_POUND_SIZE_L_Y_1;
			parentColliderCenter.x=PLAYER_POUND_CENTER_L_X_1;		//親Colliderの中心点変更
			parentColliderCenter.y=PLAYER_POUND_CENTER_L_Y_1;
			
			childColliderSize.x=PLAYER_POUND_SIZE_L_X_2;			//子Colliderのサイズ変更
			childColliderSize.y=PLAYER_POUND_SIZE_L_Y_2;
			childColliderCenter.x=PLAYER_POUND_CENTER_L_X_2;			//子Colliderの中心点変更
			childColliderCenter.y=PLAYER_POUND_CENTER_L_Y_2;         
			break;

		// Pound right gives the outer box 10.9 by 9.36 centred at (0, -3.67), and the inner box
		// 8.52 by 7.1 centred at (2.79, 1.4).
		case AnimManagerPlayer.ANIM_POUND_R:
			parentColliderSize.x=PLAYER_POUND_SIZE_R_X_1;			//親Colliderのサイズ変更
			parentColliderSize.y=PLAYER_POUND_SIZE_R_Y_1;
			parentColliderCenter.x=PLAYER_POUND_CENTER_R_X_1;		//親Colliderの中心点変更
			parentColliderCenter.y=PLAYER_POUND_CENTER_R_Y_1;
			
			childColliderSize.x=PLAYER_POUND_SIZE_R_X_2;			//子Colliderのサイズ変更
			childColliderSize.y=PLAYER_POUND_SIZE_R_Y_2;
			childColliderCenter.x=PLAYER_POUND_CENTER_R_X_2;			//子Colliderの中心点変更
			childColliderCenter.y=PLAYER_POUND_CENTER_R_Y_2;         
			break;
			
		// The idle and both walking poses share one shape: an 8.5 by 13.16 outer box
		// and a 7.49 by 2.95 inner box centred 10.33 below the origin.
		case AnimManagerPlayer.ANIM_IDLE:
		case AnimManagerPlayer.ANIM_WALK_R:
		case AnimManagerPlayer.ANIM_WALK_L:
			parentColliderSize.x=PLAYER_GROUND_SIZE_X_1;			//親Colliderのサイズ変更
			parentColliderSize.y=PLAYER_GROUND_SIZE_Y_1;
			parentColliderCenter.x=PLAYER_GROUND_CENTER_X_1;		//親Colliderの中心点変更
			parentColliderCenter.y=PLAYER_GROUND_CENTER_Y_1;
			
			childColliderSize.x=PLAYER_GROUND_SIZE_X_2;			//子Colliderのサイズ変更
			childColliderSize.y=PLAYER_GROUND_SIZE_Y_2;
			childColliderCenter.x=PLAYER_GROUND_CENTER_X_2;			//子Colliderの中心点変更
			childColliderCenter.y=PLAYER_GROUND_CENTER_Y_2;
			break;
			
		// An id not listed leaves all four vectors as they were, so the code below reapplies the
		// previous shape. If no listed id has come yet, both boxes get size (0, 0, 1) and centre
		// (0, 0, 0).
		default:
			break;
		}//switch

		//変更を適用
		parentCollider.size = parentColliderSize;
		// The parent's box changes before the child's, and both change within one call, so no
		// trigger check sees only one of them resized.
		parentCollider.center = parentColliderCenter;
		
		// Assigning the same values again on a later call has no further effect on shape; the only
		// other change a call makes is to count.
		childCollider.size = childColliderSize;
		childCollider.center = childColliderCenter;
	}//void ChangeMeasure
	
}//public class PlayerColliderManager
