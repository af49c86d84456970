using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The bubble shooter's core, on the "Controller" object: the grid of bubbles (odd rows set half a
/// bubble to the right), the shooter and next bubbles, the flying shot with its bounces, the groups
/// of its colour that pop, the bubbles that drop once nothing holds them, and the level's end.
/// </summary>
public class BubbleManager : MonoBehaviour
{
	public enum RemoveType
	{
		UnlinkRemoval,
		MatchRemoval
	}

	public Bubble _shooter;
	public Bubble _next;
	public UILabel ShootBallNumber;
	public bool ball_is_fire;
	// Where the shot's current straight run began: where it was fired or last bounced.
	public Vector3 BouncePosition;
	// The shot's heading; an obstacle it hits sets the reflected one.
	public Vector2 PositionOfCollider;
	public BubbleGrid _grid = new BubbleGrid ();
	public GameObject boom0;
	public GameObject fiveshooteffect;

	GameObject bubblePrefab;
	LBRect _boundRect;
	// A round level, if any: its bubbles hang on its centre and turn with it.
	RoundedLevel _level;
	Bubble _flying;

	void Awake ()
	{
		bubblePrefab = Resources.Load ("Bubbles/Bubble") as GameObject;
		boom0 = Resources.Load ("Bubbles/boom0") as GameObject;
		_boundRect = new LBRect (-G.width / 2, G.width / 2, G.height / 2, -G.height / 2);
	}

	/// <summary>
	/// Files the level's bubbles (children of the round level, or of this object) by their row and col.
	/// </summary>
	void Start ()
	{
		_level = FindObjectOfType<RoundedLevel> ();
		foreach (Bubble bubble in Root.GetComponentsInChildren<Bubble> ()) {
			Attach (bubble, bubble.row, bubble.col);
		}
		LoadShooterBubble ();
		ShootBallNumber.text = CommonDataBubble.current_bull_number.ToString ();
	}

	Transform Root {
		get { return _level != null ? _level.transform : transform; }
	}

	Vector3 ShooterPosition {
		get { return new Vector3 (0, _boundRect.bottom + 3 * G.shoot_radius, 0); }
	}

	public Vector3 GetNextPosition ()
	{
		return ShooterPosition + new Vector3 (-3 * G.shoot_radius, -G.shoot_radius, 0);
	}

	/// <summary>
	/// Fills the empty slots: the next bubble moves up to the shooter, and new bubbles come while the
	/// shots left (current_bull_number counts the loaded ones too) cover them.
	/// </summary>
	public void LoadShooterBubble ()
	{
		if (_shooter == null) {
			if (_next != null) {
				_shooter = _next;
				_next = null;
				_shooter.transform.position = ShooterPosition;
			} else if (CommonDataBubble.current_bull_number > 0) {
				_shooter = GetOneBubbleAtPosition (ShooterPosition, Bubble.Type.None);
			}
			if (_shooter != null) {
				_shooter.isShooter = true;
			}
		}
		if (_next == null && CommonDataBubble.current_bull_number > 1) {
			_next = GetOneBubbleAtPosition (GetNextPosition (), Bubble.Type.None);
		}
	}

	/// <summary>
	/// A new bubble; Type.None picks one of the shooter's types (_shootbullType), or any colour.
	/// </summary>
	public Bubble GetOneBubbleAtPosition (Vector3 position, Bubble.Type type)
	{
		if (type == Bubble.Type.None) {
			int[] types = CommonDataBubble._shootbullType;
			type = types != null ? (Bubble.Type)types [Random.Range (0, types.Length)] : (Bubble.Type)Random.Range ((int)Bubble.Type.BlueA, (int)Bubble.Type.RedA + 1);
		}
		Bubble bubble = Instantiate (bubblePrefab, position, Quaternion.identity).AddComponent<Bubble> ();
		bubble.type = type;
		return bubble;
	}

	/// <summary>
	/// Fires the loaded bubble toward the pointer, aimed within G.shootingMinAngle..G.shootingMaxAngle.
	/// </summary>
	public void StartFire ()
	{
		if (_shooter == null || _flying != null) {
			return;
		}
		Vector3 aim = Camera.main.ScreenToWorldPoint (Input.mousePosition) - _shooter.transform.position;
		float angle = aim.y < 0 ? (aim.x > 0 ? 0 : 180) : Vector2.Angle (new Vector2 (1, 0), aim);
		angle = Mathf.Clamp (angle, G.shootingMinAngle, G.shootingMaxAngle) * Mathf.Deg2Rad;
		PositionOfCollider = new Vector2 (Mathf.Cos (angle), Mathf.Sin (angle));
		BouncePosition = _shooter.transform.position;
		_flying = _shooter;
		_shooter = null;
		ball_is_fire = true;
		CommonDataBubble.current_bull_number--;
		ShootBallNumber.text = CommonDataBubble.current_bull_number.ToString ();
	}

