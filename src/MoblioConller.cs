/*
 * Reads keyboard input each frame to turn and move the transform, and keeps a movement vector and
 * a PlayerState. Later checks in Update overwrite the state in order, so the last matching rule
 * sets it for that frame.
 */
using UnityEngine;

public class MoblioConller : MonoBehaviour 
{

	private float _speed;//速度
	private float _jumpspeed;//跳跃速度
	private float _rotatespeed;//角色旋转速度
	private float _originalgravity;//原始重力
	private float _gravity; //重力
	private float _addgravity;//重力增量
	private Vector3 _moveDirection; //移动方向
	private Vector3 _lastDirection;//最新移动方向：记录角色朝向
	private Quaternion _originalRotation; //初始角度
	private float _flags;
	private bool _grounded;//判断是否站立于地面
	private bool _canjump; //是否可跳跃
	private PlayerState _playerstate;//角色状态

	void Start() 
	{
		_speed = 50f;			//速度
		_jumpspeed = 40f;		//跳跃速度
		_rotatespeed = 10f;		//角色旋转速度
		_originalgravity = 40f;	//原始重力
		_gravity = 40f;			//重力
		_addgravity = 3f;		//重力增量
		_canjump = true;		//是否可跳跃
		_moveDirection = Vector3.zero;	//移动方向
		//最新移动方向：记录角色朝向
		_lastDirection = Vector3.zero;
		_originalRotation = Quaternion.identity;//初始角度
		_grounded = true;//判断是否站立于地面
		_playerstate = PlayerState.STATE_READY;//角色状态
        _moveDirection.y = -1f;
    }
	
	private void Update() 
	{
        //角色移动代码
        if (Input.GetKey("a"))
        {
            // The object turns a fixed 2 degrees and moves 0.1 units per frame, with no
            // Time.deltaTime scaling, so its speed follows the frame rate.
            transform.Rotate(-Vector3.up * 2);
        }
        if (Input.GetKey("d"))
        {
            transform.Rotate(Vector3.up * 2);
        }
        if (Input.GetKey("w"))
        {
            transform.Translate(Vector3.forward * 0.1f);
        }
        if (Input.GetKey("s"))
        {
            transform.Translate(-Vector3.forward * 0.1f);
        }

        if (_grounded)
		{
			//如果角色站立在地面才控制方向
			//不能用Vector3.back 因为后向量是(0, 0, -1) 没有y值 z负 和"Vertical"衔接不上
			_moveDirection = new Vector3(0, -1, Input.GetAxis("Vertical"));
			//角色空间坐标转为世界坐标
			_moveDirection = transform.TransformDirection(_moveDirection);
			// With only yaw rotation, y stays at -1 after TransformDirection, so scaling by _speed
			// gives y = -50 until a jump replaces it.
			_moveDirection *= _speed;
			_gravity = _originalgravity;
		}
		
		//跳跃
		if (Input.GetButton("Jump"))
		{
			_playerstate = PlayerState.STATE_JUMP;
			_moveDirection.y = _jumpspeed;
		}

		if (_playerstate == PlayerState.STATE_JUMP)
		{
			// Gravity restarts at 40 on grounded frames and gains 3 here, so with jump speed 40
			// and deltaTime 0.02 the first frame gives y = 40 - 43*0.02 = 39.14.
			_gravity += _addgravity;
			//Y轴方向上的移动方向受重力影响
			_moveDirection.y -= _gravity * Time.deltaTime;
		}
		
		if (Input.GetKeyUp("f") && _grounded && _playerstate == PlayerState.STATE_IDLE)
		{
			_playerstate = PlayerState.STATE_ATTACK;
		}
		
		// With zero Vertical input, y is still non-zero, so the last test passes. An attack state
		// stays until movement switches to run.
		if (_moveDirection.x == 0f && _moveDirection.z == 0f && _grounded && _playerstate != PlayerState.STATE_ATTACK && _moveDirection != Vector3.zero)
		{
			_playerstate = PlayerState.STATE_IDLE;
		}
		
		// This check runs last, so horizontal movement while grounded overrides the jump and
		// attack states set above.
		if (_moveDirection.x != 0f || _moveDirection.z != 0f)
		{
			if(_grounded)
			{
				_playerstate = PlayerState.STATE_RUN;
			}
		}
	}

	private void PlayAnimation_Attack()
	{
		if(_grounded)
		{
			if(_playerstate == PlayerState.STATE_IDLE || _playerstate == PlayerState.STATE_ATTACK)
			{
				_playerstate = PlayerState.STATE_ATTACK;

			}
		}
	}

	private enum PlayerState
	{
		STATE_READY, //没操作
		STATE_RUN,   //跑
		STATE_IDLE,  //站
		STATE_ATTACK,//攻击
		STATE_JUMP	 //跳跃		
	}

}
