/*
 * Runs a simple state machine: states are kept by the name they report, and EnterState calls
 * OnExit on the current state before OnEnter on the new one.
 */
using System.Collections.Generic;

public abstract class State
{
	public abstract void OnEnter ();

	public abstract void OnExit ();

	public abstract string GetName ();
}

/// <summary>
/// Holds the game's states and runs one at a time.
/// </summary>
public class GameApp
{
	Dictionary<string, State> m_states = new Dictionary<string, State> ();
	State m_current;

	public void AddState (State state)
	{
		// A state whose name is already taken replaces the earlier one.
		m_states [state.GetName ()] = state;
	}

	public void EnterState (string name)
	{
		if (m_current != null) {
			m_current.OnExit ();
		}
		// An unregistered name throws KeyNotFoundException.
		m_current = m_states [name];
		m_current.OnEnter ();
	}

	public T GetState<T> (string name) where T : State
	{
		// Throws on an unknown name; gives null when the state is of another type.
		return m_states [name] as T;
	}
}