	void Update ()
	{
		if (_flying == null) {
			return;
		}
		if (_flying.isCollision) {
			_flying.isCollision = false;
			BouncePosition = _flying.transform.position;
		}
		// G.bubbleSpeed is per 1/60 s; the shot moves at most a radius at a time so it passes no bubble.
		float distance = G.bubbleSpeed * 60 * Time.deltaTime;
		while (distance > 0 && _flying != null) {
			float step = distance < G.radius ? distance : G.radius;
			distance -= step;
			Move (step);
		}
	}

	void Move (float step)
	{
		Vector3 pos = _flying.transform.position + ((Vector3)PositionOfCollider).normalized * step;
		if (pos.x < _boundRect.left + G.radius || pos.x > _boundRect.right - G.radius) {
			// The side walls send the shot back.
			pos.x = Mathf.Clamp (pos.x, _boundRect.left + G.radius, _boundRect.right - G.radius);
			PositionOfCollider.x = -PositionOfCollider.x;
			BouncePosition = pos;
		}
		_flying.transform.position = pos;
		if (pos.y > _boundRect.top - G.radius || Touches (pos)) {
			Land ();
		} else if (pos.y < _boundRect.bottom) {
			Destroy (_flying.gameObject);
			_flying = null;
		}
		if (_flying == null) {
			CheckEnd ();
		}
	}

