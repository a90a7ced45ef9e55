/// <summary>
/// Runs one state of its owner at a time. ChangeState leaves the current state (Exit) and enters
/// the new one (Enter); Update runs the current state's Execute.
/// </summary>
public class StateMachine<entity_type>
{
    public entity_type m_pOwner;
    public State<entity_type> m_pCurrentState;

    public StateMachine(entity_type owner)
    {
        m_pOwner = owner;
    }

    public void ChangeState(State<entity_type> newState)
    {
        if (m_pCurrentState != null)
        {
            m_pCurrentState.Exit();
        }
        m_pCurrentState = newState;
        m_pCurrentState.Enter();
    }

    public void Update(float dt)
    {
        if (m_pCurrentState != null)
        {
            m_pCurrentState.Execute(dt);
        }
    }
}
