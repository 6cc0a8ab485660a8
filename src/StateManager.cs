/*
 * Each frame, StateManager runs its current State, which returns the state to switch to; returning
 * null keeps the current one.
 */
using UnityEngine;

public abstract class State : MonoBehaviour
{
    public abstract State RunCurrentState();
}

public class StateManager : MonoBehaviour
{
    public State currentState;

    void Update()
    {
        RunStateMachine();
    }

    void RunStateMachine()
    {
        // With no current state, the call is skipped and nothing changes.
        State nextState = currentState?.RunCurrentState();

        if (nextState != null)
        {
            SwitchToTheNextState(nextState);
        }
    }

    void SwitchToTheNextState(State nextState)
    {
        currentState = nextState; 
    }
}
