/*
 * Treats the GameObject's Animator as a state machine whose states are identified by
 * Animator.StringToHash values. Awake hashes each state name from the subclass's definition table
 * into _stateActions, keeps hash-to-name pairs in _hash2Name, then calls _onAwake. Each
 * UpdateState call reads the current state hash of layer 0 and runs the action registered for it,
 * passing the new and previous hashes. It then stores the new hash as the previous one. OnDestroy,
 * OnEnable and OnDisable forward to overridable hooks, and Start runs _onStart as a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[RequireComponent(typeof(Animator))]
public abstract class OtoStateMachine : OtoBehavior
{
    protected Animator _animator;
    protected int _defaultLayer;
	public int StateInvalid { get; protected set; }
	/// <summary>
	/// Starts as StateInvalid, so the first action run by UpdateState receives that sentinel hash
	/// as its previous state.
	/// </summary>
	protected int _prevState { get; private set; }
	/// <summary>
	/// Queried from the Animator on every read. fullPathHash hashes the layer-qualified path, so
	/// names in _stateActionsDefinition must be full paths for the lookups to match.
	/// </summary>
	protected int _State
	{
		get {
			var stateInfo = _animator.GetCurrentAnimatorStateInfo(_defaultLayer);
			var stateId = stateInfo.fullPathHash;
			_assertStateExists(stateId);
			return stateId;
		}
	}
    /// <summary>
    /// Holds the value sampled at the last UpdateState call, so it can lag behind _State.
    /// </summary>
    public int State { get; private set; }

    /// <summary>
    /// Keyed by state hash; each action receives (state, prevState).
    /// </summary>
    protected Dictionary<int, Action<int, int>> _stateActions;
    protected Dictionary<int, string> _hash2Name;

    protected int _paramWhenever;

    public string StateName;

    protected abstract Dictionary<string, Action<int, int>> _stateActionsDefinition();
    protected int _hash(string str)
    {
        return Animator.StringToHash(str);
    }
    /// <summary>
    /// Registering the same string again overwrites the same entry with the same name, so repeats
    /// are harmless.
    /// </summary>
    protected int _addHashedString(string str)
    {
        var id = _hash(str);
        _hash2Name[id] = str;
        return id;
    }
    protected int _addState(string stateName)
    {
		return _addHashedString(stateName);
    }
    protected void _assertStateExists(int stateId)
	{}
    protected int _addParam(string paramName)
    {
        return _addHashedString(paramName);
    }
    protected void _assertParamExists(int paramId)
    {
    }
    protected bool _getBool(int paramId)
    {
		_assertParamExists(paramId);
        return _animator.GetBool(paramId);
    }
    protected void _setBool(int paramId, bool value)
    {
		_assertParamExists(paramId);
        _animator.SetBool(paramId, value);
    }
    protected int _getInteger(int paramId)
    {
		_assertParamExists(paramId);
        return _animator.GetInteger(paramId);
    }
    protected void _setInteger(int paramId, int value)
    {
		_assertParamExists(paramId);
        _animator.SetInteger(paramId, value);
    }
    protected float _getFloat(int paramId)
    {
		_assertParamExists(paramId);
        return _animator.GetFloat(paramId);
    }
    protected void _setFloat(int paramId, float value)
    {
		_assertParamExists(paramId);
        _animator.SetFloat(paramId, value);
    }
    protected override void Awake()
    {
        _animator = GetComponent<Animator>();
        _defaultLayer = 0;
        _hash2Name = new Dictionary<int, string>();
		// _hash2Name must already exist here because _addState writes into it.
		StateInvalid = _addState("OtoStateMachine.Invalid");
		_prevState = StateInvalid;

		_paramWhenever = _addParam("Whenever");

        _stateActions = new Dictionary<int, Action<int, int>>();
        foreach (var definition in _stateActionsDefinition())
        {
            var stateName = definition.Key;
            var stateAction = definition.Value;
            var state = _addState(stateName);
            _stateActions[state] = stateAction;
        }

        _onAwake();
    }
    protected virtual void _onAwake()
    {
    }
    public void OnDestroy()
    {
        _onDestroy();
    }
    protected virtual void _onDestroy()
    {
    }
    public void OnEnable()
    {
        _onEnable();
    }
    protected virtual void _onEnable()
    {
    }
    public void OnDisable()
    {
        _onDisable();
    }
    protected virtual void _onDisable()
    {
    }
    protected override void Start()
    {
        base.Start();
        StartCoroutine(_onStart());
    }
    protected virtual IEnumerator _onStart()
    {
        yield break;
    }
    /// <summary>
    /// Needs Awake to have run. A state with no registered action makes the dictionary lookup throw
    /// before _prevState is updated.
    /// </summary>
    public void UpdateState()
    {
        State = _State;
        this._onStateTransition(State, _prevState);
        _prevState = State;
    }
    /// <summary>
    /// Overrides can replace the lookup; the base version throws KeyNotFoundException for
    /// unregistered hashes.
    /// </summary>
    protected virtual void _onStateTransition(int state, int prevState)
    {
		var action = _stateActions[state];
		action(state, prevState);
    }
}
