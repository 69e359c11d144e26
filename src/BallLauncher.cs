/*
 * Swings the launcher body back and forth while active, and gives the ball its launch impulse.
 * Start wires Activate and Deactivate to BallGameController's launcher events, and OnDestroy
 * unwires them, so the swing runs from StartGame until the launch. Update advances the swing each
 * frame only while active. Reset returns the body to its start pose and sets the swing timer part
 * way through.
 */
using UnityEngine;

public class BallLauncher : MonoBehaviour {
	public Transform trans_left;
	public Transform trans_right;
	public Transform trans_start;
	public Transform trans_body;
	public Transform trans_genBall;
	public AnimationCurve curve_move;
	public Transform trans_force;

	public float f_moveTime = 5;
	public float f_moveTimeStartFactor = 0.8f;

	public float f_impulse;

	public float f_lerpFactor = 0.03f;

	public float f_lerpTime = 1;

	private bool m_b_moving;

	private bool m_b_movingLeft;

	private float m_moveTimer;
	private float m_lerpTimer;

	[ContextMenu("Activate")]
	public void Activate() {
		m_b_moving = true;
	}

	[ContextMenu("Deactivate")]
	public void Deactivate() {
		m_b_moving = false;
	}

	private void _UpdatePosition() {
		m_moveTimer += Time.deltaTime;

		// The timer covers one swing of f_moveTime seconds and then flips direction, keeping the
		// curve input between 0 and 1.
		if(m_moveTimer >= f_moveTime) {
			m_b_movingLeft = !m_b_movingLeft;
			m_moveTimer = 0;
		}

		m_lerpTimer += Time.deltaTime;

		Vector3 v;
		if(m_b_movingLeft) {
			// The z angle runs from -60 to 60 or back along curve_move; with f_moveTime 5 and the
			// timer at 2.5, the curve is read at 0.5.
			v = new Vector3(0, 0, Mathf.Lerp(-60.0f, 60.0f, curve_move.Evaluate(m_moveTimer / f_moveTime)));
		} else {
			v = new Vector3(0, 0, Mathf.Lerp(60.0f, -60.0f, curve_move.Evaluate(m_moveTimer / f_moveTime)));
		}

		trans_body.transform.localRotation = Quaternion.Euler(v);

	}

	public void AddImpulseToBall(Rigidbody2D _ball) {
		// The impulse points from trans_force toward the ball, is scaled to f_impulse, and is
		// applied at trans_force's position.
		_ball.AddForceAtPosition((_ball.transform.position - trans_force.position).normalized * f_impulse, trans_force.position, ForceMode2D.Impulse);
	}

	[ContextMenu("Reset")]
	public void Reset() {
		trans_body.transform.rotation = trans_start.rotation;
		// With the defaults 0.8 and 5, the timer starts at 4, so the first swing begins 80 percent
		// through.
		m_moveTimer = f_moveTimeStartFactor * f_moveTime;
		m_lerpTimer = 0;

		Deactivate();
	}

	public void addListeners() {
		BallGameController.OnActivateLauncher += Activate;
		BallGameController.OnDeactivateLauncher += Deactivate;
	}
	public void removeListeners() {
		BallGameController.OnActivateLauncher -= Activate;
		BallGameController.OnDeactivateLauncher -= Deactivate;
	}

	void Awake() { 
	}

	void Start () {
		addListeners();
	}

	void OnDestroy() {
		removeListeners();
	}

	void Update () {
		if(m_b_moving) {
			_UpdatePosition();
		}
	}

	[ContextMenu("Debug")]
	void d_debug() {
		
	}
}