	bool Touches (Vector3 pos)
	{
		foreach (Index cell in Around (CellAt (pos))) {
			Bubble bubble = _grid.Get (cell.row, cell.col);
			if (bubble != null && Vector3.Distance (bubble.transform.position, pos) < 2 * G.radius) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The shot takes the free cell nearest to it; a round level then turns toward the shot.
	/// </summary>
	void Land ()
	{
		Vector3 local = ToLocal (_flying.transform.position);
		Index best = new Index (-1, -1);
		foreach (Index cell in Around (CellAt (_flying.transform.position))) {
			if (_grid.Get (cell.row, cell.col) == null && (best.row < 0 || Vector3.Distance (CellPosition (cell), local) < Vector3.Distance (CellPosition (best), local))) {
				best = cell;
			}
		}
		Bubble bubble = _flying;
		_flying = null;
		Attach (bubble, best.row, best.col);
		Match (bubble);
		if (_level != null) {
			_level.Rotate (BouncePosition, bubble.transform.position, _boundRect, _grid);
		}
	}

	// Three or more bubbles of the shot's colour joined to it pop, and what hung from them drops.
	void Match (Bubble shot)
	{
		if (shot.type < Bubble.Type.BlueA || shot.type > Bubble.Type.RedA) {
			return;
		}
		List<Index> group = new List<Index> { new Index (shot.row, shot.col) };
		for (int i = 0; i < group.Count; i++) {
			foreach (Index cell in Around (group [i])) {
				Bubble bubble = _grid.Get (cell.row, cell.col);
				if (bubble != null && bubble.type == shot.type && !group.Contains (cell)) {
					group.Add (cell);
				}
			}
		}
		if (group.Count >= 3) {
			RemoveBubbles (group, RemoveType.MatchRemoval);
			OnUnlink ();
		}
	}

	// The level is won once the grid is empty, and lost once the last shot is spent with bubbles left.
	void CheckEnd ()
	{
		bool cleared = true;
		for (int row = 0; row < G.rows; row++) {
			for (int col = 0; col < G.cols; col++) {
				cleared &= _grid.Get (row, col) == null;
			}
		}
		if (!cleared && CommonDataBubble.current_bull_number > 0) {
			return;
		}
		CommonDataBubble.game_is_end = true;
		CommonDataBubble.game_win_or_lose = cleared;
		fiveshooteffect.SetActive (true);
		FindObjectOfType<Sprite_Animation> ().GetComponent<Animator> ().Play (cleared ? "win" : "faild");
	}

	void Attach (Bubble bubble, int row, int col)
	{
		bubble.row = row;
		bubble.col = col;
		bubble.isShooter = false;
		bubble.transform.parent = Root;
		bubble.transform.localPosition = CellPosition (new Index (row, col));
		_grid.Set (row, col, bubble);
	}

	// A cell's place in Root's space; rows lie √3 radii apart, so touching bubbles are 2 radii apart.
	Vector3 CellPosition (Index cell)
	{
		return new Vector3 (_boundRect.left + G.radius * (1 + 2 * cell.col + cell.row % 2), _boundRect.top - G.radius - cell.row * G.radius * 1.7320508f, 0);
	}

	Vector3 ToLocal (Vector3 position)
	{
		return Quaternion.Inverse (Root.rotation) * (position - Root.position);
	}

	Index CellAt (Vector3 position)
	{
		Vector3 local = ToLocal (position);
		int row = System.Math.Clamp ((int)System.Math.Round ((_boundRect.top - G.radius - local.y) / (G.radius * 1.7320508f)), 0, G.rows - 1);
		int col = System.Math.Clamp ((int)System.Math.Round ((local.x - _boundRect.left - G.radius * (1 + row % 2)) / (2 * G.radius)), 0, G.cols - 1);
		return new Index (row, col);
	}

	// The cell and its six neighbours that lie in the grid.
	List<Index> Around (Index cell)
	{
		List<Index> cells = new List<Index> { cell };
		int shift = cell.row % 2;
		int[,] offsets = { { 0, -1 }, { 0, 1 }, { -1, shift - 1 }, { -1, shift }, { 1, shift - 1 }, { 1, shift } };
		for (int i = 0; i < 6; i++) {
			int row = cell.row + offsets [i, 0];
			int col = cell.col + offsets [i, 1];
			if (row >= 0 && row < G.rows && col >= 0 && col < G.cols) {
				cells.Add (new Index (row, col));
			}
		}
		return cells;
	}

	/// <summary>
	/// Drops the bubbles the last removal left hanging.
	/// </summary>
	public void OnUnlink ()
	{
		RemoveBubbles (GetUnlinked (_level != null), RemoveType.UnlinkRemoval);
	}

	/// <summary>
	/// In a round level, the bubbles no chain links to its centre.
	/// </summary>
	public List<Index> GetUnlinkedRotate ()
	{
		return GetUnlinked (true);
	}

	// The bubbles no chain of neighbours links to the top row, or in a round level to the bubbles
	// touching its centre.
	List<Index> GetUnlinked (bool round)
	{
		bool[,] linked = new bool[G.rows, G.cols];
		Queue<Index> open = new Queue<Index> ();
		for (int row = 0; row < G.rows; row++) {
			for (int col = 0; col < G.cols; col++) {
				Bubble bubble = _grid.Get (row, col);
				if (bubble != null && (round ? Vector3.Distance (bubble.transform.position, _level.transform.position) < 2.5f * G.radius : row == 0)) {
					linked [row, col] = true;
					open.Enqueue (new Index (row, col));
				}
			}
		}
		while (open.Count > 0) {
			foreach (Index cell in Around (open.Dequeue ())) {
				if (!linked [cell.row, cell.col] && _grid.Get (cell.row, cell.col) != null) {
					linked [cell.row, cell.col] = true;
					open.Enqueue (cell);
				}
			}
		}
		List<Index> unlinked = new List<Index> ();
		for (int row = 0; row < G.rows; row++) {
			for (int col = 0; col < G.cols; col++) {
				if (!linked [row, col] && _grid.Get (row, col) != null) {
					unlinked.Add (new Index (row, col));
				}
			}
		}
		return unlinked;
	}

	/// <summary>
	/// Takes the bubbles out of the grid: a matched group pops, unlinked ones leave the level and fall.
	/// </summary>
	public void RemoveBubbles (List<Index> bubbles, RemoveType removeType)
	{
		foreach (Index index in bubbles) {
			Bubble bubble = _grid.Get (index.row, index.col);
			_grid.Remove (index);
			if (removeType == RemoveType.MatchRemoval) {
				bubble.BeginRemove (0.01f, boom0);
				continue;
			}
			bubble.transform.parent = null;
			bubble.gameObject.AddComponent<FallEffect> ();
			Destroy (bubble.gameObject, 2);
		}
	}

	/// <summary>
	/// Removes a special bubble (RainbowRow..StarStone) already out of the grid.
	/// </summary>
	public void RemoveLaser (Bubble bubble, int row, int col, bool fire)
	{
		createEffect (G.effect_Lightning, bubble.transform.position);
		Destroy (bubble.gameObject);
	}

	/// <summary>
	/// Shows effect number effectIndex (G.effect_*) at position for a second.
	/// </summary>
	public void createEffect (int effectIndex, Vector3 position)
	{
		GameObject effect = Resources.Load ("Bubbles/Effect" + effectIndex) as GameObject;
		Destroy (Instantiate (effect, position, Quaternion.identity), 1);
	}
}
