/*
 * Generic state machine for an owner of type T. Each SMUpdate calls Execute on the current state
 * and then on the global state. ChangeState exits the current state, stores it as previous,
 * assigns the owner as Target and enters the new one. A flag allows one ChangeState per update
 * cycle. SetCurrentState must come before ChangeState or IsCurrentState, which use the current
 * state without a null check.
 */
using UnityEngine;
using LCtrl;

public sealed class StateMachine<T>
{

    private T m_pOwner;

    private IStateAction<T> currentState;
    private IStateAction<T> previousState;
    private IStateAction<T> globalState;

    private bool isChanged;

    public StateMachine(T owner)
    {
        this.m_pOwner = owner;
        this.currentState = null;
        this.previousState = null;
        this.globalState = null;
    }

    public IStateAction<T> CurrentState
    {
        get { return currentState; }
        private set { currentState = value; }
    }

    public IStateAction<T> PreviousState
    {
        get { return previousState; }
        private set { previousState = value; }
    }

    public IStateAction<T> GlobalState
    {
        get { return globalState; }
        private set { globalState = value; }
    }

    public void SetCurrentState(IStateAction<T> state)
    {
        currentState = state;
        // SetGlobalState, unlike this method, does not assign Target.
        currentState.Target = m_pOwner;
        currentState.Enter();
    }

    public void SetGlobalState(IStateAction<T> state)
    {
        globalState = state;
        globalState.Enter();
    }

    public void SMUpdate()
    {
        if (currentState != null)
        {
            currentState.Execute();
        }


        if (globalState != null)
        {
            globalState.Execute();
        }

        if (isChanged)
        {
            // Cleared after both Execute calls, so a change made inside Execute blocks any second
            // change until the next SMUpdate.
            isChanged = !isChanged;
        }
    }

    /// <summary>  
    /// 状态切换  
    /// </summary>  
    /// <param name="newState"></param>  
    public void ChangeState(IStateAction<T> newState)
    {
        if (newState == null)
        {
            DebugUtil.Error("newState is null", true);
            return;
        }

        if (isChanged) return;

        isChanged = true;
        //保存状态  
        previousState = currentState;
        //切换之前的状态要退出  
        currentState.Exit();
        //状态更新  
        currentState = newState;
        //设置目标,需要初始化  
        currentState.Target = m_pOwner;

        //切换新状态中的初始化方法  
        currentState.Enter();
    }

    /// <summary>  
    /// 执行上一个状态previousState  
    /// </summary>  
    public void RevertToPreviousState()
    {
        ChangeState(previousState);
    }

    /// <summary>  
    /// 比较传进来的当前的状态是否正在执行的状态  
    /// </summary>  
    /// <param name="state"></param>  
    /// <returns></returns>  
    public bool IsCurrentState(IStateAction<T> state)
    {
        // Compares types only, so a different instance of the same state class counts as current.
        return state.GetType().Equals(currentState.GetType());
    }
}
