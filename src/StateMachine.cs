/*
 * BaseState subclasses register by unique name in a StateMachine, which gives each state a back
 * reference and runs the current one. StartMachine enters the first state and sets isRunning. Each
 * Update then fires timed callbacks that are due, updates the current state, and asks every other
 * state through CanEnter whether it should take over. ChangeState forces a switch, calling OnExit
 * on the old state before OnEnter on the new one, and button clicks are split into a name and a
 * parameter for the current state.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public abstract class BaseState
{
	protected StateMachine mStateMachine;
	
	public string mStateName = string.Empty;
	
	public BaseState(string stateName)
	{
		mStateName = stateName;
		
	}
	
	public void SetStateMachine(StateMachine machine)
	{
		mStateMachine = machine;
	}
	
	public abstract void Update();
	
	/// <summary>
	/// Polled every Update with the current state's name. Returning true makes this state current.
	/// </summary>
	public abstract bool CanEnter(string fromStateName);
	
	public abstract void OnEnter();
	
	public abstract void OnExit();
	
	public virtual void OnButtonClicked(string buttonName,string param){ }
}

public class StateMachine 
{
	
	private Dictionary<string,BaseState> mStateMap = new Dictionary<string, BaseState>();
	private BaseState mCurState = null;
	
	public bool isRunning = false;
	
	/// <summary>
	/// Pending InvokeParam entries. They count down only while the machine runs.
	/// </summary>
	private ArrayList mInvokeList = new ArrayList();
	
	public StateMachine()
	{
	}
	
	public void ClearAllStates()
	{
		mStateMap.Clear();
		mCurState = null;
	}
	
	public void AddState(BaseState state)
	{
		if(state.mStateName == string.Empty)
		{
            Debug.Log("State must have a name!");
			return;
		}
		
		// A duplicate name is ignored, so the first state registered under it is kept.
		if(mStateMap.ContainsKey(state.mStateName) == false)
		{
			mStateMap.Add(state.mStateName,state);
			state.SetStateMachine(this);
		}
	}
	
	public void RemoveState(string stateName)
	{
		if(mStateMap.ContainsKey(stateName) == true)
		{
			//removing currentstate is invalid
			if(mCurState == null || mCurState.mStateName != stateName)
			{
				mStateMap.Remove(stateName);
			}
			else
			{
                Debug.LogError("Can't remove current state [" + mCurState.mStateName + "] from state machine");
			}
		}
	}
	
	public BaseState GetState(string stateName)
	{
		if(mStateMap.ContainsKey(stateName))
		{
			return mStateMap[stateName];
		}
		else
		{
			return null;
		}
	}
	
	public void StartMachine(string firstStateName)
	{
		// An unknown name leaves the machine stopped, so Update and ChangeState do nothing.
		if(mStateMap.ContainsKey(firstStateName))
		{
			mCurState = mStateMap[firstStateName];
			mCurState.OnEnter();
			isRunning = true;
		}
	}
	
	public void StopMachine()
	{
		// Only clears the flag. The current state stays and gets no OnExit, and pending invokes
		// keep their remaining time.
		isRunning = false;
	}
	
	public void Update()
	{
		if(isRunning == false)
			return;
		
		UpdateInvokes();
		
		if(mCurState != null)
		{
			mCurState.Update();
		}
		
		UpdateStateTransitions();
	}
	
	public void ChangeState(string stateName)
	{
		if(isRunning == false)
			return;
		
		// Asking for the current state does nothing, so OnExit and OnEnter are not rerun.
		if(mCurState != null && stateName == mCurState.mStateName)
		{
			return;
		}
		
		if(mStateMap.ContainsKey(stateName))
		{
			if(mCurState!=null)
			{
				mCurState.OnExit();
			}
			
			mCurState = mStateMap[stateName];
			mCurState.OnEnter();
		}
	}
	
	
	private void UpdateStateTransitions()
	{
		if(isRunning == false)
			return;
		
		if(mCurState == null)
			return;
		
		//state transition,each update it will go through all the transition to see whether can change state. 
		foreach(KeyValuePair<string,BaseState> kvp in mStateMap)
		{
			// mCurState can change inside this loop, so later states are tested against the new
			// state, and several switches can happen in one Update.
			BaseState state = kvp.Value;
			if(state.mStateName == mCurState.mStateName)
				continue;
			
			if(state.CanEnter(mCurState.mStateName))
			{
				mCurState.OnExit();
				
				mCurState = state;
				mCurState.OnEnter();
			}
		}
	}
	
	public void Invoke(InvokeCallBack function, float time, string param = "")
	{
		InvokeParam invokeparam = new InvokeParam();
		invokeparam.mCallBack = function;
		invokeparam.mTimeLeft = time;
		
		invokeparam.mParam = param;
		mInvokeList.Add(invokeparam);
	}
	
	public void ClearAllInvokes()
	{
		mInvokeList.Clear();
	}
	
	private void UpdateInvokes()
	{
		int index = 0;
		while( index < mInvokeList.Count )
		{
			InvokeParam param = (InvokeParam)mInvokeList[index];
			// Time left drops by the frame time. For example, 0.5 at 0.2 per frame goes 0.3, 0.1,
			// -0.1 and fires on the third Update.
			param.mTimeLeft -= Time.deltaTime;
			if( param.mTimeLeft <= 0.0f)
			{
				param.mCallBack(param.mParam);
				
				// index is not advanced after a removal, so the entry that shifts into this slot
				// is checked next.
				mInvokeList.Remove(param);
			}
			else
			{
				index++;
			}
		}
		
		return;
	}
	
    //button clicked event
	public void OnButtonClicked(string param)
	{
		string bname = param;
		string bparam = string.Empty;
		if(param.Contains("|"))
		{
			// For example, "Buy|item|2" gives the name "Buy" and the parameter "item|2", since
			// only the first bar splits.
			string[] names = param.Split("|".ToCharArray());
			bname = names[0];
			bparam = ((string)param.Substring(bname.Length + 1));
		}
		
		mCurState.OnButtonClicked(bname,bparam);
	}
}
